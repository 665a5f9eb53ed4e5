/*
 * Protocol return codes in bands: 0 for success, 100s for general errors, 200s for terminals, 300s
 * for databases, 400s for SSL.
 */
namespace QuabeLor.Core.Hardware.Suprema.SDKv1
{
    public enum  BS_PROTOCOL_RET_CODE 
    {
	    BS_PROTO_SUCCESS = 0,
        /// <summary>
        /// Members after 100 count up by one, so WRONG_PASSWORD is 113 and the explicit 114 on
        /// TRY_AGAIN continues the run.
        /// </summary>
        BS_PROTO_BUSY = 100,
        BS_PROTO_UNSUPPORTED,
        BS_PROTO_FILE_IO,
        BS_PROTO_DISK_FULL,
        BS_PROTO_NOT_FOUND,
        BS_PROTO_INVALID_PARAM,
        BS_PROTO_RTC_ERROR,
        BS_PROTO_MEM_FULL,
        BS_PROTO_DB_FULL,
        BS_PROTO_INVALID_ID,
        BS_PROTO_USB_DISABLED,
        BS_PROTO_UDP_ACK,
        BS_PROTO_COM_DISABLED,
        BS_PROTO_WRONG_PASSWORD,
        BS_PROTO_TRY_AGAIN = 114,

        // for external system
        BS_PROTO_TERMINAL_NOT_FOUND = 200,
        BS_PROTO_TERMINAL_COMM_ERROR,
        BS_PROTO_TERMINAL_NOT_AUTHORIZED,
        BS_PROTO_TERMINAL_BUSY,

        // for db
        BS_PROTO_DB_NOT_EXIST =300,
        /// <summary>
        /// Counts on from 300: CANNOT_CONNECT_TO_DB is 301, DB_INTERNAL_ERROR 302.
        /// </summary>
        BS_PROTO_CANNOT_CONNECT_TO_DB,
        BS_PROTO_DB_INTERNAL_ERROR,

        // for ssl
        BS_PROTO_CANNOT_INIT_SSL = 400,
        BS_PROTO_SSL_INVALID_CERTFILE,
        BS_PROTO_SSL_CANNOT_CONNECT
    };
}
