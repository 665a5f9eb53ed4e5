/*
 * Carries either the command and data strings of a reply, or an access direction and serial,
 * depending on the constructor used. DataAsInt offers the data parsed as an integer.
 */
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware.CAN;
using QuabeLor.Core.Hardware.CAN.Results;

namespace QuabeLor.Core.Hardware.CAN.Results
{
    public class ResponseInfo
    {
        private string _cmd;
        private string _data;
        private int valor;
        private AcessoTipos _acess;
        private string _serial;

        public ResponseInfo(AcessoTipos acess, string serial)
        {
            _acess = acess;
            _serial = serial;
            _cmd = CMD;
        }
        /// <summary>
        /// This constructor leaves the direction at its default and Serial null.
        /// </summary>
        public ResponseInfo(string cmd, string data)
        {
            _data = data;
            _cmd = cmd;
        }
        public string CMD
        {
            get
            {
                return _cmd;
            }
        }
        public string Data
        {
            get
            {
                return _data;
            }
        }
        /// <summary>
        /// Returns -1 when the data is not an integer, so "12" gives 12 and "1a" or null gives -1.
        /// A literal "-1" cannot be told apart from a failed parse. Each read overwrites the valor
        /// field.
        /// </summary>
        public int DataAsInt
        {
            get
            {
                if (int.TryParse(_data, out valor))
                    return valor;
                else
                    return -1;
            }
        }
        public AcessoTipos AccessTypes
        {
            get
            {
                return _acess;
            }
        }
        public string Serial
        {
            get
            {
                return _serial;
            }
        }
    }
}
