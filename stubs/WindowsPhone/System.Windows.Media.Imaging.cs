// Stands in for the Windows Phone framework (Silverlight for Windows Phone): bitmaps. The phone
// decodes an image; this stand-in reads only a PNG's size from its header.
using System.IO;

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : DependencyObject
    {
        public int PixelWidth { get; protected set; }
        public int PixelHeight { get; protected set; }
    }

    public sealed class BitmapImage : BitmapSource
    {
        private static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        /// <summary>
        /// Reads the stream to its end and leaves it open for its caller to close; the size comes
        /// from a PNG's header, and is 0 for other data.
        /// </summary>
        public void SetSource(Stream streamSource)
        {
            byte[] data;
            using (MemoryStream buffer = new MemoryStream())
            {
                streamSource.CopyTo(buffer);
                data = buffer.ToArray();
            }

            // The IHDR chunk follows the signature: width and height are big-endian at 16 and 20.
            bool isPng = data.Length >= 24 && data.AsSpan(0, 8).SequenceEqual(PngSignature);
            PixelWidth = isPng ? ReadBigEndian(data, 16) : 0;
            PixelHeight = isPng ? ReadBigEndian(data, 20) : 0;
        }

        private static int ReadBigEndian(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }
    }

    public sealed class WriteableBitmap : BitmapSource
    {
        public WriteableBitmap(int pixelWidth, int pixelHeight)
        {
            PixelWidth = pixelWidth;
            PixelHeight = pixelHeight;
            Pixels = new int[pixelWidth * pixelHeight];
        }

        /// <summary>
        /// The pixels, row by row, each an ARGB int.
        /// </summary>
        public int[] Pixels { get; private set; }
    }
}
