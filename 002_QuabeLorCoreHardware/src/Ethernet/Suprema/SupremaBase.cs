using Suprema;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace QuabeLor.Core.Hardware.Ethernet.Suprema
{
    public class ResultBIO<T>
    {
        private bool _ok = false;
        private T _dados;
        private string _retorno;

        public ResultBIO(T dados, BS2ErrorCode resultcode)
        {
            // Only BS_SDK_SUCCESS counts as Ok; Retorno holds the enum name.
            _ok = resultcode == BS2ErrorCode.BS_SDK_SUCCESS;
            _dados = dados;
            _retorno = resultcode.ToString();
        }

        public ResultBIO(T dados, string message, bool ok = false)
        {
            _ok = ok;
            _dados = dados;
            _retorno = message;
        }

        /// <summary>
        /// Ok stays false and Dados stays default.
        /// </summary>
        public ResultBIO(string resultcode)
        {
            _retorno = resultcode;
        }

        public bool Ok
        {
            get { return _ok; }
        }

        public T Dados
        {
            get { return _dados; }
        }

        public string Retorno
        {
            get { return _retorno; }
        }
    }
    public class SupremaBase
    {
        public static bool GetUser(IntPtr sdkContext, uint deviceID, string userID, ref BS2UserBlob userBlob)
        {
            // The device takes the user ID as a zero-padded 32-byte field; an ID over 32 UTF-8
            // bytes makes Array.Copy throw.
            byte[] userBuffer = new byte[32];
            Array.Clear(userBuffer, 0, 32);
            IntPtr blobList = Marshal.AllocHGlobal(userBuffer.Length);
            var idBlob = Encoding.UTF8.GetBytes(userID);
            Array.Copy(idBlob, userBuffer, idBlob.Length);
            Marshal.Copy(userBuffer, 0, blobList, userBuffer.Length);

            BS2UserBlob[] userBlobs = new BS2UserBlob[1];    

            var resultcode = (BS2ErrorCode)API.BS2_GetUserInfos(sdkContext, deviceID, blobList, 1, userBlobs);
            // Freed before the result check so failure also releases it.
            Marshal.FreeHGlobal(blobList);
            // On failure userBlob keeps its incoming value.
            if (resultcode != BS2ErrorCode.BS_SDK_SUCCESS)
                return false;

            userBlob = userBlobs[0];

            return true;
        }
    }
}
