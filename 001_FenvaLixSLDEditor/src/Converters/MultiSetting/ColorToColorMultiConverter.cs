/*
 * Multi-binding converter that shows one shared brush colour for several items and writes a picked
 * colour back to all of them. Convert gives a name-and-colour pair only when every bound value is
 * a SolidColorBrush of the same colour. ConvertBack makes a new brush for each item, as many as
 * the converter parameter says.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Media;

namespace FenvaLix.SLDEditor.Converters.MultiSetting
{
    internal class ColorToColorMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Values that are not SolidColorBrush count as a null colour, so mixed colours, or
            // brushes mixed with other values, give null.
            if (values.Count() == 1)
                return GetColorKeyValuePair(values[0]);
            else
                return values.Select(v => (v as SolidColorBrush)?.Color).Distinct().Count() == 1 ? GetColorKeyValuePair(values[0]) : null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter is the number of bound items. If it fails to parse, or value is not a
            // name-and-colour pair, an empty array is returned.
            if (!int.TryParse($"{parameter}", out int n))
                return new object[] { };

            if (!(value is KeyValuePair<string, Color>))
                return new object[] { };

            var pair = (KeyValuePair<string, Color>)value;
            var result = new object[n];
            foreach (var number in Enumerable.Range(0, n))
            {
                result[number] = new SolidColorBrush(pair.Value);
            }

            return result;
        }

        private KeyValuePair<string, Color>? GetColorKeyValuePair(object value)
        {
            if (!(value is SolidColorBrush br))
                return null;

            // The key is the first named colour in Colors that Color.AreClose matches; failing
            // that, it is the brush's own string form.
            PropertyInfo pi = typeof(Colors)
                .GetProperties()
                .FirstOrDefault(p => Color.AreClose((Color)p.GetValue(null), br.Color));

            string key = pi != null
                ? pi.Name
                : br.ToString();

            return new KeyValuePair<string, Color>(key, br.Color);
        }
    }
}
