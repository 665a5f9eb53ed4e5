/*
 * Numeric operation and finish type codes; neither enum defines zero.
 */
namespace QuabeLor.Core.Hardware.MoneyReaders.CashDro {
    public enum CashDroOperationType {
        Payment = 3, Sale = 4
    }

    public enum CashDroFinishType {
        Finalize = 1, Cancel = 2
    }
}
