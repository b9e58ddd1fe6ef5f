// Stand-in for the Windows Phone SDK (System.Windows.Media): no registry serves it.
// Nothing is rendered: a picture keeps where it comes from, a bitmap the bytes it was made from.
namespace System.Windows.Media
{
    /// <summary>
    /// Pincel de un control; el sustituto no pinta, solo lo guarda.
    /// </summary>
    public abstract class Brush
    {
    }

    /// <summary>
    /// Lo que muestra una Image.
    /// </summary>
    public abstract class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// Imagen tomada de una ruta, como la que un enlace da a Image.Source desde un texto.
    /// </summary>
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; private set; }

        public override string ToString()
        {
            return UriSource.OriginalString;
        }
    }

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
