using QuabeLor.Core.Hardware;
using System.ComponentModel.Composition.Hosting;

namespace QuabeLor.Tests.Helpers.Sdk
{
    public static class Hardware
    {
        /// <summary>The driver as the application gets it: the IHardware part MEF composes from its export.</summary>
        public static T Compose<T>() where T : IHardware
        {
            var container = new CompositionContainer(new TypeCatalog(typeof(T)));
            return (T)container.GetExportedValue<IHardware>();
        }
    }
}
