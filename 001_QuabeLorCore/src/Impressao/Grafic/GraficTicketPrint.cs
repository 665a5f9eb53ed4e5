/*
 * Builds a printable ticket as a list of draw items and defines those items. GraficTicketPrint's
 * Add methods wrap each line, text, QR code or image in a BaseDraw subclass and store it as an
 * ItemDraw holding the class name and a JSON copy of its properties. Each subclass's Print draws
 * itself through a Drawing at its Y plus a running offset yadd and returns the y just below it.
 * DrawText can also grow that offset when its text needs more height.
 */
using ZXing.Common;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Drawing.Drawing2D;
using ZXing;
using System;
using Newtonsoft.Json;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Utils;

namespace QuabeLor.Core.Impressao.Grafic
{
    /// <summary>
    /// Type holds the runtime class name of the draw object, which tells which class the JSON in
    /// Object belongs to.
    /// </summary>
    public class ItemDraw
    {
        public string Type { get; set; }
        public string Object { get; set; }
    }

    public class GraficTicketPrint : ITicketPrint
    {
        /// <summary>
        /// Created on the first add, so GetDocGrafic returns null while nothing has been added.
        /// </summary>
        private List<ItemDraw> LinesToDraw { get; set; }

        /// <summary>
        /// Counts added lines: AddLine adds 1 and every other Add method adds 0.
        /// </summary>
        private int YY { get; set; }


        private void AddLineToDraw(ItemDraw line, int yadd)
        {

            if (LinesToDraw == null)
                LinesToDraw = new List<ItemDraw>();
            LinesToDraw.Add(line);
            YY += yadd;
        }

        public List<ItemDraw> GetDocGrafic()
        {
            return LinesToDraw;
        }

        public void AddLine(int x, int y, int width, int height)
        {
            DrawLine line = new DrawLine(x, y, width, height);
            AddLineToDraw(line.ToDraw(), 1);
        }

        public void AddText(int x, int y, int width, int height, string s)
        {
            AddText(x, y, width, height, s, 8);
        }

        /// <summary>
        /// Always left-aligned Arial Regular with End false, so text added here never shifts later
        /// items.
        /// </summary>
        public void AddText(int x, int y, int width, int height, string s, int fontSize)
        {
            DrawText text = new DrawText(s, x, y, width, height, AlignTipos.Left, "Arial", fontSize, FontStyle.Regular, false);
            AddLineToDraw(text.ToDraw(), 0);
        }

        /// <summary>
        /// Only the text is stored; the QR image is made when the item is printed.
        /// </summary>
        public void AddQRCode(int x, int y, int width, int height, string qrCode)
        {
            DrawQRCode qETDrawer = new DrawQRCode(qrCode, x, y, width, height);
            AddLineToDraw(qETDrawer.ToDraw(), 0);
        }

        public void AddBitmap(int x, int y, int width, int height, string urlImage)
        {
            // The image at urlImage (an http or file address) goes in the draw item as base64.
            using (var client = new System.Net.WebClient())
            {
                // The download is synchronous, and a failure throws out of this method with
                // nothing added.
                TicketImage image = new TicketImage(System.Convert.ToBase64String(client.DownloadData(urlImage)), x, y, width, height);
                AddLineToDraw(image.ToDraw(), 0);
            }
        }


    }

    public class TicketImage : BaseDraw
    {
        public string BitmapString { get; set; }


        public TicketImage(String bitmapString, int x, int y, int width, int height)
        {
            BitmapString = bitmapString;
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Decodes BitmapString back to an image on every Print and draws it fitted to the box.
        /// </summary>
        public int Print(Drawing dr, ref int yadd)
        {
            Bitmap q;
            // GDI+ reads the image from the stream while drawing, so the stream stays open until
            // then.
            using (var str = new MemoryStream(System.Convert.FromBase64String(this.BitmapString)))
            {
                q = (Bitmap)global::System.Drawing.Image.FromStream(str);

                dr.Bitmap(X, Y + yadd, Width, Height, q);
            }
            // Returns the bottom edge of the item in caller units, offset included.
            return Y + yadd + Height;
        }
    }

    public class BaseDraw
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// Serializes the public properties of the runtime type, so each subclass's own properties
        /// are in the JSON as well.
        /// </summary>
        public ItemDraw ToDraw()
        {
            return new ItemDraw()
                {
                    Type = this.GetType().Name,
                    Object = JsonConvert.SerializeObject(this)
                };
        }
    }

    public class DrawLine : BaseDraw
    {
        public DrawLine(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Width and Height are the line's x and y offsets, so a horizontal line has Height 0 and
        /// returns its own Y plus yadd.
        /// </summary>
        public int Print(Drawing dr, ref int yadd)
        {
            dr.Line(X, Y + yadd, Width, Height);
            return Y + yadd + Height;
        }
    }

    public class DrawQRCode : BaseDraw
    {
        public string QRCode { get; set; }

        public DrawQRCode(string qrCode, int x, int y, int width, int height)
        {
            QRCode = qrCode;
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int Print(Drawing dr, ref int yadd)
        {
            Bitmap image = GerarQRCode(QRCode);
            dr.Bitmap(X, Y + yadd, Width, Height, image);
            return Y + yadd + Height;
        }

        /// <summary>
        /// Always renders at 354 by 354 pixels with no margin around the code; Drawing.Bitmap then
        /// scales the result to the box.
        /// </summary>
        private Bitmap GerarQRCode(string qrCode)
        {
            var width = 0;
            var height = 0;

            width = 354;
            height = 354;

            EncodingOptions encodingOptions = new EncodingOptions { Width = width, Height = height, Margin = 0 };

            var barcodeWriter = new BarcodeWriter();
            barcodeWriter.Options = encodingOptions;
            barcodeWriter.Format = BarcodeFormat.QR_CODE;

            return new Bitmap(barcodeWriter.Write(qrCode));
        }
    }

    public class DrawText : BaseDraw
    {

        public string Text { get; set; }
        public AlignTipos Align { get; set; }
        public string FontName { get; set; }
        public int FontSize { get; set; }
        public FontStyle FontStyle { get; set; }
        public bool End { get; set; }

        public DrawText(string texto, int x, int y, int width, int heigth, AlignTipos align, string fontName, int fontSize, FontStyle fontStyle, bool end = false)
        {
            Text = texto;
            X = x;
            Y = y;
            Width = width;
            Height = heigth;
            Align = align;
            FontName = fontName;
            FontSize = fontSize;
            FontStyle = fontStyle;
            End = end;
        }
        /// <summary>
        /// Sets the item's font, then measures the wrapped height at Width. When that is taller
        /// than Height, Height grows to it and ii keeps the extra; only when End is true is ii
        /// added to yadd, which moves every later item down. Example: Height 5 and a measured 8.7
        /// give ii 3 and Height 8, and with End set yadd grows by 3.
        /// </summary>
        public int Print(Drawing dr, ref int yadd)
        {
            dr.FontSet(FontName, FontSize, FontStyle);
            int ii = 0;
            float fheight = dr.Measure(Text, Width);
            if (((int)fheight) > Height)
            {
                ii += ((int)fheight) - Height;
                // Height is changed on the object itself, so a second Print starts from the grown
                // value.
                Height = (int)fheight;
            }

            switch (Align)
            {
                case AlignTipos.Right:
                    dr.TextRVC(X, Y + yadd, Width, Height, Text);
                    break;
                case AlignTipos.Center:
                    dr.TextCVC(X, Y + yadd, Width, Height, Text);
                    break;
                // Left and any other Align value draw left-aligned.
                default:
                    dr.TextVC(X, Y + yadd, Width, Height, Text);
                    break;
            }
            if (End)
                yadd = yadd + ii;

            return Y + yadd + Height;
        }


    }
}
