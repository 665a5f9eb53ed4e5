namespace QuabeLor.Core.Impressao
{
    #region Includes

    using System.Drawing;

    #endregion

    /// <summary>
    /// Extension methods that wrap text in ESC/POS printer commands.
    /// </summary>
    public static class PrinterEscCommandsExtensions
    {
        /// <summary>
        /// The p initialize printer.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PInitializePrinter(this string source)
        {
            // Prefixes rather than appends, so the reset reaches the printer before any of the
            // text and clears styles left over from earlier output.
            return Command.Esc_Scape + Command.Esc_At + source; // Clean the buffer and inicialize the printer
        }

        /// <summary>
        /// The p set font style.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="fontStyle">
        /// The font style.
        /// </param>
        /// <param name="unsetAfter">
        /// The unset after.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetFontStyle(this string source, FontStyle fontStyle, bool unsetAfter = true)
        {
            // With unsetAfter the style is switched on before the text and off after it, so it
            // does not leak into whatever is concatenated next; without it the caller must reset
            // the style later.
            if (unsetAfter)
            {
                switch (fontStyle)
                {
                    case FontStyle.Bold:
                        return Command.Esc_Scape + Command.Esc_E + Command.NumOne + source + Command.Esc_Scape
                               + Command.Esc_E + Command.NumZero;
                    // Italic and Strikeout emit no command here and return the text unchanged.
                    case FontStyle.Italic:
                        return source;
                    // Regular switches off both the Esc_E style and the Esc_Sign style before the
                    // text and emits nothing after it, in either branch.
                    case FontStyle.Regular:
                        return Command.Esc_Scape + Command.Esc_E + Command.NumZero + Command.Esc_Scape + Command.Esc_Sign
                               + Command.NumZero + source;
                    case FontStyle.Strikeout:
                        return source;
                    case FontStyle.Underline:
                        return Command.Esc_Scape + Command.Esc_Sign + Command.NumOne + source + Command.Esc_Scape
                               + Command.Esc_Sign + Command.NumZero;
                    default:
                        return source;
                }
            }

            // Same mapping as above, but nothing is appended after the text, so the style stays on
            // for all following output.
            switch (fontStyle)
            {
                case FontStyle.Bold:
                    return Command.Esc_Scape + Command.Esc_E + Command.NumOne + source;
                case FontStyle.Italic:
                    return source;
                case FontStyle.Regular:
                    return Command.Esc_Scape + Command.Esc_E + Command.NumZero + Command.Esc_Scape + Command.Esc_Sign
                           + Command.NumZero + source;
                case FontStyle.Strikeout:
                    return source;
                case FontStyle.Underline:
                    return Command.Esc_Scape + Command.Esc_Sign + Command.NumOne + source;
                default:
                    return source;
            }
        }

        /// <summary>
        /// The p set double strike.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="unsetAfter">
        /// The unset after.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetDoubleStrike(this string source, bool unsetAfter = true)
        {
            // The "off" form appends the same command with NumZero; PUnsetDoubleStrike emits that
            // same trailing sequence for text built with unsetAfter false.
            return unsetAfter
                       ? Command.Esc_Scape + Command.Esc_G + Command.NumOne + source + Command.Esc_Scape + Command.Esc_G
                         + Command.NumZero
                       : Command.Esc_Scape + Command.Esc_G + Command.NumOne + source;
        }

        /// <summary>
        /// The p unset double strike.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PUnsetDoubleStrike(this string source)
        {
            return source + Command.Esc_Scape + Command.Esc_G + Command.NumZero;
        }

        /// <summary>
        /// The p set underline mode.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="underLineMode">
        /// The under line mode.
        /// </param>
        /// <param name="unsetAfter">
        /// The unset after.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetUnderlineMode(
            this string source, Enums.UnderlineMode underLineMode, bool unsetAfter = true)
        {
            // The enum value is cast straight to a char and sent as the parameter byte, so the
            // enum's numeric values must be the ones the printer expects.
            return unsetAfter
                       ? Command.Esc_Scape + Command.Esc_Sign + (char)underLineMode + source + Command.Esc_Scape
                         + Command.Esc_Sign + Command.NumZero
                       : Command.Esc_Scape + Command.Esc_Sign + (char)underLineMode + source;
        }

        /// <summary>
        /// The p unset underline mode.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PUnsetUnderlineMode(this string source)
        {
            return source + Command.Esc_Scape + Command.Esc_Sign + Command.NumZero;
        }

        /// <summary>
        /// The p set font size.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="fontSize">
        /// The font size.
        /// </param>
        /// <param name="unsetAfter">
        /// The unset after.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetFontSize(this string source, int fontSize, bool unsetAfter = true)
        {
            // Size is chosen by bands on the requested point size: up to 6, up to 8, up to 12, up
            // to 16, then larger; negative and zero fall into the first band.
            if (unsetAfter)
            {
                if (fontSize <= 6)
                {
                    // The smallest band uses the Esc_Ex command with NumOne and turns it back off
                    // with NumZero, instead of the GS size command used by the larger bands.
                    return Command.Esc_Scape + Command.Esc_Ex + Command.NumOne + source + Command.Esc_Scape
                           + Command.Esc_Ex + Command.NumZero;
                }

                if (fontSize <= 8)
                {
                    // The 7 to 8 band only resets both size commands to zero before the text; even
                    // with unsetAfter it appends nothing, because that is already the default
                    // size.
                    return Command.Esc_Scape + Command.Esc_Ex + Command.NumZero + Command.GS + Command.Esc_Ex
                           + Command.NumZero + source;
                }

                if (fontSize <= 12)
                {
                    // Larger bands clear the Esc_Ex setting first so only the GS size value
                    // applies, then restore GS size zero after the text when unsetAfter is set.
                    return Command.Esc_Scape + Command.Esc_Ex + Command.NumZero + Command.GS + Command.Esc_Ex
                           + Command.NumSeisDec + source + Command.GS + Command.Esc_Ex + Command.NumZero;
                }

                return fontSize <= 16
                           ? Command.Esc_Scape + Command.Esc_Ex + Command.NumZero + Command.GS + Command.Esc_Ex
                             + Command.Dec32 + source + Command.GS + Command.Esc_Ex + Command.NumZero
                           : Command.Esc_Scape + Command.Esc_Ex + Command.NumZero + Command.GS + Command.Esc_Ex
                             + Command.NumQuatroOito + source + Command.GS + Command.Esc_Ex + Command.NumZero;
            }

            // Same bands without the trailing reset; the chosen size stays active after this text.
            if (fontSize <= 6)
            {
                return Command.Esc_Scape + Command.Esc_Ex + Command.NumOne + source;
            }

            if (fontSize <= 8)
            {
                return Command.Esc_Scape + Command.Esc_Ex + Command.NumZero + Command.GS + Command.Esc_Ex
                       + Command.NumZero + source;
            }

            if (fontSize <= 12)
            {
                return Command.Esc_Scape + Command.Esc_Ex + Command.NumZero + Command.GS + Command.Esc_Ex
                       + Command.NumSeisDec + source;
            }

            return fontSize <= 16
                       ? Command.Esc_Scape + Command.Esc_Ex + Command.NumZero + Command.GS + Command.Esc_Ex
                         + Command.Dec32 + source
                       : Command.Esc_Scape + Command.Esc_Ex + Command.NumZero + Command.GS + Command.Esc_Ex
                         + Command.NumQuatroOito + source;
        }

        /// <summary>
        /// The p set smoothing mode.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="unsetAfter">
        /// The unset after.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetSmoothingMode(this string source, bool unsetAfter = true)
        {
            // Uses a literal "b" after GS instead of a Command constant; the on and off forms
            // differ only in the NumOne or NumZero byte.
            return unsetAfter
                       ? Command.GS + "b" + Command.NumOne + source + Command.GS + "b"
                         + Command.NumZero
                       : Command.GS + "b" + Command.NumOne + source;
        }

        /// <summary>
        /// The p unset smoothing mode.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PUnsetSmoothingMode(this string source)
        {
            return source + Command.GS + "b" + Command.NumZero;
        }

        /// <summary>
        /// The p set align.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="AlignTipos">
        /// The Align Tipos.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetAlign(this string source, Enums.AlignTipos AlignTipos)
        {
            // Alignment is prefixed and never reset here; PNewLine writes Esc_a with NumZero after
            // each line.
            return Command.Esc_Scape + Command.Esc_a + (char)AlignTipos + source;
        }

        /// <summary>
        /// The p set default line spacing.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetDefaultLineSpacing(this string source)
        {
            // Unlike most setters, this one appends the command after the text, so it only affects
            // lines printed after this string.
            return source + Command.Esc_Scape + Command.Esc_2;
        }

        /// <summary>
        /// The p set line spacing.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="lineSpacing">
        /// The line spacing.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetLineSpacing(this string source, int lineSpacing)
        {
            // Clamped to 0..255 because the value is sent as a single byte after the (char) cast.
            if (lineSpacing > 255)
            {
                lineSpacing = 255;
            }
            else if (lineSpacing < 0)
            {
                lineSpacing = 0;
            }

            return Command.Esc_Scape + Command.Esc_3 + (char)lineSpacing + source;
        }

        /// <summary>
        /// The p set left margin.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="leftMagin">
        /// The left magin.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetLeftMargin(this string source, int leftMagin)
        {
            // Clamped to 0..65536 and then split into a low byte and a high byte; for example 300
            // gives 300 % 256 = 44 and 300 / 256 = 1.
            if (leftMagin > 65536)
            {
                leftMagin = 65536;
            }
            else if (leftMagin < 0)
            {
                leftMagin = 0;
            }

            // The upper clamp of 65536 gives 0 and 256 here, so the high byte exceeds 255; only
            // values up to 65535 fit in two bytes.
            var parte1 = leftMagin % 256;
            var parte2 = leftMagin / 256;

            // The low byte is sent before the high byte.
            return Command.GS + Command.Esc_L + (char)parte1 + (char)parte2 + source;
        }

        /// <summary>
        /// The p set right side character spacing.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="rightSideCharacterSpacing">
        /// The right side character spacing.
        /// </param>
        /// <param name="unsetAfter">
        /// The unset after.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetRightSideCharacterSpacing(
            this string source, int rightSideCharacterSpacing, bool unsetAfter = true)
        {
            if (rightSideCharacterSpacing > 255)
            {
                rightSideCharacterSpacing = 255;
            }
            else if (rightSideCharacterSpacing < 0)
            {
                rightSideCharacterSpacing = 0;
            }

            // Esc_Space is converted with ToString; a char added to a char is summed as a number,
            // so at least one string operand has to start the concatenation.
            return unsetAfter
                       ? Command.Esc_Scape + Command.Esc_Space.ToString() + (char)rightSideCharacterSpacing + source
                         + Command.Esc_Scape + Command.Esc_Space.ToString() + Command.NumZero
                       : Command.Esc_Scape + Command.Esc_Space.ToString() + (char)rightSideCharacterSpacing + source;
        }

        /// <summary>
        /// The p tab horizontal.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PTabHorizontal(this string source)
        {
            // The tab is placed before the text, so the text starts at the next tab position.
            return Command.Esc_Tab.ToString() + source;
        }

        /// <summary>
        /// The p new line.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PNewLine(this string source)
        {
            // Each new line also resets alignment to the NumZero value, so an alignment set with
            // PSetAlign lasts only until the next PNewLine.
            return source + Command.New_Line + Command.Esc_Scape + Command.Esc_a + Command.NumZero;
        }

        /// <summary>
        /// The p carriage return.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PCarriageReturn(this string source)
        {
            return source + Command.Carriage_Rtn.ToString();
        }

        /// <summary>
        /// The p feed lines.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="linesToFeed">
        /// The lines to feed.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PFeedLines(this string source, int linesToFeed)
        {
            if (linesToFeed > 255)
            {
                linesToFeed = 255;
            }
            else if (linesToFeed < 0)
            {
                linesToFeed = 0;
            }

            // Appended after the text, so the feed happens once the text has been sent; the count
            // is clamped to a single byte, 0..255.
            return source + Command.Esc_Scape + Command.Esc_d + (char)linesToFeed;
        }

        /// <summary>
        /// The p select character font.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="characterFont">
        /// The character font.
        /// </param>
        /// <param name="unsetAfter">
        /// The unset after.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSelectCharacterFont(
            this string source, Enums.CharacterFont characterFont, bool unsetAfter = true)
        {
            return unsetAfter
                       ? Command.Esc_Scape + Command.Esc_M + (char)characterFont + source + Command.Esc_Scape
                         + Command.Esc_M + Command.NumZero
                       : Command.Esc_Scape + Command.Esc_M + (char)characterFont + source;
        }

        /// <summary>
        /// The p select character code.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="characterCode">
        /// The character code.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSelectCharacterCode(this string source, Enums.CharacterCode characterCode)
        {
            return Command.Esc_Scape + Command.Esc_t + (char)characterCode + source;
        }

        /// <summary>
        /// The p select cut mode.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="cutMode">
        /// The cut mode.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSelectCutMode(this string source, Enums.CutMode cutMode)
        {
            // Cut commands are appended, so the cut comes after the text; a cut mode other than
            // FULL or PARTIAL leaves the text without a cut.
            switch (cutMode)
            {
                case Enums.CutMode.FULL:
                    return source + Command.GS + Command.Esc_V + Command.NumZero;
                case Enums.CutMode.PARTIAL:
                    return source + Command.GS + Command.Esc_V + Command.NumOne;
                default:
                    return source;
            }
        }

        /// <summary>
        /// The p select cut mode with paper feed.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="cutMode">
        /// The cut mode.
        /// </param>
        /// <param name="paperFeedValue">
        /// The paper feed value.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSelectCutModeWithPaperFeed(
            this string source, Enums.CutMode cutMode, int paperFeedValue)
        {
            // Clamped to one byte because the feed amount follows the cut command as a single
            // char.
            if (paperFeedValue > 255)
            {
                paperFeedValue = 255;
            }
            else if (paperFeedValue < 0)
            {
                paperFeedValue = 0;
            }

            switch (cutMode)
            {
                case Enums.CutMode.FULL:
                    // The Esc_A and Esc_B selectors pick the form of the cut command that takes
                    // the feed byte, instead of the NumZero and NumOne forms used in
                    // PSelectCutMode.
                    return source + Command.GS + Command.Esc_V + Command.Esc_A + (char)paperFeedValue;
                case Enums.CutMode.PARTIAL:
                    return source + Command.GS + Command.Esc_V + Command.Esc_B + (char)paperFeedValue;
                default:
                    return source;
            }
        }

        /// <summary>
        /// The p set white black reverse mode.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="unsetAfter">
        /// The unset after.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetWhiteBlackReverseMode(this string source, bool unsetAfter = true)
        {
            return unsetAfter
                       ? Command.GS + Command.Esc_B + Command.NumOne + source + Command.GS + Command.Esc_B
                         + Command.NumZero
                       : Command.GS + Command.Esc_B + Command.NumOne + source;
        }

        /// <summary>
        /// The p unset white black reverse mode.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PUnsetWhiteBlackReverseMode(this string source)
        {
            return source + Command.GS + Command.Esc_B + Command.NumZero;
        }

        /// <summary>
        /// The p select page mode.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSelectPageMode(this string source)
        {
            // Switches to page mode before the text; PSelectStandardMode and the form-feed methods
            // switch back.
            return Command.Esc_Scape + Command.Esc_L + source;
        }

        /// <summary>
        /// The p select standard mode.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSelectStandardMode(this string source)
        {
            return Command.Esc_Scape + Command.Esc_S + source;
        }

        /// <summary>
        /// The p select print direction.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="printDirection">
        /// The print direction.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSelectPrintDirection(this string source, Enums.PrintDirections printDirection)
        {
            return Command.Esc_Scape + Command.Esc_T + (char)printDirection + source;
        }

        /// <summary>
        /// The p set print area page mode.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="xInit">
        /// The x init.
        /// </param>
        /// <param name="yInit">
        /// The y init.
        /// </param>
        /// <param name="dX">
        /// The d x.
        /// </param>
        /// <param name="dY">
        /// The d y.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetPrintAreaPageMode(this string source, int xInit, int yInit, int dX, int dY)
        {
            // Each of the four values is clamped to 0..65536 and split into low and high bytes,
            // for example 512 gives 0 and 2.
            if (xInit > 65536)
            {
                xInit = 65536;
            }
            else if (xInit < 0)
            {
                xInit = 0;
            }

            var xInit1 = xInit % 256;
            var xInit2 = xInit / 256;

            if (yInit > 65536)
            {
                yInit = 65536;
            }
            else if (yInit < 0)
            {
                yInit = 0;
            }

            var yInit1 = yInit % 256;
            var yInit2 = yInit / 256;

            if (dX > 65536)
            {
                dX = 65536;
            }
            else if (dX < 0)
            {
                dX = 0;
            }

            var dX1 = dX % 256;
            var dX2 = dX / 256;

            if (dY > 65536)
            {
                dY = 65536;
            }
            else if (dY < 0)
            {
                dY = 0;
            }

            var dY1 = dY % 256;
            var dY2 = dY / 256;

            // Bytes go out as x, y, width, height, each low byte first; the order must match these
            // pairs.
            return Command.Esc_Scape + Command.Esc_W + (char)xInit1 + (char)xInit2 + (char)yInit1 + (char)yInit2
                   + (char)dX1 + (char)dX2 + (char)dY1 + (char)dY2 + source;
        }

        /// <summary>
        /// The p set print area width.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="width">
        /// The width.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetPrintAreaWidth(this string source, int width)
        {
            // Same two-byte split as the margin, low byte first, for example 576 gives 64 and 2.
            if (width > 65536)
            {
                width = 65536;
            }
            else if (width < 0)
            {
                width = 0;
            }

            var width1 = width % 256;
            var width2 = width / 256;

            return Command.GS + Command.Esc_W + (char)width1 + (char)width2 + source;
        }

        /// <summary>
        /// The p set horizontal and vertical motion units.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="xUnit">
        /// The x unit.
        /// </param>
        /// <param name="yUnit">
        /// The y unit.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetHorizontalAndVerticalMotionUnits(this string source, int xUnit, int yUnit)
        {
            // Neither unit is clamped; each is cast to one char, so values above 255 do not fit in
            // a single byte.
            return Command.GS + Command.Esc_P + (char)xUnit + (char)yUnit + source;
        }

        /// <summary>
        /// The p set default horizontal and vertical motion units.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetDefaultHorizontalAndVerticalMotionUnits(this string source)
        {
            // The default vertical unit, 1/360 inch, does not fit in one byte, so y is sent as 0,
            // which makes the printer use its default.
            return Command.GS + Command.Esc_P + (char)180 + (char)0 + source;
        }

        /// <summary>
        /// The p print and return to standard mode.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PPrintAndReturnToStandardMode(this string source)
        {
            // A bare form feed follows the text, while the next method puts Esc_Scape before it;
            // the two differ only in that prefix.
            return source + Command.Formfeed;
        }

        /// <summary>
        /// The p print and continue in page mode.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PPrintAndContinueInPageMode(this string source)
        {
            // Formfeed is converted with ToString so the char is appended as text and not added as
            // a number.
            return source + Command.Esc_Scape + Command.Formfeed.ToString();
        }

        /// <summary>
        /// The p set absolute print position.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="absolutePrintPosition">
        /// The absolute print position.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSetAbsolutePrintPosition(this string source, int absolutePrintPosition)
        {
            // Clamped and split into low and high bytes like the margin; for example 100 gives 100
            // and 0.
            if (absolutePrintPosition > 65536)
            {
                absolutePrintPosition = 65536;
            }
            else if (absolutePrintPosition < 0)
            {
                absolutePrintPosition = 0;
            }

            var parte1 = absolutePrintPosition % 256;
            var parte2 = absolutePrintPosition / 256;

            // Uses a literal "$" after Esc_Scape instead of a Command constant.
            return Command.Esc_Scape + "$" + (char)parte1 + (char)parte2 + source;
        }

        /// <summary>
        /// The p set 90 clockwise rotation mode.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="unsetAfter">
        /// The unset after.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PSet90ClockwiseRotationMode(this string source, bool unsetAfter = true)
        {
            // The same Esc_V constant is used with GS for cutting; here it follows Esc_Scape,
            // which makes it a different command.
            return unsetAfter
                       ? Command.Esc_Scape + Command.Esc_V + Command.NumOne + source + Command.Esc_Scape
                         + Command.Esc_V + Command.NumZero
                       : Command.Esc_Scape + Command.Esc_V + Command.NumOne + source;
        }

        /// <summary>
        /// The p unset 90 clockwise rotation mode.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PUnset90ClockwiseRotationMode(this string source)
        {
            return source + Command.Esc_Scape + Command.Esc_V + Command.NumZero;
        }

        /// <summary>
        /// The print espacamento.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="espacamento">
        /// The espacamento.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PrintEspacamento(this string source, int espacamento)
        {
            // Spacing up to 2 adds nothing; above that, half the value (integer division) becomes
            // the feed count, for example 5 feeds 2 lines, and a new line follows.
            if(espacamento > 2)
            {
                return source.PFeedLines(espacamento / 2).PNewLine();
            }

            return source;
        }

        /// <summary>
        /// The print bar code.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PrintBarCode(this string source)
        {
            // Overwrites any earlier alignment with value 1 and sets the barcode parameters (Esc_H
            // 2, Esc_h 60, Esc_w 2) before Esc_k 4, so every barcode uses the same fixed layout.
            return Command.Esc_Scape + Command.Esc_a + (char)1 + Command.GS + Command.Esc_H + (char)2
                   + Command.GS + Command.Esc_h + (char)60 + Command.GS + Command.Esc_w + (char)2 + Command.GS
                   + Command.Esc_k + (char)4 + source + Command.NumZero + '\n';
        }

        /// <summary>
        /// The p end print.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string PEndPrint(this string source)
        {
            // Adds a newline so the last line is flushed, feeds NumQuatro lines, then sends the
            // Esc_i command; call it last on the whole job.
            return source + "\n" + Command.Esc_Scape + Command.Esc_d + Command.NumQuatro + Command.Esc_Scape
                   + Command.Esc_i + Command.NumLn10;
        }
    }
}
