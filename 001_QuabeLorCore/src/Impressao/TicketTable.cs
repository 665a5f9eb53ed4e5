/*
 * Lays out a fixed-width text table for tickets. The constructor splits the character width among
 * the columns by weight and adds the header rows. The Add methods wrap overflowing text into
 * further rows, and the stored rows are then rendered either as padded strings or as drawing
 * items. Wrapping happens when a row is added, so each stored field already fits its column width,
 * and the rendering steps rely on that. Column widths are fixed once built and are shared by
 * wrapping, padding and drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Impressao.Grafic;

namespace QuabeLor.Core.Impressao
{
    /// <summary>
    /// A column's title, its relative weight in the width split, and the alignment its text gets
    /// both in text output and in drawing.
    /// </summary>
    public class ColumnInfo
    {
        public ColumnInfo(string columnName, double peso, AlignTipos alinhamento = AlignTipos.Left)
        {
            this.ColumnName = columnName;
            this.Peso = peso;
            this.Alinhamento = alinhamento;
        }

        public string ColumnName { get; set; }
        public double Peso { get; set; }
        public AlignTipos Alinhamento { get; set; }
    }

    public class TicketTable
    {
        private ColumnInfo[] Columns;
        /// <summary>
        /// Width of the whole table in characters, separators included; the constructor can
        /// override this default.
        /// </summary>
        private int TotalNumberOfChars = 42;
        /// <summary>
        /// Width of each column in characters, in the same order as Columns; every stored field
        /// fits within its entry.
        /// </summary>
        private int[] TamanhosMaximos;
        private LinhaInfo headerLinhaList;
        private AlignTipos FullWidthAlinhamento;
        private bool ShowHeader;
        /// <summary>
        /// Rows in print order, already wrapped.
        /// </summary>
        List<LinhaInfo> table = new List<LinhaInfo>();

        public TicketTable(ColumnInfo[] columns, bool showHeader = true, AlignTipos fullWidthAlinhamento = AlignTipos.Left, int? totalNumberOfChars = null)
        {
            {
                this.ShowHeader = showHeader;
                this.FullWidthAlinhamento = fullWidthAlinhamento;
                this.TotalNumberOfChars = totalNumberOfChars ?? this.TotalNumberOfChars;

                this.table = new List<LinhaInfo>();
                this.Columns = columns;

                var pesoTotal = columns.Select(j => j.Peso).Sum();

                // Each column gets its weight's share of the width left after one separator space
                // per gap between columns, truncated. With three equal weights on 42 chars, 40 are
                // free and each column gets (int)(40/3) = 13.
                this.TamanhosMaximos = Columns.Select(j => (int)(j.Peso * (TotalNumberOfChars - (columns.Length - 1)) / pesoTotal)).ToArray();
                var totalColumnsMaximus = TamanhosMaximos.Sum() + (Columns.Length - 1);

                var diff = TotalNumberOfChars - totalColumnsMaximus;
                // Truncation leaves spare characters, and the last column absorbs them so that
                // widths plus separators equal the total exactly: 13+13+13+2 = 41, so the last
                // column becomes 14.
                TamanhosMaximos[TamanhosMaximos.Length - 1] = TamanhosMaximos[TamanhosMaximos.Length - 1] + diff;

                this.headerLinhaList = new LinhaInfo(TipoLinha.Columns, FontStyle.Bold, Columns.Select(j => j.ColumnName).ToArray());
            }

            // With a header, the column names go in bold between two dashed lines; without one,
            // the names still form the first row, in regular style.
            if (ShowHeader)
                AddHeader();
            else if (!ShowHeader)
                AddLine(new LinhaInfo(TipoLinha.Columns, System.Drawing.FontStyle.Regular, headerLinhaList.CamposLinha.ToArray()));

        }

        public void AddLine(params string[] campos)
        {
            AddLine(new LinhaInfo(TipoLinha.Columns, System.Drawing.FontStyle.Regular, campos));
        }

        /// <summary>
        /// Stores one row and wraps any field longer than its column. The part that fits stays, and
        /// the rest goes to a continuation row added by recursion until nothing overflows. Throws
        /// when there are more fields than columns; fewer fields leave the trailing columns empty.
        /// </summary>
        public void AddLine(LinhaInfo linhaInfo)
        {
            var campos = linhaInfo.CamposLinha.ToArray();
            if (campos.Length > Columns.Length)
                throw new ArgumentException("ERRO: número de campos deve ser no máximo = ao número de colunas");

            List<string> sobras = new List<string>();
            List<string> camposrel = new List<string>();

            for (int i = 0; i < campos.Length; i++)
            {
                if (campos[i].Length <= TamanhosMaximos[i])
                    camposrel.Add(campos[i].Substring(0, campos[i].Length));
                else
                {
                    // Breaks at the last space within the column width and drops that space. At
                    // width 13, "sopa de legumes" has first 13 chars "sopa de legum", whose last
                    // space is at 7, so this row gets "sopa de" and the next row "legumes".
                    var ultimoEspaco = campos[i].Substring(0, TamanhosMaximos[i]).LastIndexOf(' ');
                    if (ultimoEspaco > -1)
                    {
                        camposrel.Add(campos[i].Substring(0, ultimoEspaco));

                        // Pads so this remainder lands at index i, under its own column in the
                        // continuation row.
                        FillSobras(sobras, i);
                        sobras.Add(campos[i].Substring(ultimoEspaco + 1, campos[i].Length - ultimoEspaco - 1));
                    }
                    else
                    {

                        // With no space to break at, this is a hard cut at the width:
                        // "ABCDEFGHIJKLMNOP" at width 13 leaves "NOP" for the next row.
                        camposrel.Add(campos[i].Substring(0, TamanhosMaximos[i]));

                        FillSobras(sobras, i);
                        sobras.Add(campos[i].Substring(TamanhosMaximos[i], campos[i].Length - TamanhosMaximos[i]));
                    }
                }

            }
            table.Add(new LinhaInfo(linhaInfo.TipoLine, linhaInfo.FontEstilo, camposrel.ToArray()));

            // The continuation keeps the kind and font style and is wrapped again, so one field
            // can span many rows.
            if (sobras.Count > 0)
                AddLine(new LinhaInfo(linhaInfo.TipoLine, linhaInfo.FontEstilo, sobras.ToArray()));
        }

        public void AddLineFullWidth(string value)
        {
            AddLineFullWidth(new LinhaInfo(TipoLinha.FullWidth, System.Drawing.FontStyle.Bold, value));
        }
        /// <summary>
        /// Same wrapping as AddLine but against the whole table width, and only for the first
        /// field; any other fields are ignored.
        /// </summary>
        public void AddLineFullWidth(LinhaInfo linhaInfo)
        {
            var sobras = new List<string>();
            var telinha = new List<string>();

            if (linhaInfo.CamposLinha[0].Length <= TotalNumberOfChars)
                telinha.Add(linhaInfo.CamposLinha[0]);
            else
            {
                var ultimoEspaco = linhaInfo.CamposLinha[0].Substring(0, TotalNumberOfChars).LastIndexOf(' ');
                if (ultimoEspaco > -1)
                {
                    telinha.Add(linhaInfo.CamposLinha[0].Substring(0, ultimoEspaco));
                    sobras.Add(linhaInfo.CamposLinha[0].Substring(ultimoEspaco + 1, linhaInfo.CamposLinha[0].Length - ultimoEspaco - 1));
                }
                else
                {
                    telinha.Add(linhaInfo.CamposLinha[0].Substring(0, TotalNumberOfChars));
                    sobras.Add(linhaInfo.CamposLinha[0].Substring(TotalNumberOfChars, linhaInfo.CamposLinha[0].Length - TotalNumberOfChars));
                }
            }
            table.Add(new LinhaInfo(TipoLinha.FullWidth, linhaInfo.FontEstilo, telinha.ToArray()));

            if (sobras.Count > 0)
                AddLineFullWidth(new LinhaInfo(TipoLinha.FullWidth, linhaInfo.FontEstilo, sobras.ToArray()));
        }

        public void AddStartEndLine(string firstColumnValue, string lastColumnValue)
        {
            AddStartEndLine(new LinhaInfo(TipoLinha.Columns, FontStyle.Regular, firstColumnValue, lastColumnValue));
        }
        /// <summary>
        /// Puts the first value in the first column and the second in the last, with blanks
        /// between, then wraps through AddLine. More than two values throw; with a single column
        /// only the first value is kept.
        /// </summary>
        public void AddStartEndLine(LinhaInfo linhaInfo)
        {
            if (linhaInfo.CamposLinha.Count > 2)
                throw new ArgumentException("ERRO: linhaInfo.CamposLinha só pode ter duas colunas");

            List<string> campos = new List<string>(Columns.Length);
            for (int j = 0; j < campos.Capacity; j++)
            {
                if (j == 0)
                {
                    campos.Add(linhaInfo.CamposLinha[0]);
                }
                else if (j == campos.Capacity - 1)
                {
                    campos.Add(linhaInfo.CamposLinha[1]);
                }
                else
                {
                     campos.Add("");
                }
            }

            AddLine(new LinhaInfo(TipoLinha.Columns, linhaInfo.FontEstilo, campos.ToArray()));
        }


        public void AddDashedLine()
        {
            // A single empty field of kind LineFullWidth; rendering turns it into dashes or a
            // drawn rule, whatever the text.
            AddLine(new LinhaInfo(TipoLinha.LineFullWidth, FontStyle.Bold, ""));
        }

        private void AddHeader()
        {
            AddDashedLine();
            AddLine(new LinhaInfo(TipoLinha.Columns, FontStyle.Bold, headerLinhaList.CamposLinha.ToArray()));
            AddDashedLine();
        }

        /// <summary>
        /// Appends empty strings until the list has i entries, so the next add goes to column i; it
        /// does nothing at i 0 or when the list is already long enough. For example, if columns 0
        /// and 2 overflow, one blank is added for column 1 after column 0's remainder.
        /// </summary>
        private static void FillSobras(List<string> sobras, int i)
        {
            if (sobras.Count < i && i > 0)
            {
                for (int k = sobras.Count; k <= i - 1; k++)
                {
                    sobras.Add("");
                }
            }
        }

        /// <summary>
        /// Builds the row text by padding each field to its width and joining the fields with
        /// single spaces, so a full row is TotalNumberOfChars long. Columns and Header rows use the
        /// column widths and alignments; FullWidth rows use the whole width and
        /// FullWidthAlinhamento.
        /// </summary>
        private string GetLinha(LinhaInfo linha)
        {
            var linhaText = "";
            for (int i = 0; i < linha.CamposLinha.Count; i++)
            {
                if (linha.TipoLine == TipoLinha.Columns || linha.TipoLine == TipoLinha.Header)
                {
                    switch (Columns[i].Alinhamento)
                    {
                        case AlignTipos.Right:
                            linhaText += linha.CamposLinha[i].PadLeft(TamanhosMaximos[i]);
                            break;
                        case AlignTipos.Left:
                            linhaText += linha.CamposLinha[i].PadRight(TamanhosMaximos[i]);
                            break;
                        case AlignTipos.Center:
                            // Centring right-pads to the width minus half the slack, then
                            // left-pads to the width. At width 13, "Total" has slack 8, so
                            // PadRight(9) then PadLeft(13) gives four spaces on each side; with an
                            // odd slack the extra space goes on the right.
                            linhaText += linha.CamposLinha[i].PadRight(TamanhosMaximos[i] - ((TamanhosMaximos[i] - linha.CamposLinha[i].Length) / 2)).PadLeft(TamanhosMaximos[i]);
                            break;
                    }
                    ;
                }
                else if (linha.TipoLine == TipoLinha.LineFullWidth)
                {
                    // The dashes span the full width whatever the field text is.
                    linhaText += new string('-', TotalNumberOfChars);
                }
                else
                {
                    switch (FullWidthAlinhamento)
                    {
                        case AlignTipos.Right:
                            linhaText += linha.CamposLinha[i].PadLeft(TotalNumberOfChars);
                            break;
                        case AlignTipos.Left:
                            linhaText += linha.CamposLinha[i].PadRight(TotalNumberOfChars);
                            break;
                        case AlignTipos.Center:
                            linhaText += linha.CamposLinha[i].PadRight(TotalNumberOfChars - ((TotalNumberOfChars - linha.CamposLinha[i].Length) / 2)).PadLeft(TotalNumberOfChars);
                            break;
                    }
                    ;
                }
                if (i < linha.CamposLinha.Count - 1)
                    linhaText += " ";
            }
            // Bold rows pass through PSetFontStyle; others are returned as built.
            if (linha.FontEstilo == System.Drawing.FontStyle.Bold)
            {
                return linhaText.PSetFontStyle(FontStyle.Bold, true);
            }
            else
            {
                return linhaText;
            }
        }


        /// <summary>
        /// One string per stored row, in insertion order.
        /// </summary>
        public string[] GetLinhas()
        {
            return (table.Select(p => GetLinha(p))).ToArray();
        }


        /// <summary>
        /// Returns drawing items for all rows in order and moves yy down as it goes: 1 for a dashed
        /// line and 4 for a text row. largura is the paper width that character widths are scaled
        /// to.
        /// </summary>
        public List<ItemDraw> GetLinhasDraw(ref int yy,int largura)
        {
            List<ItemDraw> items = new List<ItemDraw>();
            foreach (var item in table)
            {
                items.AddRange(GetLinhaDraw(item, ref yy,ref largura));

            }
            return items;
        }

        private List<ItemDraw> GetLinhaDraw(LinhaInfo linha,ref int yy, ref int largura)
        {
            List<ItemDraw> items = new List<ItemDraw>();
            int x = 0;

            if (linha.TipoLine == TipoLinha.LineFullWidth)
            {
                // A rule across the full paper width at the current height.
                DrawLine l2 = new DrawLine(0, yy, largura, 0);
                items.Add(l2.ToDraw());
                yy = yy + 1;
                return items;
            }

            for (int i = 0; i < linha.CamposLinha.Count; i++)
            {
                if (linha.TipoLine == TipoLinha.Header)
                {
                    // Column widths in characters become a share of the paper width, reckoned
                    // against the table's width in characters. Width 13 of 42 on paper of 210
                    // gives 65.
                    var tamanhoTotal = (int)Math.Round(((double)(TamanhosMaximos[i]) / (double)TotalNumberOfChars) * (double)largura, 0);

                    var texto = new DrawText(
                        linha.CamposLinha[i],
                        x,
                        yy,
                        tamanhoTotal,
                        4,
                        this.Columns[i].Alinhamento,
                        "Arial",
                        (int)8,
                        FontStyle.Bold,
                        (i + 1 == linha.CamposLinha.Count) ? true : false);

                    items.Add(texto.ToDraw());
                    x += tamanhoTotal;

                }
                else
                {
                    // FullWidth rows draw only their first field across the paper, then advance yy
                    // and return.
                    if (linha.TipoLine == TipoLinha.FullWidth)
                    {
                        var texto = new DrawText(
                            linha.CamposLinha[i],
                            0,
                            yy,
                            largura,
                            4,
                            this.FullWidthAlinhamento,
                            "Arial",
                            (int)8,
                            FontStyle.Regular,
                            true);

                        items.Add(texto.ToDraw());
                        yy = yy + 4;
                        return items;
                    }

                    // Same scaling as header cells. Separator characters get no share, so widths
                    // 13, 13 and 14 of 42 on a paper width of 210 give cells of 65, 65 and 70,
                    // ending at 200.
                    var tamanhoTotalPorCaracteres = (int)Math.Round(((double)(TamanhosMaximos[i]) / (double)TotalNumberOfChars) * (double)largura);

                    var texto1 = new DrawText(
                         linha.CamposLinha[i],
                         x,
                         yy,
                         tamanhoTotalPorCaracteres,
                         4,
                         this.Columns[i].Alinhamento,
                         "Arial",
                         (int)8,
                         linha.FontEstilo,
                         (i + 1 == linha.CamposLinha.Count) ? true : false);

                    items.Add(texto1.ToDraw());

                    x = x + tamanhoTotalPorCaracteres;
                }
            }
            // Every cell of a row shares this height; the next row starts 4 lower.
            yy += 4;
            return items;

        }


    }


}
