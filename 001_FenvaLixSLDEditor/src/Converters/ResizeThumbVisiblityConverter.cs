/*
 * Decides whether the resize thumb for one direction, named by the converter parameter, shows on a
 * component. A line shows a thumb only along its own direction and only while it is thin. Buttons,
 * labels and data items show only the horizontal thumb, and every other category hides both.
 */
using FenvaLix.SLDEditor.Models;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace FenvaLix.SLDEditor.Converters
{
    /// <summary>
    /// Convert IView Category to Resize Thumb visiblity(visible and collapsed)
    /// </summary>
    public class ResizeThumbVisiblityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is AStuffComponent stuff)) return Visibility.Collapsed;

            // Formatting turns a null parameter into an empty string, which matches neither
            // "Horizontal" nor "Vertical", so the thumb stays collapsed.
            string paraStr = string.Format("{0}", parameter);
            switch (stuff.Category)
            {
                case MenuType.Line:
                    // A Line-category item that is not a StuffLine falls back to the direction
                    // being asked about, so only its thickness decides. For example, height 4
                    // shows the horizontal thumb, while height 6 or more hides it.
                    if (paraStr == "Horizontal" && ((value as StuffLine)?.LineState ?? LinearState.Horizontal) == LinearState.Horizontal)
                        return stuff.Height < 6 ? Visibility.Visible : Visibility.Collapsed;
                    else if (paraStr == "Vertical" && ((value as StuffLine)?.LineState ?? LinearState.Vertical) == LinearState.Vertical)
                        return stuff.Width < 6 ? Visibility.Visible : Visibility.Collapsed;
                    else
                        return Visibility.Collapsed;
                case MenuType.Button:
                case MenuType.Label:
                case MenuType.Data:
                    if (paraStr == "Horizontal")
                        return Visibility.Visible;
                    else
                        return Visibility.Collapsed;
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
