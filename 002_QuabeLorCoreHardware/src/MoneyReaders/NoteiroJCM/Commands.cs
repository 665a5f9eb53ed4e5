/*
 * Integer byte codes sorted into five static classes: link control bytes, operation commands,
 * setting commands, status requests and status responses. All values fit in one byte, but they are
 * declared as int, so writing one into a byte buffer needs a cast. Several values repeat across
 * classes, so a raw byte can only be read once the class it belongs to is known.
 */
namespace QuabeLor.Core.Hardware.MoneyReaders.NoteiroJCM
{
    public static class Command 
    {
        public const int ACK = 0x50;
        public const int INVALID = 0x4B;
        public const int ENQ = 0x05;
        /// <summary>
        /// POOL shares 0x11 with STAT_RESP.ENABLED.
        /// </summary>
        public const int POOL = 0x11;
    }
    public static class OPERATION 
    {
        /// <summary>
        /// RESET through WAIT (0x40 to 0x45) overlap STAT_RESP.PWRUP through ACCP_JAM.
        /// </summary>
        public const int RESET = 0x40;
        public const int STACK1 = 0x41;
        public const int STACK2 = 0x42;
        public const int RETURN = 0x43;
        public const int HOLD = 0x44;
        public const int WAIT = 0x45;
        public const int PRG_SIG = 0xDC;
    }
    public static class SET 
    {                             
        /// <summary>
        /// Each SET code is the STAT_REQ code of the same name plus 0x40, e.g. INHIBIT 0x83 + 0x40
        /// = 0xC3.
        /// </summary>
        public const int EN_DIS = 0xC0;
        public const int SECRTY = 0xC1;
        public const int COM_MODE = 0xC2;
        public const int INHIBIT = 0xC3;
        public const int DIR = 0xC4;
        public const int OP_FUNC = 0xC5;
        public const int BRC_FUNC = 0xC6;
        public const int BARC_INH = 0xC7;
    }
    public static class STAT_REQ 
    {
        /// <summary>
        /// No request uses 0x82, the value that would pair with SET.COM_MODE.
        /// </summary>
        public const int EN_DIS = 0x80;
        public const int SECRTY = 0x81;
        public const int INHIBIT = 0x83;
        public const int DIR = 0x84;
        public const int OP_FUNC = 0x85;
        public const int VERSION = 0x88;
        public const int BOOT_VER = 0x89;
        public const int CR_ASSIG = 0x8A;
    }

    public static class STAT_RESP
    {
        /// <summary>
        /// ENABLED through NOTERAISED run 0x11 to 0x1C with no gaps.
        /// </summary>
        public const int ENABLED = 0x11;
        public const int ACCEPTNG = 0x12;
        public const int ESCROW = 0x13;
        public const int STACKING = 0x14;
        public const int V_VALID = 0x15;
        public const int STACKED = 0x16;
        public const int REJECTNG = 0x17;
        public const int RETURNG = 0x18;
        public const int HOLDING = 0x19;
        public const int DISBLED = 0x1A;
        public const int INITING = 0x1B;
        public const int NOTERAISED = 0x1C;

        public const int PROG_SIG_BUSY = 0xDE;
        public const int PROG_SIG_END = 0xDF;
        public const int PWRUP = 0x40;
        public const int PWR_BIL_AC = 0x41;
        public const int PWR_BIL_ST = 0x42;
        public const int STACK_FULL = 0x43;
        public const int STACK_OPEN = 0x44;
        public const int ACCP_JAM = 0x45;
        public const int STACK_JAM = 0x46;
        public const int PAUSE = 0x47;
        public const int CHEAT = 0x48;
        public const int FAIL = 0x49;
        public const int COM_ERROR = 0x4A;
    }
}
