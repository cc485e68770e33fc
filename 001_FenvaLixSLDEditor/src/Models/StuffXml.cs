using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenvaLix.SLDEditor.Models
{
    /// <summary>
    /// The diagram as stored in a file or on the meter.
    /// </summary>
    public class StuffXml
    {
        /// <summary>
        /// The items are typed object, so every kind is declared for the serializer; each is
        /// written as an element named after its kind.
        /// </summary>
        [XmlArrayItem(typeof(StuffLine))]
        [XmlArrayItem(typeof(StuffSymbol))]
        [XmlArrayItem(typeof(StuffLabel))]
        [XmlArrayItem(typeof(StuffDataLabel))]
        public List<object> Components { get; set; } = new List<object>();
    }
}
