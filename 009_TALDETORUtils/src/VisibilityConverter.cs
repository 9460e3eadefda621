/*
 * WPF binding converter that shows an element when the bound value converts to a nonzero integer
 * and hides it otherwise. Hidden keeps the element's layout space, unlike Collapsed. Converting
 * back throws NotSupportedException, so only one-way bindings fit.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace TALDETOR.Utils
{
    public class VisibilityConverter:System.Windows.Data.IValueConverter
    {
	#region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (Converter.ToInt(value, 0) == 0)
                return Visibility.Hidden;
            else
                return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

	#endregion
    }
}
