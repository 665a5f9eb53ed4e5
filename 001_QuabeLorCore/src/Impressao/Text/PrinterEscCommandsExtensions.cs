/*
 * Extension methods that build ESC/POS command strings for receipt printers: ESC is char 27, GS is
 * char 29, and each command letter is followed by its argument bytes as chars. Methods that set a
 * mode put the command before source, while those that end a mode, feed paper or cut append to it.
 * Many take unsetAfter, which when true also appends the command that turns the mode off after
 * source, so the setting covers only that text. Because calls chain, the prefix added by the last
 * call comes first in the output: "A".PSetAlign(a).PInitializePrinter() gives ESC @, then ESC a,
 * then A.
 */
using System;
using System.Drawing;

namespace QuabeLor.Core.Impressao.Text
{
    public static class PrinterEscCommandsExtensions
    {
        /// <summary>
        /// ESC @ resets the printer to its power-on settings, so it has to reach the printer before
        /// any other command of the job, which makes it the last call in a chain.
        /// </summary>
        public static String PInitializePrinter(this String source)
        {
            return (char)27 + "@" + source;
        }

        /// <summary>
        /// Bold uses ESC E and Underline uses ESC -, each with 1 to switch on and 0 to switch off,
        /// and Regular switches both off before source. Italic and Strikeout have no command here
        /// and return source unchanged, as does any combined value such as Bold | Underline,
        /// because the switch matches single values only.
        /// </summary>
        public static String PSetFontStyle(this String source, FontStyle fontStyle, bool unsetAfter = true)
        {
            if (unsetAfter)
            {
                switch (fontStyle)
                {
                    case FontStyle.Bold:
                        return (char)27 + "E" + (char)1 + source + (char)27 + "E" + (char)0;
                    case FontStyle.Italic:
                        return source;
                    case FontStyle.Regular:
                        return (char)27 + "E" + (char)0 + (char)27 + "-" + (char)0 + source;
                    case FontStyle.Strikeout:
                        return source;
                    case FontStyle.Underline:
                        return (char)27 + "-" + (char)1 + source + (char)27 + "-" + (char)0;
                    default:
                        return source;
                }
            }
            else
            {
                // Without unsetAfter the mode stays on for everything after source until something
                // switches it off.
                switch (fontStyle)
                {
                    case FontStyle.Bold:
                        return (char)27 + "E" + (char)1 + source;
                    case FontStyle.Italic:
                        return source;
                    case FontStyle.Regular:
                        return (char)27 + "E" + (char)0 + (char)27 + "-" + (char)0 + source;
                    case FontStyle.Strikeout:
                        return source;
                    case FontStyle.Underline:
                        return (char)27 + "-" + (char)1 + source;
                    default:
                        return source;
                }
            }
        }

        /// <summary>
        /// ESC G 1 and ESC G 0 switch double-strike on and off.
        /// </summary>
        public static String PSetDoubleStrike(this String source, bool unsetAfter = true)
        {
            if (unsetAfter)
                return (char)27 + "G" + (char)1 + source + (char)27 + "G" + (char)0;
            else
                return (char)27 + "G" + (char)1 + source;
        }

        public static String PUnsetDoubleStrike(this String source)
        {
            return source + (char)27 + "G" + (char)0;
        }

        /// <summary>
        /// The UnderlineMode value is sent as the ESC - argument as it stands.
        /// </summary>
        public static String PSetUnderlineMode(this String source, QuabeLor.Core.Enums.UnderlineMode underLineMode, bool unsetAfter = true)
        {
            if (unsetAfter)
                return (char)27 + "-" + (char)underLineMode + source + (char)27 + "-" + (char)0;
            else
                return (char)27 + "-" + (char)underLineMode + source;
        }

        public static String PUnsetUnderlineMode(this String source)
        {
            return source + (char)27 + "-" + (char)0;
        }


        /// <summary>
        /// Maps fontSize onto five bands: up to 6 selects font B through ESC ! 1, and up to 8
        /// resets both ESC ! and GS ! to normal. Above that, GS ! sets the width multiplier in its
        /// upper four bits, 16 for double, 32 for triple and 48 for quadruple width, with height
        /// unchanged. Example: size 14 gives GS ! 32.
        /// </summary>
        public static String PSetFontSize(this String source, int fontSize, bool unsetAfter = true)
        {
            if (unsetAfter)
            {
                // With unsetAfter, the 6-or-less band turns ESC ! back to 0 afterwards, and the
                // 8-or-less band appends nothing because it already sends the defaults.
                if (fontSize <= 6)
                    return (char)27 + "!" + (char)1 + source + (char)27 + "!" + (char)0;
                else if (fontSize <= 8)
                {
                    return (char)27 + "!" + (char)0 +
                           (char)29 + "!" + (char)0 + source;
                }
                else if (fontSize <= 12)
                {
                    return (char)27 + "!" + (char)0 +
                           (char)29 + "!" + (char)16 + source + (char)29 + "!" + (char)0;
                }
                else if (fontSize <= 16)
                {
                    return (char)27 + "!" + (char)0 +
                           (char)29 + "!" + (char)32 + source + (char)29 + "!" + (char)0;
                }
                else
                {
                    return (char)27 + "!" + (char)0 +
                           (char)29 + "!" + (char)48 + source + (char)29 + "!" + (char)0;
                }
            }
            else
            {
                if (fontSize <= 6)
                    return (char)27 + "!" + (char)1 + source;
                else if (fontSize <= 8)
                {
                    return (char)27 + "!" + (char)0 +
                           (char)29 + "!" + (char)0 + source;
                }
                else if (fontSize <= 12)
                {
                    return (char)27 + "!" + (char)0 +
                           (char)29 + "!" + (char)16 + source;
                }
                else if (fontSize <= 16)
                {
                    return (char)27 + "!" + (char)0 +
                           (char)29 + "!" + (char)32 + source;
                }
                else
                {
                    return (char)27 + "!" + (char)0 +
                           (char)29 + "!" + (char)48 + source;
                }
            }
        }


        /// <summary>
        /// GS b turns smoothing on with 1 and off with 0.
        /// </summary>
        public static String PSetSmoothingMode(this String source, bool unsetAfter = true)
        {
            if (unsetAfter)
            {
                return (char)29 + "b" + (char)1 + source +
                        (char)29 + "b" + (char)0;
            }
            else
                return (char)29 + "b" + (char)1 + source;
        }

        public static String PUnsetSmoothingMode(this String source)
        {
            return source + (char)29 + "b" + (char)0;
        }



        /// <summary>
        /// ESC a takes the AlignTipos number as its argument unchanged. PNewLine sends ESC a 0
        /// after each line feed, so an alignment only lasts until the next PNewLine.
        /// </summary>
        public static String PSetAlign(this String source, Core.Enums.AlignTipos AlignTipos)
        {
            return (char)27 + "a" + (char)AlignTipos + source;
        }

        /// <summary>
        /// ESC 2 is appended, so it affects the lines printed after source.
        /// </summary>
        public static String PSetDefaultLineSpacing(this String source)
        {
            return source + (char)27 + "2";
        }

        /// <summary>
        /// ESC 3 n sets line spacing in motion units; n is a single byte, hence the clamp to 0
        /// through 255.
        /// </summary>
        public static String PSetLineSpacing(this String source, int lineSpacing)
        {
            if (lineSpacing > 255)
                lineSpacing = 255;
            else if (lineSpacing < 0)
                lineSpacing = 0;
            return (char)27 + "3" + (char)lineSpacing + source;
        }

        /// <summary>
        /// GS L takes the margin as a low byte then a high byte: 300 becomes 44 and 1.
        /// </summary>
        public static String PSetLeftMargin(this String source, int leftMagin)
        {
            if (leftMagin > 65536)
                leftMagin = 65536;
            else if (leftMagin < 0)
                leftMagin = 0;
            int b1 = leftMagin % 256;
            int b2 = leftMagin / 256;
            return (char)29 + "L" + (char)b1 + (char)b2 + source;
        }

        /// <summary>
        /// ESC SP adds n motion units of space to the right of each character; the same one-byte
        /// clamp applies.
        /// </summary>
        public static String PSetRightSideCharacterSpacing(this String source,
                                            int rightSideCharacterSpacing, bool unsetAfter = true)
        {
            if (rightSideCharacterSpacing > 255)
                rightSideCharacterSpacing = 255;
            else if (rightSideCharacterSpacing < 0)
                rightSideCharacterSpacing = 0;

            if (unsetAfter)
            {
                return (char)27 + " " + (char)rightSideCharacterSpacing + source +
                        (char)27 + " " + (char)0;
            }
            else
                return (char)27 + " " + (char)rightSideCharacterSpacing + source;
        }

        public static String PTabHorizontal(this String source)
        {
            return '\t' + source;
        }

        /// <summary>
        /// The line feed prints the buffered line, and the ESC a 0 after it sets left alignment for
        /// the next line.
        /// </summary>
        public static String PNewLine(this String source)
        {
            return source + (char)10 + (char)27 + "a" + (char)0;
        }

        public static String PCarriageReturn(this String source)
        {
            return source + (char)13;
        }

        /// <summary>
        /// ESC d n prints the buffer and feeds n lines.
        /// </summary>
        public static String PFeedLines(this String source, int linesToFeed)
        {
            if (linesToFeed > 255)
                linesToFeed = 255;
            else if (linesToFeed < 0)
                linesToFeed = 0;

            return source + (char)27 + "d" + (char)linesToFeed;
        }

        /// <summary>
        /// ESC M picks the character font, and unsetAfter goes back to font 0.
        /// </summary>
        public static String PSelectCharacterFont(this String source,
                                    QuabeLor.Core.Enums.CharacterFont characterFont, bool unsetAfter = true)
        {
            if (unsetAfter)
            {
                return (char)27 + "M" + (char)characterFont + source +
                        (char)27 + "M" + (char)0;
            }
            else
                return (char)27 + "M" + (char)characterFont + source;
        }


        /// <summary>
        /// ESC t selects the character code table for the bytes that follow; no reset is added.
        /// </summary>
        public static String PSelectCharacterCode(this String source,
                                    QuabeLor.Core.Enums.CharacterCode characterCode)
        {
            return (char)27 + "t" + (char)characterCode + source;
        }

        /// <summary>
        /// GS V 0 cuts fully and GS V 1 cuts partly; any other CutMode leaves source unchanged.
        /// </summary>
        public static String PSelectCutMode(this String source,
                                  QuabeLor.Core.Enums.CutMode cutMode)
        {
            switch (cutMode)
            {
                case QuabeLor.Core.Enums.CutMode.FULL:
                    return source + (char)29 + "V" + (char)0;
                case QuabeLor.Core.Enums.CutMode.PARTIAL:
                    return source + (char)29 + "V" + (char)1;
                default:
                    break;
            }
            return source;
        }

        /// <summary>
        /// GS V 65 or 66 first feeds paperFeedValue units, then cuts; any other CutMode leaves
        /// source unchanged.
        /// </summary>
        public static String PSelectCutModeWithPaperFeed(this String source,
                                        QuabeLor.Core.Enums.CutMode cutMode, int paperFeedValue)
        {
            if (paperFeedValue > 255)
                paperFeedValue = 255;
            else if (paperFeedValue < 0)
                paperFeedValue = 0;

            switch (cutMode)
            {
                case QuabeLor.Core.Enums.CutMode.FULL:
                    return source + (char)29 + "V" + (char)65 + (char)paperFeedValue;
                case QuabeLor.Core.Enums.CutMode.PARTIAL:
                    return source + (char)29 + "V" + (char)66 + (char)paperFeedValue;
                default:
                    break;
            }
            return source;
        }

        /// <summary>
        /// GS B turns white-on-black printing on with 1 and off with 0.
        /// </summary>
        public static String PSetWhiteBlackReverseMode(this String source, bool unsetAfter = true)
        {
            if (unsetAfter)
            {
                return (char)29 + "B" + (char)1 + source +
                        (char)29 + "B" + (char)0;
            }
            else
                return (char)29 + "B" + (char)1 + source;
        }

        public static String PUnsetWhiteBlackReverseMode(this String source)
        {
            return source + (char)29 + "B" + (char)0;
        }

        /// <summary>
        /// ESC L enters page mode, where text collects on a page that prints on FF or ESC FF; ESC S
        /// below goes back to standard mode.
        /// </summary>
        public static String PSelectPageMode(this String source)
        {
            return (char)27 + "L" + source;
        }

        public static String PSelectStandardMode(this String source)
        {
            return (char)27 + "S" + source;
        }

        /// <summary>
        /// ESC T sets the print direction, which ESC/POS applies in page mode only.
        /// </summary>
        public static String PSelectPrintDirection(this String source, QuabeLor.Core.Enums.PrintDirections printDirection)
        {
            return (char)27 + "T" + (char)printDirection + source;
        }

        /// <summary>
        /// ESC W sets the page-mode print area as four two-byte values, each low byte then high
        /// byte: start x, start y, width and height. Example: dX 512 gives 0 and 2.
        /// </summary>
        public static String PSetPrintAreaPageMode(this String source, int xInit, int yInit, int dX, int dY)
        {
            if (xInit > 65536)
                xInit = 65536;
            else if (xInit < 0)
                xInit = 0;
            int a = xInit % 256;
            int a2 = xInit / 256;

            if (yInit > 65536)
                yInit = 65536;
            else if (yInit < 0)
                yInit = 0;
            int b = yInit % 256;
            int b2 = yInit / 256;

            if (dX > 65536)
                dX = 65536;
            else if (dX < 0)
                dX = 0;
            int c = dX % 256;
            int c2 = dX / 256;

            if (dY > 65536)
                dY = 65536;
            else if (dY < 0)
                dY = 0;
            int d = dY % 256;
            int d2 = dY / 256;

            return (char)27 + "W" + (char)a + (char)a2
                + (char)b + (char)b2 + (char)c + (char)c2 + (char)d
                + (char)d2 + source;
        }

        /// <summary>
        /// GS W sets the printable area width as a low byte then a high byte.
        /// </summary>
        public static String PSetPrintAreaWidth(this String source, int width)
        {
            if (width > 65536)
                width = 65536;
            else if (width < 0)
                width = 0;

            int a = width % 256;
            int b = width / 256;
            return (char)29 + "W" + (char)a + (char)b + source;
        }

        /// <summary>
        /// GS P sets the motion units that spacing, margin and position values are counted in, sent
        /// as one char each for horizontal and vertical.
        /// </summary>
        public static String PSetHorizontalAndVerticalMotionUnits(this String source,
                                                        int xUnit, int yUnit)
        {
            return (char)29 + "P" + (char)xUnit +
                (char)yUnit + source;
        }

        public static String PSetDefaultHorizontalAndVerticalMotionUnits(this String source)
        {
            // y = 0 makes the printer use its default vertical unit, 1/360 inch, which does not
            // fit in one byte.
            return (char)29 + "P" + (char)180 + (char)0 + source;
        }

        /// <summary>
        /// FF (char 12) prints the page-mode data and returns to standard mode.
        /// </summary>
        public static String PPrintAndReturnToStandardMode(this String source)
        {
            return source + (char)12;
        }

        /// <summary>
        /// ESC FF prints the page-mode data and stays in page mode.
        /// </summary>
        public static String PPrintAndContinueInPageMode(this String source)
        {
            return source + (char)27 + (char)12;
        }

        /// <summary>
        /// ESC $ sets where the next character starts, counted from the left edge of the line, as a
        /// low byte then a high byte.
        /// </summary>
        public static String PSetAbsolutePrintPosition(this String source, int absolutePrintPosition)
        {
            if (absolutePrintPosition > 65536)
                absolutePrintPosition = 65536;
            else if (absolutePrintPosition < 0)
                absolutePrintPosition = 0;

            int a = absolutePrintPosition % 256;
            int b = absolutePrintPosition / 256;

            return (char)27 + "$" + (char)a + (char)b + source;
        }

        /// <summary>
        /// ESC V 1 rotates characters 90 degrees clockwise, and ESC V 0 ends the rotation.
        /// </summary>
        public static String PSet90ClockwiseRotationMode(this String source,
                                           bool unsetAfter = true)
        {
            if (unsetAfter)
            {
                return (char)27 + "V" + (char)1 + source +
                        (char)27 + "V" + (char)0;
            }
            else
                return (char)27 + "V" + (char)1 + source;
        }

        public static String PUnset90ClockwiseRotationMode(this String source)
        {
            return source + (char)27 + "V" + (char)0;
        }

        /// <summary>
        /// Turns a spacing value into half as many fed lines plus a newline, and 2 or less adds
        /// nothing. Example: 5 feeds 2 lines through integer division, then sends LF and ESC a 0.
        /// </summary>
        public static string PrintEspacamento(this string source, int espacamento)
        {
            if (espacamento > 2)
                return source.PFeedLines(espacamento / 2).PNewLine();
            else
                return source;
        }

        /// <summary>
        /// Appends a NUL and then a line feed after source.
        /// </summary>
        public static string PrintBarCode(this string source)
        {
            return "" + source + "" + (char)0 + (char)10;
        }

        /// <summary>
        /// Ends a job: a line feed, ESC d 4 to feed four lines, ESC i for a partial cut, then a
        /// final line feed.
        /// </summary>
        public static string PEndPrint(this string source)
        {
            return source + (char)10 + (char)27 + "d" + (char)4 + (char)27 + "i" + (char)10;
        }
    }
}
