#pragma warning restore 1591

namespace QuabeLor.Pages.Views.Account
{
    /// <summary>
    /// Class SigeWebTestComponents.
    /// </summary>
    internal class SigeWebTestComponents
    {

    }

}
