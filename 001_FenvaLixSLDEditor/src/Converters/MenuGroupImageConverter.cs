/*
 * Picks the expander arrow image from the shared image dictionary: down for true, right for false,
 * and null for a non-bool value; converting back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace FenvaLix.SLDEditor.Converters
{
    public class MenuGroupImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool isVisible)) return null;
            // GetResource builds a new dictionary on every call, so each conversion loads the
            // image XAML again; a key missing from the dictionary gives null.
            if (isVisible)
                return GlobalResource.ResourceDic.GetResource(GlobalResource.DictionaryType.Image)?["ImageArrowDown"] as System.Windows.Media.ImageSource;
            return GlobalResource.ResourceDic.GetResource(GlobalResource.DictionaryType.Image)?["ImageArrowRight"] as System.Windows.Media.ImageSource;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
