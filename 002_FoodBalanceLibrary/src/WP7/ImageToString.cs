/*
 * A one-way binding converter that turns an image string into something an image element can
 * display. A non-empty value that does not start with 'f' is passed through unchanged as a path.
 * Any other value is read from the app's isolated storage and decoded as a JPEG bitmap.
 */
using System;
using System.Windows.Data;
using System.IO.IsolatedStorage;
using System.IO;
using Microsoft.Phone;
using System.Windows.Media.Imaging;

namespace FoodBalanceLibrary.WP7
{
    public class ImageToString: IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string val = (String)value;
            // For example, "Images/mango.jpg" is returned as is. An empty string also goes to
            // cargarImagen.
            if (val.Length > 0 && val[0] != 'f')
                return val;
            else
            {

                return cargarImagen(val);

            }

            
        }

        object IValueConverter.ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        private object cargarImagen(String path)
        {
            using (IsolatedStorageFile fichero = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // A missing file yields null, so no image is shown. The stream is closed after
                // decoding, and the store is disposed by the using block.
                if (!fichero.FileExists(path))
                {
                    return null;
                }

                IsolatedStorageFileStream fs = fichero.OpenFile(path, FileMode.Open,FileAccess.Read);
                WriteableBitmap p = PictureDecoder.DecodeJpeg(fs);
                fs.Close();
                return p;
            }
        }
    }
}
