/*
 * Two hardware classifications: HardwareTiposGenerico lists broad device categories, and
 * HardwareTipos lists specific models in blocks of a thousand whose leading digit mostly matches a
 * category value, such as card readers from 1001 with CardReader = 1. QR_Code sits at 1017 inside
 * the card reader block even though QRCodeReader is category 8. The Description texts are
 * DescriptionAttribute metadata from System.ComponentModel.
 */
using System.ComponentModel;

namespace QuabeLor.Core.Enums
{
    public enum HardwareTiposGenerico
    {
        /// <summary>
        /// Value 0 is the default of this enum, so an unset field reads as Indefenido.
        /// </summary>
        Indefenido = 0,
        CardReader = 1,
        BioMeter = 2,
        ClientDisplay = 3,
        Moedeiro = 4,
        Noteiro = 5,
        Gaveta = 6,
        TPA = 7,
        QRCodeReader = 8,
    }

    /// <summary>
    /// No member has value 0, so default(HardwareTipos) names no model.
    /// </summary>
    public enum HardwareTipos
    {
        [Description("cardreader_magnetico")]
        CardReader_Magnetico = 1001,

        /// <summary>
        /// Members without a value continue by one, so RF2 = 1004 gives RF3A = 1005 up to
        /// DiamontBarcode = 1014. Inserting a member here renumbers every member after it up to
        /// DiamontBarcode, and three or more insertions would collide with QR_Code = 1017.
        /// </summary>
        [Description("CardReader RF2")]
        CardReader_RF2 = 1004,
        [Description("CardReader RF3A")]
        CardReader_RF3A,
        [Description("CardReader RF3B")]
        CardReader_RF3B,
        [Description("CardReader RFW26")]
        CardReader_RFW26,
        [Description("CardReader Mio Fare")]
        CardReader_Mio_fare,
        [Description("CardReader Kaba")]
        CardReader_Kaba,
        /// <summary>
        /// This member and CardReader_MPL carry no Description attribute.
        /// </summary>
        CardReader_CartaoCidadao,
        [Description("CardReader Teclado")]
        CardReader_Teclado,
        [Description("CardReader PROMAG MF7")]
        CardReader_PROMAG_MF7,
        [Description("CardReader Mini 125")]
        CardReader_Mini_125,
        [Description("CardReader DiamontBarcode")]
        CardReader_DiamontBarcode,
        [Description("Leitor QR Code")]
        QR_Code = 1017,
        [Description("Leitor Serial (Teclado)")]
        SerialReader_Teclado = 1018,
        CardReader_MPL = 1019,
        [Description("CardReader Feig 125-6H10D")]
        CardReader_125_6H10D = 1020,

        [Description("Biometrico DigitalPerson F1")]
        Biomet_F1 = 2001,
        [Description("Biometrico DigitalPerson F2")]
        Biomet_F2,
        [Description("Biometrico DigitalPerson F3")]
        Biomet_F3,
        [Description("Biometrico SUPREMA")]
        Suprema,
        [Description("CD5220_20")]
        CD5220_20 = 3001,
        [Description("CD5220_19")]
        CD5220_19,
        [Description("CD EPSON")]
        EPSON,

        [Description("Moedeiro v1")]
        Moedeiro_v1 = 4001,
        [Description("Moedeiro v4A")]
        Moedeiro_v4A,
        [Description("Moedeiro Eurovedeiro")]
        Moedeiro_EMP800,

        [Description("Noteiro v1")]
        Noteiro_v1 = 5001,
        [Description("Noteiro v2")]
        Noteiro_v2,

        [Description("Gaveta v1")]
        Gaveta_v1 = 6001,

        /// <summary>
        /// SIBSModem = 7002 leaves 7001 unused, and the members after it run from 7003 to 7007.
        /// </summary>
        [Description("SIBS Modem V23")]
        SIBSModem = 7002,
        [Description("TPA")]
        TPA,
        [Description("Money Controller (MDB)")]
        Money_MDB,
        [Description("TPA Ingenico")]
        TPAIngenico,
        [Description("Telecomando")]
        Telecomando,
        [Description("Cash Infinity Controler")]
        CashInfinity,

        [Description("BarCode Reader DiamondD531")]
        BarCodeReader_DiamondD531 = 8001,
        [Description("BarCode Reader Teclado")]
        BarCodeReader_Teclado,
        [Description("BarCode Reader Magelan")]
        BarCodeReader_Magelan,
    }
}
