using System.Windows.Media.Imaging;
// ReSharper disable CheckNamespace
namespace System.Windows.Media.Imaging
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// A set of extension methods for the WriteableBitmap class.
    /// </summary>
    public static class WritableBitmapEx
    {
        /// <summary>
        /// Converts the bitmap to grayscale.
        /// </summary>
        /// <param name="wbmp">Writeable bitmap.</param>
        public static void Grayscale(this WriteableBitmap wbmp)
        {
            // Edits Pixels in place; the caller must Invalidate the bitmap for the change to show.
            for (int i = 0; i < wbmp.Pixels.Length; i++)
            {
                wbmp.Pixels[i] = ColorToGray(wbmp.Pixels[i]);
            }
        }

        internal static int ColorToGray(int color)
        {
            int result = 0;

            // Shifting the signed pixel right copies the sign bit, so A can be negative; it is
            // masked with 0xff when the pixel is rebuilt.
            int A = (color >> 24);
            int R = (color & 0x00ff0000) >> 16;
            int G = (color & 0x0000ff00) >> 8;
            int B = (color & 0x000000ff);

            // Pixels already gray keep their exact value, including alpha.
            if (R == G && G == B)
            {
                result = color;
            }
            else
            {
                // Weights 19, 38 and 7 sum to 64, so the >> 6 divides by 64 and the +32 rounds.
                // For example R=255, G=0, B=0 gives (4845+32)>>6 = 76.
                int gray = (19 * R + 38 * G + 7 * B + 32) >> 6;
                result = ((A & 0xff) << 24) | ((gray & 0xff) << 16) | ((gray & 0xff) << 8) | (gray & 0xff);
            }

            return result;
        }
    }
}
