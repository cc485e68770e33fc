using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Serialization;

namespace FenvaLix.SLDEditor.Models
{
    /// <summary>
    /// A horizontal or vertical line of the diagram; its size is the bar drawn. In the file:
    /// lineState beside the positions.
    /// </summary>
    public class StuffLine : AStuffComponent, IComponentConfig
    {
        private LinearState _lineState;

        public StuffLine()
        {
            Category = MenuType.Line;
            OrignName = "Line";
        }

        [XmlAttribute("lineState")]
        public LinearState LineState
        {
            get { return _lineState; }
            set { SetProperty(ref _lineState, value); }
        }

        public override object Clone() => this.CopyStuff(new StuffLine { LineState = LineState });

        public bool ReNewStuff(AStuffComponent source, bool isGuidanceVisible) =>
            this.RenewStuff(source, isGuidanceVisible, () => LineState = ((StuffLine)source).LineState);

        /// <summary>
        /// The bar of the line. SLDContentControl gives lines no content (its template draws them);
        /// this serves any other host.
        /// </summary>
        public object CreateContentControl() => new Rectangle { Fill = Brushes.Black };
    }
}
