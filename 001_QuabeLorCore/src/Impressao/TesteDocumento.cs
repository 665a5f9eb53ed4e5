/*
 * Builds a fixed test print layout as a list of drawable items: a bold title, a horizontal line, a
 * subtitle and a QR code. Each item is placed at a running vertical offset before that offset
 * advances, so the items stack top to bottom in list order.
 */
using QuabeLor.Core.Enums;
using QuabeLor.Core.Impressao.Grafic;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace QuabeLor.Core.Impressao
{
    public class TesteDocumento
    {
         public static List<ItemDraw> GetLinhas()
        {
            // This is the running vertical position, so the items land at 0, 10, 12 and 22.
            Int32 realLine = 0;
            List<ItemDraw> itensDocumento = new List<ItemDraw>();

            DrawText drawText = new DrawText("DalraBex", 0, realLine, 72, 10, AlignTipos.Left, "Arial", 16, FontStyle.Bold, true);
            realLine += 10;
            itensDocumento.Add(drawText.ToDraw());

            DrawLine drawLine = new DrawLine(0, realLine, 72, 0);

            realLine += 2;
            itensDocumento.Add(drawLine.ToDraw());

            drawText = new DrawText($"Impressão de teste via Hardware Interface", 0, realLine, 72, 10, AlignTipos.Left, "Arial", 9, FontStyle.Bold, true);
            realLine += 10;
            itensDocumento.Add(drawText.ToDraw());

            DrawQRCode drawQRCode = new DrawQRCode("qrcode", 0, realLine, 20, 20);
            realLine += 10;
            itensDocumento.Add(drawQRCode.ToDraw());

            return itensDocumento;
        }
    }
    
 }
