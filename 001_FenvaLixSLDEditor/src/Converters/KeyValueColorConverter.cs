/*
 * Turns a SolidColorBrush into a name-and-color pair for display, and turns a pair back into a new
 * brush; any other input gives null in both directions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Media;

namespace FenvaLix.SLDEditor.Converters
{
    internal class KeyValueColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is SolidColorBrush brush))
                return null;

            // Scans every static Colors property and keeps the first whose value Color.AreClose
            // judges equal to the brush color. If none matches, the next line falls back to the
            // brush's own string form, such as a hex ARGB value.
            PropertyInfo colorProperty = typeof(Colors).GetProperties().FirstOrDefault(p => Color.AreClose((Color)p.GetValue(null), brush.Color));

            string colorString = colorProperty != null ? colorProperty.Name : brush.ToString();

            return new KeyValuePair<string,Color>(colorString, brush.Color);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is KeyValuePair<string, Color> pair))
                return null;

            return new SolidColorBrush(pair.Value);
        }
    }
}
