using FenvaLix.SLDEditor.Models;

namespace FenvaLix.SLDEditor.Templates
{
    /// <summary>
    /// A palette item that can be dragged: ComponentAdorner draws the image of its component.
    /// </summary>
    public interface IDragAdorner
    {
        AStuffComponent Ctrl { get; }
    }
}
