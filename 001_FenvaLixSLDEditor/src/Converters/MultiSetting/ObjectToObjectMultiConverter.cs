/*
 * Pass-through multi-binding converter: it shows a value shared by every bound item and copies an
 * edited value unchanged to each of them.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace FenvaLix.SLDEditor.Converters.MultiSetting
{
    internal class ObjectToObjectMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Distinct uses each value's Equals, so reference types without value equality match
            // only when they are the same instance. Differing values give null.
            if (values.Count() == 1)
                return values[0];
            else
                return values.Distinct().Count() == 1 ? values[0] : null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter is the number of bound items; the same object goes into every slot. A
            // parameter that does not parse gives an empty array.
            if (!int.TryParse($"{parameter}", out int n))
                return new object[] { };

            var result = new object[n];
            foreach (var number in Enumerable.Range(0, n))
            {
                result[number] = value;
            }

            return result;
        }
    }
}
