/*
 * Draws text, lines and images onto a GDI+ Graphics surface, taking every position and size in
 * caller units and scaling them by res. X and Y scale a point and add the current left and top
 * margin, while XX and YY scale a width or height only. The current font, set through the FontSet
 * overloads, is shared by every text and measuring call, so a caller sets the font before
 * measuring or drawing a piece of text. The Measure methods divide by the same factor to give
 * results back in caller units.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace QuabeLor.Core.Impressao.Grafic
{
    public class Drawing
    {
        /// <summary>
        /// Supplied by the caller and never disposed here.
        /// </summary>
        private Graphics g;
        private Font font;
        private Brush brush;
        private Pen pen;
        /// <summary>
        /// Scale from caller units to Graphics units; Measure and GetStringWidth divide by the same
        /// value written as 3.9f, so the two have to change together.
        /// </summary>
        public const double res = 3.9;
        private StringFormat sf;
        private int marginX = 0;
        private int marginY = 0;

        public Drawing(Graphics gr)
        {
            g = gr;
            font = new Font("Arial", 8);
            brush = new SolidBrush(System.Drawing.Color.Black);
            pen = new Pen(brush);
        }

        /// <summary>
        /// Example: x = 10 with marginX = 5 gives (10 + 5) * 3.9 = 58.5.
        /// </summary>
        private float X(int x)
        {
            return (float)((x * res) + (marginX * res));
        }

        private float Y(int y)
        {
            return (float)((y * res) + (marginY * res));
        }

        /// <summary>
        /// Unlike X, no margin is added, because a width or height is measured from the start
        /// point.
        /// </summary>
        private float XX(int x)
        {
            return (float)(x * res);
        }

        private float YY(int y)
        {
            return (float)(y * res);
        }

        /// <summary>
        /// Applies to every point drawn afterwards, not to anything already drawn.
        /// </summary>
        public void SetMarginX(int margem)
        {
            marginX = margem;
        }

        /// <summary>
        /// Builds the new Font from the family and size only, so a bold or other style set earlier
        /// is dropped.
        /// </summary>
        public void FontSet(float size)
        {
            font = new Font(font.FontFamily, size);
        }
        /// <summary>
        /// Keeps the current family and size and changes only the style.
        /// </summary>
        public void FontSet(FontStyle fs)
        {
            font = new Font(font, fs);
        }
        /// <summary>
        /// Code3of9 is loaded from Assets/Fonts under the application directory into a new private
        /// font collection on each call; any other name is created by family name.
        /// </summary>
        public void FontSet(string name, float size)
        {
            if (name == "Code3of9")
            {
                var x = System.IO.Path.Combine(QuabeLor.Core.Utils.IOUtils.GetAppDirectory(), "Assets", "Fonts", "Code3of9.TTF");
                PrivateFontCollection pfc = new PrivateFontCollection();
                pfc.AddFontFile(x);
                font = new Font(pfc.Families[0], size);
            }
            else
            {
                // Size 0 becomes 7 only for named fonts; the Code3of9 branch uses the size as
                // given.
                if (size == 0.0f)
                    size = 7.0f;
                font = new Font(name, size);
            }
        }

        /// <summary>
        /// Name and size first, then style: the reverse order would lose the style, because
        /// FontSet(name, size) makes a plain font.
        /// </summary>
        public void FontSet(string name, int size, FontStyle style)
        {
            FontSet(name, (float)size);
            FontSet(style);
        }

        public void FontSet(float size, FontStyle fs)
        {
            FontSet(size);
            FontSet(fs);
        }

        /// <summary>
        /// Width of the string laid out on one line, converted back to caller units.
        /// </summary>
        public float Measure(string s)
        {
            return g.MeasureString(s, font).Width / 3.9f;
        }

        public float GetStringWidth(string s)
        {
            return g.MeasureString(s, font).Width / 3.9f;
        }

        /// <summary>
        /// Height of the string when wrapped to width caller units; for example width 50 gives a
        /// 195-unit layout width, and a measured height of 39 comes back as 10.
        /// </summary>
        public float Measure(string s, int width)
        {
            try
            {
                int ww = (int)XX(width);
                SizeF sz = g.MeasureString(s, font, ww);
                return (float)(sz.Height / 3.9f);
            }
            catch (Exception)
            {
                // Any measuring failure returns a height of 2 caller units instead of throwing.
                return 2;
            }
        }


        /// <summary>
        /// Each call returns a new StringFormat, centred on both axes.
        /// </summary>
        private StringFormat getCenter()
        {
            StringFormat sff;
            if (sf != null)
                sff = new StringFormat(sf.FormatFlags);
            else
                sff = new StringFormat();

            sff.Alignment = StringAlignment.Center;
            sff.LineAlignment = StringAlignment.Center;
            return sff;
        }

        /// <summary>
        /// Left-aligned and vertically centred; used by TextVC.
        /// </summary>
        private StringFormat getCenterLeft()
        {
            StringFormat sff = new StringFormat();
            sff.Alignment = StringAlignment.Near;
            sff.LineAlignment = StringAlignment.Center;
            if (sf != null)
                sff.FormatFlags = sf.FormatFlags;
            return sff;
        }

        /// <summary>
        /// Right-aligned and vertically centred; used by TextRVC.
        /// </summary>
        private StringFormat getCenterRight()
        {
            StringFormat sff = new StringFormat();
            sff.Alignment = StringAlignment.Far;
            sff.LineAlignment = StringAlignment.Center;
            if (sf != null)
                sff.FormatFlags = sf.FormatFlags;
            return sff;
        }

        public void TextCVC(int x, int y, int xx, int yy, string s)
        {
            TextCVC(x, y, xx, yy, s, true);
        }

        /// <summary>
        /// Draws s centred in the box at (x, y) of size xx by yy; boxes 2 units wide or less are
        /// skipped and null becomes empty.
        /// </summary>
        public void TextCVC(int x, int y, int xx, int yy, string s, bool measure)
        {
            if (xx - 2 <= 0)
                return;
            if (s == null)
                s = "";

            float w = XX(xx);
            // Removes characters from the end until the measured width fits the box width or the
            // string is empty; with measure false the text is drawn untouched and GDI+ clips it to
            // the box.
            if (measure)
                for (; s.Length > 0; s = s.Substring(0, s.Length - 1))
                    if (g.MeasureString(s, font, new SizeF(XX(xx), YY(yy))).Width <= w)
                        break;

            SizeF sf = new SizeF(XX(xx), YY(yy));


            // Coordinates are truncated to whole pixels, so the box can be up to one pixel smaller
            // than the scaled size.
            Rectangle r = new Rectangle((int)X(x), (int)Y(y), (int)XX(xx), (int)YY(yy));
            g.DrawString(s, font, brush, r, getCenter());

        }

        public void TextRVC(int x, int y, int xx, int yy, string s)
        {
            TextRVC(x, y, xx, yy, s, true);
        }

        /// <summary>
        /// Same steps as TextCVC, but the text is right-aligned in the box.
        /// </summary>
        public void TextRVC(int x, int y, int xx, int yy, string s, bool measure)
        {
            if (xx - 2 <= 0)
                return;
            if (s == null)
                s = "";
            float w = XX(xx);
            if (measure)
                for (; s.Length > 0; s = s.Substring(0, s.Length - 1))
                    if (g.MeasureString(s, font, new SizeF(XX(xx), YY(yy))).Width <= w)
                        break;
            Rectangle r = new Rectangle((int)X(x), (int)Y(y), (int)XX(xx), (int)YY(yy));
            g.DrawString(s, font, brush, r, getCenterRight());
        }

        public void TextVC(int x, int y, int xx, int yy, string s)
        {
            TextVC(x, y, xx, yy, s, true);
        }

        /// <summary>
        /// Left-aligned version; unlike the other two, a null string skips the trimming and is
        /// passed to DrawString as it is.
        /// </summary>
        public void TextVC(int x, int y, int xx, int yy, string s, bool measure)
        {
            if (xx - 2 <= 0)
                return;
            float w = XX(xx);
            if (measure)
                if (g != null && s != null)
                    for (; s.Length > 0; s = s.Substring(0, s.Length - 1))
                        if (g.MeasureString(s, font, new SizeF(XX(xx), YY(yy))).Width <= w)
                            break;
            Rectangle r = new Rectangle((int)X(x), (int)Y(y), (int)XX(xx), (int)YY(yy));
            g.DrawString(s, font, brush, r, getCenterLeft());
        }

        /// <summary>
        /// xx and yy are offsets from the start point, not an end point, and both ends get the
        /// margin through X and Y. Example: (10, 20, 50, 0) draws a horizontal line from x 10 to x
        /// 60.
        /// </summary>
        public void Line(int x, int y, int xx, int yy, Pen pen)
        {
            g.DrawLine(pen, X(x), Y(y), X(x + xx), Y(y + yy));
        }

        /// <summary>
        /// Makes a new Pen from the brush on each call.
        /// </summary>
        public void Line(Brush brush, int x, int y, int xx, int yy)
        {
            Pen ppn = new Pen(brush);
            Line(x, y, xx, yy, ppn);
        }

        public void Line(int x, int y, int xx, int yy)
        {
            Line(x, y, xx, yy, pen);
        }

        public void Bitmap(int x, int y, int xx, int yy, Image img)
        {
            Bitmap(x, y, xx, yy, img, Core.Enums.AlignTipos.Center, Core.Enums.AlignTipos.Center);
        }

        /// <summary>
        /// Fits img inside the box keeping its aspect ratio, using the smaller of the width and
        /// height scales. Example: a 100 by 50 box is 390 by 195 here; a 354 by 354 image gives
        /// ratios of about 1.10 and 0.55, so it is drawn 195 by 195 and, centred, shifted 97.5 to
        /// the right.
        /// </summary>
        public void Bitmap(int x, int y, int xx, int yy, Image img, Core.Enums.AlignTipos horizontal, Core.Enums.AlignTipos vertical)
        {
            if (img == null)
                return;

            float xr = X(x);
            float yr = Y(y);
            float wr = XX(xx);
            float ww = wr;
            float hr = YY(yy);
            float hh = hr;

            float ratio, hr_2, wr_2;
            ratio = wr / img.Width;
            hr_2 = hr / img.Height;
            if (ratio > hr_2)
                ratio = hr_2;
            wr = img.Width * ratio;
            hr = img.Height * ratio;

            switch (horizontal)
            {
                case Core.Enums.AlignTipos.Center:
                    xr += (ww - wr) / 2;
                    break;
                case Core.Enums.AlignTipos.Right:
                    xr += ww - wr;
                    break;
                // Left and any other value keep the image at the box's left edge.
                default:
                    break;
            }
            switch (vertical)
            {
                case Core.Enums.AlignTipos.Center:
                    yr += (hh - hr) / 2;
                    break;
                // For the vertical axis Right acts as the bottom: the image moves down by the
                // spare height.
                case Core.Enums.AlignTipos.Right:
                    yr += hh - hr;
                    break;
                default:
                    break;
            }

            // Sets interpolation on the shared Graphics, so later drawing keeps this mode too.
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(img, xr, yr, wr, hr);
        }
    }
}
