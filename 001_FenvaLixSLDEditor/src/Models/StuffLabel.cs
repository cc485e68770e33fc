using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Xml.Serialization;

namespace FenvaLix.SLDEditor.Models
{
    /// <summary>
    /// A text label of the diagram. In the file: text and color ("#AARRGGBB") beside the positions.
    /// </summary>
    public class StuffLabel : AStuffComponent, IComponentConfig
    {
        private string _text;
        private SolidColorBrush _foreground;

        [XmlAttribute("text")]
        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }

        /// <summary>
        /// Kept frozen, so a diagram can be saved or loaded off the UI thread (the meter transfer
        /// runs in a task).
        /// </summary>
        [XmlIgnore]
        public SolidColorBrush Foreground
        {
            get { return _foreground; }
            set { SetProperty(ref _foreground, (SolidColorBrush)value?.GetAsFrozen()); }
        }

        [XmlAttribute("color")]
        public string ColorCode
        {
            get => Foreground?.Color.ToString();
            set => Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(value));
        }

        public override object Clone() => this.CopyStuff(new StuffLabel { Text = Text, Foreground = Foreground });

        public bool ReNewStuff(AStuffComponent source, bool isGuidanceVisible) =>
            this.RenewStuff(source, isGuidanceVisible, () =>
            {
                Text = ((StuffLabel)source).Text;
                Foreground = ((StuffLabel)source).Foreground;
            });

        public object CreateContentControl()
        {
            var text = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
            text.SetBinding(TextBlock.TextProperty, new Binding(nameof(Text)) { Source = this });
            text.SetBinding(TextBlock.ForegroundProperty, new Binding(nameof(Foreground)) { Source = this });
            return text;
        }
    }
}
