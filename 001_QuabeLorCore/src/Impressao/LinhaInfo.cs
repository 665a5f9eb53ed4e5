/*
 * One row of a text table: its kind, its font style and its field texts. The fields are copied
 * from the params array into a new list that the caller may change.
 */
using System.Collections.Generic;
using System.Drawing;

namespace QuabeLor.Core.Impressao
{
    public class LinhaInfo
    {
        public LinhaInfo(TipoLinha tipoLinha, FontStyle fontStyle, params string[] camposLinha)
        {
            this.TipoLine = tipoLinha;
            this.FontEstilo = fontStyle;
            this.CamposLinha = new List<string>(camposLinha);
        }

        public List<string> CamposLinha { get; set; }
        public FontStyle FontEstilo { get; set; }
        public TipoLinha TipoLine { get; set; }
    }
}
