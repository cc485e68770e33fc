/*
 * Builds ObservableCollection lists of key/value pairs for binding: a fixed colour palette keyed
 * by colour name, and display strings for every value of an enum or for a given key list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Reflection;
using System.Collections.ObjectModel;

namespace FenvaLix.SLDEditor.Models
{
    public static class KeyValueCollector
    {
        public static ObservableCollection<KeyValuePair<string, Color>> GetColorItem()
        {
            ObservableCollection<KeyValuePair<string, Color>> ret = new ObservableCollection<KeyValuePair<string, Color>>();
            PropertyInfo[] properties = typeof(Colors).GetProperties();
            // The palette is exactly these five brushes, in this order.
            var brushes = new SolidColorBrush[] { Brushes.Black, Brushes.Gray, Brushes.Red, Brushes.Green, Brushes.Blue };

            for (int i = 0; i < brushes.Length; i++)
            {
                var item = brushes[i];
                // The key is the name of the first Colors property, in reflection order, whose
                // colour Color.AreClose judges equal to the brush colour.
                PropertyInfo propertyInfo = properties.FirstOrDefault(p => Color.AreClose((Color)p.GetValue(null), item.Color));
                string key = propertyInfo != default(PropertyInfo) ? propertyInfo.Name : propertyInfo.ToString();

                ret.Add(new KeyValuePair<string, Color>(key, item.Color));
            }

            return ret;
        }

        public static ObservableCollection<KeyValuePair<TKey, string>> GetEnumKeyVale<TKey>(Func<TKey, string> toDisplayString)
        where TKey : IConvertible
        {
            // The IConvertible constraint also admits types such as int, so non-enum types are
            // rejected here at run time with ArgumentException.
            if (!typeof(TKey).IsEnum) throw new ArgumentException("T must be an enumerated type");

            List<KeyValuePair<TKey, string>> pairs = Enum.GetValues(typeof(TKey))
                            .OfType<TKey>()
                             .Select(f => new KeyValuePair<TKey, string>(f, toDisplayString(f)))
                              .ToList();

            return new ObservableCollection<KeyValuePair<TKey, string>>(pairs);
        }

        public static ObservableCollection<KeyValuePair<TKey, string>> GetLitKeyVale<TKey>(List<TKey> keys, Func<TKey, string> toDisplayString)
        {
            // Keeps the list's order and any duplicate keys; toDisplayString runs once per key.
            List<KeyValuePair<TKey, string>> pairs = keys.Select(f => new KeyValuePair<TKey, string>(f, toDisplayString(f))).ToList();

            return new ObservableCollection<KeyValuePair<TKey, string>>(pairs);
        }
    }
}
