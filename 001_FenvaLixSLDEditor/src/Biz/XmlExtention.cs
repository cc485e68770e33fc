using FenvaLix.SLDEditor.Menu;
using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.Templates;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace FenvaLix.SLDEditor.Biz
{
    /// <summary>
    /// Turns the canvas into a StuffXml and a stored component back into one ready for the canvas.
    /// </summary>
    public static class XmlExtention
    {
        private static List<AStuffComponent> _templates;

        /// <summary>
        /// Copies of the diagram's components, bottom to top; the marquee and the line being drawn
        /// are left out.
        /// </summary>
        public static StuffXml SaveXML(List<ContentControl> canvasItems)
        {
            return new StuffXml
            {
                Components = canvasItems.OfType<SLDContentControl>().OrderBy(f => f.ZIndex)
                    .Select(f => ((IComponentConfig)f.Ctrl).Clone()).ToList()
            };
        }

        /// <summary>
        /// The file holds only places and settings. The rest (image, minimum width, name, category)
        /// comes from a copy of the matching palette entry, which takes the stored state through
        /// ReNewStuff; a line needs no palette entry.
        /// </summary>
        public static AStuffComponent PageToTabCanvasParse(object component, object canvas)
        {
            var item = (AStuffComponent)component;
            _templates ??= new object[] { new MenuConfigSymbols(), new MenuConfigHeader() }
                .SelectMany(f => f.GetType().GetProperties().Select(p => p.GetValue(f)).OfType<ComponentMenuItem>())
                .Select(f => f.Ctrl).ToList();

            var template = _templates.FirstOrDefault(f => f.GetType() == item.GetType() && (f as StuffSymbol)?.Type == (item as StuffSymbol)?.Type);
            var result = template == null ? item : (AStuffComponent)((IComponentConfig)template).Clone();
            if (template != null)
                ((IComponentConfig)result).ReNewStuff(item, result.GuidanceVisible);

            result.ParentsCanvas = canvas;
            return result;
        }
    }
}
