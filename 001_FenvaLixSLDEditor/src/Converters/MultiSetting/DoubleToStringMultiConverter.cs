/*
 * Multi-binding converter for a number edited across several items. It shows the shared value as
 * text, or empty text when the values differ, and parses edited text into one double for every
 * item.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace FenvaLix.SLDEditor.Converters.MultiSetting
{
    public class DoubleToStringMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Distinct compares the boxed values by Equals, so two values of 2.0 show "2", while
            // 2.0 and 3.0 show an empty box. Formatting uses the current culture, not the culture
            // argument.
            if (values.Count() == 1)
                return $"{values[0]}";
            else
                return values.Distinct().Count() == 1 ? $"{values[0]}" : string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter gives how many bound items to fill; if it does not parse, an empty
            // array comes back. Parsing also uses the current culture.
            if (!int.TryParse($"{parameter}", out int n))
                return new object[] { };

            var result = new object[n];
            // Text that does not parse (empty, or a number still being typed) leaves every item
            // unchanged.
            var number = double.TryParse($"{value}", out double parsed)
                ? parsed
                : Binding.DoNothing;

            foreach (var i in Enumerable.Range(0, n))
            {
                result[i] = number;
            }

            return result;
        }
    }
}
