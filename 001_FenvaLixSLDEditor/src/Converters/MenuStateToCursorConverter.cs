/*
 * Maps the active menu mode to the canvas cursor: cross for Line, pen for Symbol, and arrow for
 * any other mode or for a value that is not a MenuType; converting back throws.
 */
using FenvaLix.SLDEditor.Models;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;

namespace FenvaLix.SLDEditor.Converters
{
    internal class MenuStateToCursorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and values of other types land here, so an unset binding still shows the arrow.
            if (!(value is MenuType type)) return Cursors.Arrow;
            switch (type)
            {
                case MenuType.Line:
                    return Cursors.Cross;
                case MenuType.Symbol:
                    return Cursors.Pen;
                default: return Cursors.Arrow;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
