/*
 * Checks the two ways a ticket is produced. The text path is a two-column table turned into
 * ESC/POS text and compared character for character with the expected string. The graphic path
 * renders a GraficTicketPrint, plus the same table's draw items, to a bitmap through
 * TicketRenderer; the test then probes pixels and reads the QR code back. Both tests build the
 * table through Receipt, so the header, item and total lines are the same in each.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Impressao;
using QuabeLor.Core.Impressao.Grafic;
using QuabeLor.Tests.Helpers.Services;
using Xunit;

namespace QuabeLor.Tests
{
    public class TicketTests
    {
        /// <summary>
        /// Builds a table with column weights 3 and 1 and a right-aligned Qtd column. It has one
        /// item line and one total line. chars is passed straight through as the table's width in
        /// characters.
        /// </summary>
        static TicketTable Receipt(int? chars = null)
        {
            var table = new TicketTable(new[] { new ColumnInfo("Artigo", 3), new ColumnInfo("Qtd", 1, AlignTipos.Right) }, true, AlignTipos.Left, chars);
            table.AddLine("Pao", "2");
            table.AddStartEndLine("Total", "2");
            return table;
        }

        [Fact]
        public void TextTicket_IsTheExactEscPosTextOfColumnsAlignmentDashedLinesAndCut()
        {
            var table = Receipt(20);
            // Each table line goes through PNewLine, the results are joined, and the full-cut
            // command is appended once at the end.
            string ticket = string.Concat(table.GetLinhas().Select(l => l.PNewLine())).PSelectCutMode(CutMode.FULL);

            string Bold(string s) => "\u001bE\u0001" + s + "\u001bE\u0000";
            const string nl = "\n\u001ba\u0000";
            string dashes = new string('-', 20);
            // At 20 characters every line is padded to the full width: 6 + 11 + 3 for the header,
            // 3 + 16 + 1 for Pao and 5 + 14 + 1 for Total. Only the dashed rules and the header
            // are wrapped in bold.
            string expected = Bold(dashes) + nl
                              + Bold("Artigo" + new string(' ', 11) + "Qtd") + nl
                              + Bold(dashes) + nl
                              + "Pao" + new string(' ', 16) + "2" + nl
                              + "Total" + new string(' ', 14) + "2" + nl
                              + "\u001dV\u0000";
            Assert.Equal(expected, ticket);
            // Called on an empty string, the extension returns just its own command.
            Assert.Equal("\u001dP\u00b4\u0000", QuabeLor.Core.Impressao.PrinterEscCommandsExtensions.PSetDefaultHorizontalAndVerticalMotionUnits(""));
        }

        [Fact]
        public void GraphicTicket_DrawItemsRenderToAnImageWithTheLinesTextAndAReadableQrCode()
        {
            var print = new GraficTicketPrint();
            print.AddText(0, 0, 72, 6, "Loja 1");
            print.AddLine(0, 7, 72, 0);
            print.AddQRCode(0, 10, 24, 24, "ATCUD:ABC-123");
            using (var logo = new Bitmap(20, 20))
            using (var png = new MemoryStream())
            {
                using (var g = Graphics.FromImage(logo))
                    g.Clear(Color.Black);
                logo.Save(png, ImageFormat.Png);
                // The peer answers any request with the PNG, and it is disposed right after
                // AddBitmap. The image is therefore read while the peer is still running.
                using (var peer = new HttpPeer(r => new HttpPeer.Response { ContentType = "image/png", Bytes = png.ToArray() }))
                    print.AddBitmap(40, 12, 20, 20, peer.Url + "logo.png");
            }
            var items = print.GetDocGrafic();
            int y = 40;
            items.AddRange(Receipt().GetLinhasDraw(ref y, 72));

            // The print's items come first, in the order they were added, with the bitmap
            // appearing as TicketImage. The receipt then adds a DrawLine for each dashed rule and
            // a DrawText for each cell of the header, Pao and Total lines.
            Assert.Equal(new[] { "DrawText", "DrawLine", "DrawQRCode", "TicketImage", "DrawLine", "DrawText", "DrawText", "DrawLine", "DrawText", "DrawText", "DrawText", "DrawText" },
                items.Select(i => i.Type));
            // The receipt starts drawing at y 40, and the ref counter ends at 54, which is 14
            // units for its five lines.
            Assert.Equal(54, y);

            using (var bmp = TicketRenderer.Render(items))
            {
                Assert.Equal("ATCUD:ABC-123", new ZXing.BarcodeReader().Decode(bmp)?.Text);
                // Maps a ticket coordinate to a pixel through Drawing.res and the renderer's
                // Scale. A pixel counts as drawn when its brightness is below one half.
                bool Dark(int xMm, int yMm) => bmp.GetPixel((int)(xMm * Drawing.res * TicketRenderer.Scale), (int)(yMm * Drawing.res * TicketRenderer.Scale)).GetBrightness() < 0.5f;
                // y 7 is the rule added by AddLine, and y 40 is the receipt's first dashed rule.
                Assert.True(Dark(36, 7) && Dark(36, 40), "the ruled lines are drawn");
                // (50, 22) lies inside the black 20 by 20 logo placed at (40, 12).
                Assert.True(Dark(50, 22), "the image is drawn");
                // x 76 is past the 72-unit width, so no item reaches it.
                Assert.False(Dark(76, 20), "nothing is drawn beside the QR code");
            }
            // The sample document from TesteDocumento must also render a QR code that decodes.
            using (var test = TicketRenderer.Render(TesteDocumento.GetLinhas()))
                Assert.Equal("qrcode", new ZXing.BarcodeReader().Decode(test)?.Text);

            int narrowY = 0;
            var narrow = Receipt(20).GetLinhasDraw(ref narrowY, 72).Where(i => i.Type == "DrawText").Select(i => JObject.Parse(i.Object)).ToList();
            Assert.Equal(68, narrow.Max(t => (int)t["X"] + (int)t["Width"]));   // 14 + 5 of 20 characters across 72
            // A right-aligned text item with null text must render without throwing. Disposing the
            // result is all the block does.
            using (TicketRenderer.Render(new List<ItemDraw> { new DrawText(null, 0, 0, 20, 4, AlignTipos.Right, "Arial", 8, FontStyle.Regular).ToDraw() })) { }
        }
    }
}
