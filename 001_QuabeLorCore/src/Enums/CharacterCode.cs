/*
 * Character code values for thermal printers; they jump from 5 to 16, so 6 to 15 name no member.
 */
namespace QuabeLor.Core.Enums
{
    ///<summary>Character Code para as Impressoras Termicas</summary>
    public enum CharacterCode
    {
        USA_STANDARDEUROPE_PC_PC437 = 0,
        KATAKANA = 1,
        MULTILINGUAL_PC850 = 2,
        PORTUGUESE_PC860 = 3,
        CANADIAN_FRENCH_PC863 = 4,
        NORDIC_PC865 = 5,
        WPC1252 = 16,
        CYRILLIC2_PC866 = 17,
        LATIN2_PC852 = 18,
        EURO_PC858 = 19
    }
}
