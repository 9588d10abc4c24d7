using System.Drawing;
using System.Drawing.Imaging;

namespace CymeZa
{
    /// <summary>
    /// Reads pixels straight from the locked bitmap memory, which is much faster than
    /// Bitmap.GetPixel. The bitmap is locked as 24-bit RGB, 3 bytes a pixel in PixelData order.
    /// </summary>
    public unsafe class UnsafeBitmap
    {
        private Bitmap bitmap;
        private BitmapData bitmapData;

        public UnsafeBitmap(Bitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        public void LockBitmap()
        {
            bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
        }

        /// <summary>
        /// Rows are bitmapData.Stride bytes apart, which may be more than 3 * Width.
        /// </summary>
        public PixelData GetPixel(int x, int y)
        {
            byte* wiersz = (byte*)bitmapData.Scan0 + y * bitmapData.Stride;
            return *(PixelData*)(wiersz + x * sizeof(PixelData));
        }

        public void UnlockBitmap()
        {
            bitmap.UnlockBits(bitmapData);
        }
    }
}
