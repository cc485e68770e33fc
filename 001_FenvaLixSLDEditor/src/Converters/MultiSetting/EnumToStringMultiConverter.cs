/*
 * Multi-binding converter that turns the first bound value into display text with a function given
 * at construction. Its ConvertBack returns null.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace FenvaLix.SLDEditor.Converters.MultiSetting
{
    internal class EnumToStringMultiConverter : IMultiValueConverter
    {
        private readonly Func<object, string> _func;

        public EnumToStringMultiConverter(Func<object, string> function)
        {
            this._func = function;
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only values[0] reaches the function and the other values are ignored; no values at
            // all gives empty text.
            if (values.Count() == 0)
                return string.Empty;
            else
                return _func(values[0]);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
