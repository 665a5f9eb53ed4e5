namespace QuabeLor.Core.Tcp
{
    public enum ConnectionStatus
    {
        /// <summary>
        /// NeverConnected is 0, so the default status means never connected.
        /// </summary>
        NeverConnected,
        Connecting,
        Connected,
        AutoReconnecting,
        DisconnectedByUser,
        DisconnectedByHost,
        ConnectFail_Timeout,
        ReceiveFail_Timeout,
        SendFail_Timeout,
        SendFail_NotConnected,
        Error
    }
}
