/*
 * A one-way binding converter that shows an Atributo as its Spanish property label when its flag
 * is true. It shows an empty string when the flag is false or the value is null, so unset
 * attributes display no text.
 */
using System;
using System.Windows.Data;
using FoodBalanceLibrary.Entidades;

namespace FoodBalanceLibrary.WP7
{
    public class PropiedadToString : IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return String.Empty;
            else
            {
                // Any non-null value must be an Atributo; any other type makes the cast throw
                // InvalidCastException.
                Atributo atr = (Atributo)value;
                if (atr.Valor)
                    return atr.devolverTraduccionPropiedad("es");
                else
                    return String.Empty;
            }
        }

        object IValueConverter.ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

    }
}
