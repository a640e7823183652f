using Android.Graphics;

namespace EvtaNix.ShoppingCenter.Droid
{
    public static class DroidUtils
    {
        /// <summary>
        /// Builds a width x height bitmap from 32-bit pixels stored as B, G, R, A bytes.
        /// </summary>
        public static Bitmap GetBitmapFromBytes(byte[] bgra, int width, int height)
        {
            Bitmap bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int p = (y * width + x) * 4;
                    bitmap.SetPixel(x, y, (bgra[p + 3] << 24) | (bgra[p + 2] << 16) | (bgra[p + 1] << 8) | bgra[p]);
                }
            }
            return bitmap;
        }
    }
}
