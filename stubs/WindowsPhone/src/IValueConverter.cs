// Stand-in for the Windows Phone SDK (System.Windows.Data.IValueConverter): no registry serves it.
using System;
using System.Globalization;

namespace System.Windows.Data
{
    /// <summary>
    /// Converts a bound value on its way to the view and back.
    /// </summary>
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
