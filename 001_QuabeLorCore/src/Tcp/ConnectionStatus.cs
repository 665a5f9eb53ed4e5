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
        Error,

        /// <summary>
        /// Names the drivers use for the same states.
        /// </summary>
        CONNECTED = Connected,
        ControlledDisconnection = DisconnectedByUser,
        ClosedByHost = DisconnectedByHost,

        /// <summary>
        /// Closed by the program (not the user) without a reason of its own.
        /// </summary>
        Disconnected = 11,
        /// <summary>
        /// Dropped by the program because the peer stopped answering (DisconnectByHost).
        /// </summary>
        DownAfterTimeout = 12,
        /// <summary>
        /// A connect attempt failed (unreachable, timed out...).
        /// </summary>
        ConnectingFailed = 13,
        /// <summary>
        /// A connect attempt was refused by the peer.
        /// </summary>
        ConnectionRefused = 14,
        /// <summary>
        /// A send failed on an open connection.
        /// </summary>
        ConnectionFailed = 15,
        /// <summary>
        /// Receiving failed on an open connection (reset, network down).
        /// </summary>
        ConnectionLost = 16
    }
}
