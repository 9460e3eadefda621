/*
 * Picks a background brush for a binding: a value whose lowercased text is "true" maps to the
 * BrushProduct ImageBrush resource, and anything else maps to BrushProductProhibit.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace TALDETOR.Utils
{
    public class BackgroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Concatenating with "" turns null into an empty string, so null takes the prohibit
            // brush instead of throwing.
            string status = (value + "").ToLower();
            if (status == "true")
                return Application.Current.FindResource("BrushProduct") as ImageBrush;
            else
                return Application.Current.FindResource("BrushProductProhibit") as ImageBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
