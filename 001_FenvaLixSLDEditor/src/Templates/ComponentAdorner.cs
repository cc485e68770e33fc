/*
 * Draws a half-transparent copy of a dragged component's image in an adorner layer, so the image
 * can follow the cursor during drag and drop. The constructor sizes the drawing rectangle from the
 * component type and computes an offset that centres the image on the pointer. OnRender draws the
 * image into that rectangle.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;

using FenvaLix.SLDEditor.Models;

namespace FenvaLix.SLDEditor.Templates
{
    public class ComponentAdorner : Adorner
    {
        public Point CenterPointOffset;
        public Rect RenderRectangle;
        public Image RenderObject;

        public ComponentAdorner(UIElement dragItem)  : base(dragItem)
        {
            // Only elements that implement IDragAdorner get an image and a size. For any other
            // element the constructor stops here.
            if( !( dragItem is IDragAdorner componentListItem ) ) return;
            AllowDrop = false;
            RenderRectangle = new Rect();
            RenderObject = new Image();
            RenderObject.AllowDrop = false;
            RenderObject.Source = componentListItem.Ctrl.Content.ImageSource;
            RenderObject.SnapsToDevicePixels = false;
            RenderObject.Stretch = Stretch.Uniform;

            // StuffLabel and StuffDataLabel get a fixed 30 by 30 box. Every other component uses
            // its actual image size, with one extra pixel of width.
            switch( componentListItem.Ctrl )
            {
                case StuffLabel _:
                case StuffDataLabel _:
                    RenderRectangle.Width = 30;
                    RenderRectangle.Height = 30;
                    RenderObject.Width = 30;
                    RenderObject.Height = 30;
                    break;

                default:
                    RenderRectangle.Width = componentListItem.Ctrl.Content.ActualImageSize.Width + 1;
                    RenderRectangle.Height = componentListItem.Ctrl.Content.ActualImageSize.Height;
                    RenderObject.Width = componentListItem.Ctrl.Content.ActualImageSize.Width + 1;
                    RenderObject.Height = componentListItem.Ctrl.Content.ActualImageSize.Height;
                    break;
            }

            RenderObject.Opacity = 0.5;
            // Turning off hit testing keeps the adorner from catching mouse input and drop tests
            // under the cursor.
            IsHitTestVisible = false;

            // Example: a 31 by 20 rectangle gives an offset of (-15.5, -10). ComponentMenuItem
            // applies this offset when placing the adorner, so the image is centred on the cursor.
            CenterPointOffset = new Point( -RenderRectangle.Width / 2, -RenderRectangle.Height / 2 );
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Some arbitrary drawing implements.
            drawingContext.DrawImage( RenderObject.Source, RenderRectangle );
        }
    }
}
