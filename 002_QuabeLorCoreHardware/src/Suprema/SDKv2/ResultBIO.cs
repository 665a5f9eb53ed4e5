using QuabeLor.Core.Hardware.Suprema.SDKv1;
using Suprema;

namespace QuabeLor.Core.Hardware.Suprema
{
    public class ResultBIO<T>
    {
        private bool _ok;
        private T _dados;
        private string _retorno;

        /// <summary>
        /// Success only for BS_SDK_SUCCESS; the code name becomes the message.
        /// </summary>
        public ResultBIO(T dados, BS2ErrorCode resultcode)
        {
            _ok = resultcode == BS2ErrorCode.BS_SDK_SUCCESS;
            _dados = dados;
            _retorno = resultcode.ToString();
        }

        /// <summary>
        /// BioStar 1: success only for BS_SUCCESS; the code name becomes the message.
        /// </summary>
        public ResultBIO(T dados, BS_RET_CODE resultcode)
        {
            _ok = resultcode == BS_RET_CODE.BS_SUCCESS;
            _dados = dados;
            _retorno = resultcode.ToString();
        }

        /// <summary>
        /// Failure unless ok is passed as true.
        /// </summary>
        public ResultBIO(T dados, string message, bool ok = false)
        {
            _ok = ok;
            _dados = dados;
            _retorno = message;
        }

        /// <summary>
        /// Ok stays false and Dados keeps the default of T.
        /// </summary>
        public ResultBIO(string resultcode)
        {
            _retorno = resultcode;
        }

        /// <summary>
        /// Indica se a chamada ocorreu corretamente.
        /// </summary>
        public bool Ok
        {
            get
            {
                return _ok;
            }
        }

        /// <summary>
        /// Caso essa chamada retorne um dado, se ela decorreu com sucesso o valor está aqui.
        /// </summary>
        public T Dados
        {
            get
            {
                return _dados;
            }
        }

        /// <summary>
        /// Descreve o valor de retorno.
        /// </summary>
        public string Retorno { get => _retorno; }
    }   
}
