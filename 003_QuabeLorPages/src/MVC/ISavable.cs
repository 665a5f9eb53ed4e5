using QuabeLor.Core.Types;

namespace QuabeLor.Pages.MVC
{
    /// <summary>
    /// Save reports success or failure through a Result that carries a long value.
    /// </summary>
    public interface ISavable
    {
        Result<long> Save();
    }
}
