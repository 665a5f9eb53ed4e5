/*
 * Reuses the 20-column command protocol unchanged; it only narrows the display to 19 columns and
 * reports its own hardware type.
 */
using System.ComponentModel.Composition;

namespace QuabeLor.Core.Hardware.Displays
{
    /// <summary>
    /// Codigo especifico para o modelo do display 5220 19 caracteres
    /// </summary>
    [Export(typeof(IHardware))]
    public class CD5220_19 : CD5220_20
    {

        #region Constructor

        public CD5220_19()
            : base()
        { }
        #endregion


        #region Properties

        public override int Tipo
        {
            get
            {
                return (int)Core.Enums.HardwareTipos.CD5220_19;
            }
        }

        /// <summary>
        /// Read by the DisplaySerial constructor, so both line buffers are built 19 wide.
        /// </summary>
        public override int TamanhoLinha
        {
            get
            {
                return 19;
            }
        }

        #endregion

    }
}
