/*
 * Holds one pixel's colour as three bytes, ordered blue, green, red.
 */
namespace CymeZa
{
    public struct PixelData
    {
        public byte blue;
        public byte green;
        public byte red;
    }
}
