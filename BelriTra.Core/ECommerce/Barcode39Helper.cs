/*
 * Turns BarCodeText into a Code 39 barcode and returns it as JPEG bytes. The caller sets the
 * properties and then calls Generate. Generate first measures the width over the text wrapped in
 * start and stop asterisks, then draws the bars over that same text. Both passes skip characters
 * that have no pattern, so the bitmap width always matches what is drawn.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace BelriTra.Core.ECommerce
{
    /// <summary>
    /// Draws a Code 39 barcode: every character is five bars and four spaces, three of them wide,
    /// between start and stop characters (*)
    /// </summary>
    public class Barcode39Helper
    {
        /// <summary>
        /// The position of a character here selects its row in Patterns, so both must keep the same
        /// order and length (44 entries each).
        /// </summary>
        private const string Characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%*";

        // wide (1) and narrow (0) elements of each character, bar first, in the order of Characters
        private static readonly string[] Patterns =
        {
            "000110100", "100100001", "001100001", "101100000", "000110001", "100110000", "001110000", "000100101",
            "100100100", "001100100", "100001001", "001001001", "101001000", "000011001", "100011000", "001011000",
            "000001101", "100001100", "001001100", "000011100", "100000011", "001000011", "101000010", "000010011",
            "100010010", "001010010", "000000111", "100000110", "001000110", "000010110", "110000001", "011000001",
            "111000000", "010010001", "110010000", "011010000", "010000101", "110000100", "011000100", "010101000",
            "010100010", "010001010", "000101010", "010010100"
        };

        public Barcode39Helper()
        {
            // Defaults for a new helper; the text caption stays off until ShowBarCodeText is set.
            Height = 75;
            BarCodeWeight = BarCodeWeight.Small;
        }

        public string BarCodeText { get; set; }

        public int Height { get; set; }

        public bool ShowBarCodeText { get; set; }

        public BarCodeWeight BarCodeWeight { get; set; }

        /// <summary>
        /// The barcode as a JPEG image; the narrow bar is as many pixels as the weight, a wide one three times that
        /// </summary>
        public byte[] Generate()
        {
            // ToUpper lets lower-case letters use the upper-case patterns. A null text becomes
            // empty, so only the start and stop characters are drawn.
            string text = "*" + (BarCodeText ?? string.Empty).ToUpper() + "*";
            int narrow = (int)BarCodeWeight;
            // The quiet zone is ten narrow widths on each side.
            int quiet = 10 * narrow;
            int width = 2 * quiet;
            // Each character is 6 narrow and 3 wide elements (6 + 9 = 15 narrow units) plus a
            // one-unit gap, so 16. With narrow 1, "A" becomes "*A*" and is 20 + 3 × 16 = 68 pixels
            // wide.
            foreach (char c in text)
            {
                if (Characters.IndexOf(c) >= 0)
                    width += 16 * narrow;
            }

            // The bitmap grows by one font line only when the caption is shown.
            using (var font = new Font(FontFamily.GenericMonospace, 10))
            using (var bitmap = new Bitmap(width, Height + (ShowBarCodeText ? font.Height : 0)))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                int x = quiet;
                foreach (char c in text)
                {
                    int index = Characters.IndexOf(c);
                    if (index < 0)
                        continue;
                    string pattern = Patterns[index];
                    for (int i = 0; i < pattern.Length; i++)
                    {
                        int barWidth = pattern[i] == '1' ? 3 * narrow : narrow;
                        // Even positions are bars and are filled. Odd positions are spaces, which
                        // are only skipped over and stay white from the Clear call.
                        if (i % 2 == 0)
                            graphics.FillRectangle(Brushes.Black, x, 0, barWidth, Height);
                        x += barWidth;
                    }
                    // The narrow gap between characters, counted as the sixteenth unit in the
                    // width pass.
                    x += narrow;
                }
                if (ShowBarCodeText)
                {
                    var format = new StringFormat { Alignment = StringAlignment.Center };
                    // The caption is BarCodeText as given, without upper-casing or asterisks,
                    // centred under the bars.
                    graphics.DrawString(BarCodeText, font, Brushes.Black, new RectangleF(0, Height, width, font.Height), format);
                }
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }
    }
}
