using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;
using SkiaSharp;

namespace NsCapComponent.Barcode
{
    public enum BarcodeType { CODE128B }

    /// <summary>Draws a barcode as a picture; the bars come from iTextSharp's Barcode128.</summary>
    public class Barcode
    {
        /// <summary>Writes the encoded text under the bars.</summary>
        public bool IncludeLabel { get; set; }

        /// <summary>The bars of the text (printable ASCII), all in code set B, two pixels a module.</summary>
        public Image Encode(BarcodeType type, string data)
        {
            StringBuilder raw = new StringBuilder().Append(Barcode128.START_B);
            foreach (char c in data)
                raw.Append((char)(c - ' '));
            Barcode128 code = new Barcode128 { CodeType = iTextSharp.text.pdf.Barcode.CODE128_RAW, Code = raw.ToString() };
            using (SKData png = code.CreateDrawingImage(Color.Black, Color.White).Encode(SKEncodedImageFormat.Png, 100))
            using (Bitmap bars = new Bitmap(new MemoryStream(png.ToArray())))
            {
                Bitmap img = new Bitmap(bars.Width * 2, bars.Height * 2 + (IncludeLabel ? 20 : 0));
                using (Graphics g = Graphics.FromImage(img))
                {
                    g.Clear(Color.White);
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    g.PixelOffsetMode = PixelOffsetMode.Half;
                    g.DrawImage(bars, 0, 0, bars.Width * 2, bars.Height * 2);
                    if (IncludeLabel)
                        g.DrawString(data, new Font(FontFamily.GenericMonospace, 10), Brushes.Black, 0, bars.Height * 2 + 2);
                }
                return img;
            }
        }
    }
}
