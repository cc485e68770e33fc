using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Serialization;

namespace FenvaLix.SLDEditor.Models
{
    /// <summary>
    /// A label for a value the meter measures, chosen by LabelKey. In the file: labelKey beside the
    /// positions.
    /// </summary>
    public class StuffDataLabel : AStuffComponent, IComponentConfig
    {
        private LabelKey _labelKey;

        [XmlAttribute("labelKey")]
        public LabelKey LabelKey
        {
            get { return _labelKey; }
            set
            {
                if (SetProperty(ref _labelKey, value))
                    OnPropertyChanged(nameof(DisplayText));
            }
        }

        /// <summary>
        /// The name of the value, a sample in its format and its unit, e.g. "Fund. Volt. AB 0.000 V".
        /// </summary>
        [XmlIgnore]
        public string DisplayText
        {
            get
            {
                var (format, unit) = LabelKey.ToDisplayContent();
                return $"{LabelKey.ToDisplayString()} {0d.ToString(format)} {unit}";
            }
        }

        public override object Clone() => this.CopyStuff(new StuffDataLabel { LabelKey = LabelKey });

        public bool ReNewStuff(AStuffComponent source, bool isGuidanceVisible) =>
            this.RenewStuff(source, isGuidanceVisible, () => LabelKey = ((StuffDataLabel)source).LabelKey);

        public object CreateContentControl()
        {
            var text = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
            text.SetBinding(TextBlock.TextProperty, new Binding(nameof(DisplayText)) { Source = this });
            return text;
        }
    }
}
