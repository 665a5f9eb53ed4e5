using System.ComponentModel.Composition;

namespace QuabeLor.Core.Hardware.Displays
{
    /// <summary>
    /// Uses the 20-char width and character conversion from CD5220_20, but positions each line with
    /// the cursor command instead of the escape prefix.
    /// </summary>
    [Export(typeof(IHardware))]
    public class EPSON : CD5220_20
    {
        #region Constructor

        public EPSON()
            : base()
        {
        }

        #endregion


        #region Properties

        public override int Tipo
        {
            get
            {
                return (int)Core.Enums.HardwareTipos.EPSON;
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Envia linha
        /// </summary>
        /// <param name="linha">Comando a enviar</param>
        protected override void SendLinha1(string linha)
        {
            // Unlike the base, there is no 120 ms gap and no trailing 13. The whole line goes as
            // one string under the shared send lock.
            string retorno = "";
            retorno += ((char)0x1F).ToString();//Control Code
            retorno += ((char)0x24).ToString();//Set display position = 0x1F 0x24 n1 n2 
            retorno += ((char)0x01).ToString();//n1 = Col Number
            retorno += ((char)0x01).ToString();//n2 = Row Number
            retorno += MyPOSStringConvert(linha, this.TamanhoLinha);
            this.Send(retorno);
        }


        /// <summary>
        /// Envia linha
        /// </summary>
        /// <param name="linha">Comando a enviar</param>
        protected override void SendLinha2(string linha)
        {
            string retorno = "";
            retorno += ((char)0x1F).ToString();//Control Code
            retorno += ((char)0x24).ToString();//Set display position = 0x1F 0x24 n1 n2 
            retorno += ((char)0x01).ToString();//n1 = Col Number
            retorno += ((char)0x02).ToString();//n2 = Row Number
            retorno += MyPOSStringConvert(linha, this.TamanhoLinha);
            this.Send(retorno);
         
        }

        #endregion
    }
}
