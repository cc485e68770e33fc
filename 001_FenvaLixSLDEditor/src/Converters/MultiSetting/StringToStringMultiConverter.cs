/*
 * Text multi-binding converter: it shows the text all the items share, empty text when they
 * differ, and writes the edited text to every item.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace FenvaLix.SLDEditor.Converters.MultiSetting
{
    internal class StringToStringMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Values are compared raw, before formatting, and a single value skips the comparison.
            // So "A","A" shows A, while "A","B" shows nothing.
            if (values.Count() == 1)
                return $"{values[0]}";
            else
                return values.Distinct().Count() == 1 ? $"{values[0]}" : string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!int.TryParse($"{parameter}", out int n))
                return new object[] { };

            var result = new object[n];
            foreach (var number in Enumerable.Range(0, n))
            {
                // A null value becomes empty text through interpolation, so every item gets ""
                // rather than null.
                result[number] = $"{value}";
            }

            return result;
        }
    }
}
