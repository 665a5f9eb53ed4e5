/*
 * One enum of single-byte command and status codes, all between 0x02 and 0x8F, so each survives a
 * byte cast unchanged.
 */
namespace QuabeLor.Core.Hardware.MoneyReaders.NoteiroICT {
    public enum ICTCommands {
        ACCEPT = 0x02,
        POLL = 0x0c,
        REJECT = 0x0f,
        STACKED = 0x10,
        REJECTED = 0x11,
        HOLD_ESCROW = 0x18,
        MOTOR_FAILURE = 0x20,
        CHECKSUM_ERROR = 0x21,
        BILL_JAM = 0x22,
        BILL_REMOVE = 0x23,
        STACKER_OPEN = 0x24,
        SENSOR_PROBLEM = 0x25,
        BILL_FISH = 0x27,
        STACKER_PROBLEM = 0x28,
        BILL_REJECT = 0x29,
        INVALID_COMMAND = 0x2A,
        RESERVED = 0x2E,
        ERROR_CLEARED = 0x2F,
        RESET_VALIDATOR = 0x30,
        ENABLE_BILL_VALIDATOR = 0x3E,
        /// <summary>
        /// BILL_1 to BILL_16 run from 0x40 to 0x4F with no gaps, so a bill's number is its value
        /// minus 0x3F, e.g. BILL_5 = 0x44 - 0x3F = 5.
        /// </summary>
        BILL_1 = 0x40,
        BILL_2 = 0x41,
        BILL_3 = 0x42,
        BILL_4 = 0x43,
        BILL_5 = 0x44,
        BILL_6 = 0x45,
        BILL_7 = 0x46,
        BILL_8 = 0x47,
        BILL_9 = 0x48,
        BILL_10 = 0x49,
        BILL_11 = 0x4A,
        BILL_12 = 0x4B,
        BILL_13 = 0x4C,
        BILL_14 = 0x4D,
        BILL_15 = 0x4E,
        BILL_16 = 0x4F,
        DISABLE_BILL_VALIDATOR = 0x5E,
        /// <summary>
        /// These three sit above 0x7F, so cast to sbyte they would turn negative.
        /// </summary>
        ON_HIGH = 0x80,
        BILL_VALIDATED = 0x81,
        ON_LOW = 0x8F,
    };
}
