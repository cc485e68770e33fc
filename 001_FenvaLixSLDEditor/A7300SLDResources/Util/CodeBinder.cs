using System.Windows;
using System.Windows.Data;

namespace A7300SLDResources.Util
{
    public static class CodeBinder
    {
        /// <summary>
        /// Binds dp of target to path on source in code. Serves both the extension form
        /// (target.SetBinding(source, path, dp)) and the static form with the trailing arguments.
        /// </summary>
        public static BindingExpressionBase SetBinding(this DependencyObject target, object source, string path, DependencyProperty dp,
            IValueConverter converter = null, object converterParameter = null, BindingMode? mode = null)
        {
            var binding = new Binding(path)
            {
                Source = source,
                Converter = converter,
                ConverterParameter = converterParameter,
                Mode = mode ?? BindingMode.Default,
            };
            return BindingOperations.SetBinding(target, dp, binding);
        }
    }
}
