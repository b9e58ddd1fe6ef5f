// Stand-in for the Windows Phone SDK (System.Windows.Media.Imaging): no registry serves it.
// Nothing is rendered: a bitmap keeps the bytes it was made from.
namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// Picture decoded for the view; here it only keeps the encoded bytes.
    /// </summary>
    public class WriteableBitmap : ImageSource
    {
        public WriteableBitmap(byte[] datos)
        {
            Datos = datos;
        }

        public byte[] Datos { get; private set; }

        public override string ToString()
        {
            return "bitmap (" + Datos.Length + " bytes)";
        }
    }
}

namespace System.Windows.Media
{
    /// <summary>
    /// What an Image shows.
    /// </summary>
    public abstract class ImageSource
    {
    }
}
