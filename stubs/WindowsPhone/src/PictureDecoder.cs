// Stand-in for the Windows Phone SDK (Microsoft.Phone.PictureDecoder): no registry serves it.
// Decoding is a renderer's part: the bitmap keeps the bytes read from the stream.
using System.IO;
using System.Windows.Media.Imaging;

namespace Microsoft.Phone
{
    public static class PictureDecoder
    {
        public static WriteableBitmap DecodeJpeg(Stream source)
        {
            using (var copia = new MemoryStream())
            {
                source.CopyTo(copia);
                return new WriteableBitmap(copia.ToArray());
            }
        }
    }
}
