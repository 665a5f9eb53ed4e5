/*
 * Enumerations for a vending session: its states, the command kinds it exchanges, and error
 * categories.
 */
namespace QuabeLor.Core.Hardware.Ethernet.Vending.Enums {
    /// <summary>
    /// Members number from 0 in declaration order, so None is 0 and WaitingForEndConfirm is 6.
    /// </summary>
    public enum VendingState : int {
        None,
        ResetSended,
        WaitingForCard,
        WaitingForSaldoConfirm,
        WaitingForSell,
        Selling,
        WaitingForEndConfirm,
    }

    /// <summary>
    /// none is 0, so an unset Commands value reads as none.
    /// </summary>
    public enum Commands {
        none,
        Init,
        Reset,
        CardReaded,
        TransBegin,
        ProductSelect,
        VendaRealizada,
        VendaRegeitada,
        VendaCancelada,
        TransCancel,
        Ping
    }

    public enum Errors {
        Resposta_Inesperada,
        Frame_Invalida,
        HardwareFailure,
        PingFail,
        TCPError
    }
}
