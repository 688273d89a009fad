/*
 * Shrinks a captured photo to about the screen size and re-encodes it as JPEG bytes.
 */
using System;
using System.IO;
using Android.Graphics;

namespace ObvaRia
{
    public static class BitmapHelpers
    {
        // Lee la foto tomada, la reduce al tamaño de la pantalla y la devuelve como JPEG
        public static byte[] ResizeBitmapInMemory(string path, int width, int height, bool portrait)
        {
            // Bounds-only decode that fills OutWidth and OutHeight without loading pixels.
            BitmapFactory.Options options = new BitmapFactory.Options { InJustDecodeBounds = true };
            BitmapFactory.DecodeFile(path, options);
            int ancho = portrait ? Math.Min(width, height) : Math.Max(width, height);
            int alto = portrait ? Math.Max(width, height) : Math.Min(width, height);
            // Integer ratio of photo to target, at least 1: a 4000x3000 photo for a 1080x1920
            // portrait screen gives max(3, 1) = 3, and a photo smaller than the screen gives 0,
            // which is raised to 1.
            options.InSampleSize = Math.Max(1, Math.Max(options.OutWidth / ancho, options.OutHeight / alto));
            options.InJustDecodeBounds = false;
            using (Bitmap bitmap = BitmapFactory.DecodeFile(path, options))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, 80, stream);
                return stream.ToArray();
            }
        }
    }
}
