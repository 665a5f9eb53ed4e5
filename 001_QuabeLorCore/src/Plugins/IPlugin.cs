/*
 * Plugin metadata: name, description, display image and an enabled flag, all settable.
 */
using System.ComponentModel.Composition;
using System.Drawing;

namespace QuabeLor.Core.Plugins
{
    public interface IPlugin
    {
        string Name { get; set; }
        string Description { get; set; }
        Image Image { get; set; }
        bool IsEnabled { get; set; }
    }
}
