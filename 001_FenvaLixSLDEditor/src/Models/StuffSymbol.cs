using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Xml.Serialization;
using FenvaLix.SLDEditor.GlobalResource;
using FenvaLix.SLDEditor.Templates;

namespace FenvaLix.SLDEditor.Models
{
    /// <summary>
    /// A symbol of the diagram (breaker, switch, motor...): the image of its palette entry, turned
    /// by Angle. In the file: type, addressKey and angle beside the positions.
    /// </summary>
    public class StuffSymbol : AStuffComponent, IComponentConfig
    {
        // Motor images for 0, 90, 180 and 270 degrees.
        private static readonly string[] _motorImages = { "ImageMotorUp", "ImageMotorRight", "ImageMotorDown", "ImageMotorLeft" };

        private SymbolGroup _type;
        private SymbolKey _addressKey;

        [XmlAttribute("type")]
        public SymbolGroup Type
        {
            get { return _type; }
            set { SetProperty(ref _type, value); }
        }

        [XmlAttribute("addressKey")]
        public SymbolKey AddressKey
        {
            get { return _addressKey; }
            set { SetProperty(ref _addressKey, value); }
        }

        /// <summary>
        /// Angle as stored in the file; the base keeps Angle itself out of it.
        /// </summary>
        [XmlAttribute("angle")]
        public double SymbolAngle
        {
            get => Angle;
            set => Angle = value;
        }

        public override object Clone() => this.CopyStuff(new StuffSymbol { Type = Type, AddressKey = AddressKey });

        public bool ReNewStuff(AStuffComponent source, bool isGuidanceVisible) =>
            this.RenewStuff(source, isGuidanceVisible, () => AddressKey = ((StuffSymbol)source).AddressKey);

        public object CreateContentControl()
        {
            // Bound to the image of Content, so a motor's image follows ChangeAngleToMotorImage.
            var image = new Image { Stretch = Stretch.Uniform };
            image.SetBinding(Image.SourceProperty, new Binding(nameof(ImageTextButton.ImageSource)) { Source = Content });
            return image;
        }

        /// <summary>
        /// Picks the motor image of the nearest quarter turn, e.g. 90 gives ImageMotorRight and
        /// -90 (or 270) gives ImageMotorLeft.
        /// </summary>
        public void ChangeAngleToMotorImage()
        {
            int quarter = ((int)Math.Round(Angle / 90) % 4 + 4) % 4;
            Content.ImageSource = ResourceDic.GetResource(DictionaryType.Image)?[_motorImages[quarter]] as ImageSource;
        }
    }
}
