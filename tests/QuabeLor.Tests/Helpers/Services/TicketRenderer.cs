using System.Collections.Generic;
using System.Drawing;
using Newtonsoft.Json;
using QuabeLor.Core.Impressao.Grafic;

namespace QuabeLor.Tests.Helpers.Services
{
    /// <summary>
    /// A short example of the printer's part for graphic tickets: each draw item is rebuilt from its JSON and
    /// printed with the Drawing classes onto a white bitmap (scaled up so the QR code reads back well).
    /// </summary>
    public static class TicketRenderer
    {
        public const float Scale = 3;

        public static Bitmap Render(IEnumerable<ItemDraw> items, int widthMm = 80, int heightMm = 90)
        {
            var bmp = new Bitmap((int)(widthMm * Drawing.res * Scale), (int)(heightMm * Drawing.res * Scale));
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.ScaleTransform(Scale, Scale);
                var dr = new Drawing(g);
                int yadd = 0;
                foreach (var item in items)
                {
                    switch (item.Type)
                    {
                        case nameof(DrawText): JsonConvert.DeserializeObject<DrawText>(item.Object).Print(dr, ref yadd); break;
                        case nameof(DrawLine): JsonConvert.DeserializeObject<DrawLine>(item.Object).Print(dr, ref yadd); break;
                        case nameof(DrawQRCode): JsonConvert.DeserializeObject<DrawQRCode>(item.Object).Print(dr, ref yadd); break;
                        case nameof(TicketImage): JsonConvert.DeserializeObject<TicketImage>(item.Object).Print(dr, ref yadd); break;
                    }
                }
            }
            return bmp;
        }
    }
}
