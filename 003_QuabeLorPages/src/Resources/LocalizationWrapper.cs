using QuabeLor.Pages.Resources;

namespace QuabeLor.Pages.Localizations
{
    /// <summary>
    /// Texts of the grid toolbars, read from the QuabeLorPages resources.
    /// </summary>
    public static class LocalizationWrapper
    {
        public static string EnterText { get { return QuabeLorPages.Procurar + "..."; } }

        public static string Filter { get { return QuabeLorPages.Filtro; } }

        public static string Up { get { return QuabeLorPages.SubirOrdem; } }

        public static string Down { get { return QuabeLorPages.DescerOrdem; } }
    }
}
