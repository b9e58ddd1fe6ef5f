/*
 * A binding converter that shows the Spanish ("es") text of a TText, or an empty string for null.
 * ConvertBack returns null, so edits are not written back.
 */
using System;
using System.Windows.Data;
using CoreLibrary.Controlador.Tipo;

namespace FoodBalanceLibrary.WP7
{
    public class TTextToString : IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return String.Empty;
            else
            {
                TText val = ((TText)value);
                return val["es"];
            }
        }

        object IValueConverter.ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
