/*
 * Provides a resize handle whose own VerticalAlignment and HorizontalAlignment pick the edge or
 * corner it drags. It turns mouse movement into a new position and size on the bound
 * SLDContentControl's Ctrl model. The item's rotation angle and RenderTransformOrigin are captured
 * on mouse enter and again at drag start, and DragDelta uses them so a rotated shape resizes along
 * its own axes. If SLDContentControl.IsOutofLocation rejects a proposed box, that delta is
 * dropped; otherwise Resize writes the location and then the size into the model.
 */
using FenvaLix.SLDEditor.Models;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace FenvaLix.SLDEditor.Templates
{
    public class ResizeThumb : System.Windows.Controls.Primitives.Thumb
    {

        public static readonly DependencyProperty SLDElementProperty =
            DependencyProperty.Register("SLDElement", typeof(AStuffComponent),
                typeof(ResizeThumb), new FrameworkPropertyMetadata());

        public AStuffComponent SLDElement
        {
            get { return (AStuffComponent)GetValue(SLDElementProperty); }
            set { SetValue(SLDElementProperty, value); }
        }

        public static readonly DependencyProperty IsMainSelectedProperty =
            DependencyProperty.Register("IsMainSelected", typeof(bool), typeof(ResizeThumb),
                new FrameworkPropertyMetadata(false, IsMainSelected_Changed));

        public Boolean IsMainSelected
        {
            get { return (bool)GetValue(IsMainSelectedProperty); }
            set { SetValue(IsMainSelectedProperty, value); }
        }

        private static void IsMainSelected_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Holds the item's rotation in radians, cached for DragDelta.
        /// </summary>
        private double _angle;
        /// <summary>
        /// Holds RenderTransformOrigin as fractions of the item's size, where 0.5 means the middle
        /// of that axis.
        /// </summary>
        private Point _transformOrigin;
        /// <summary>
        /// Holds the ContentControl taken from DataContext. DragDelta does nothing while it is
        /// null.
        /// </summary>
        private ContentControl _designerItem;

        public ResizeThumb()
        {
            DragStarted += this.ResizeThumb_DragStarted;
            DragDelta += this.ResizeThumb_DragDelta;
            DragCompleted += this.ResizeThumb_DragCompleted;
            this.MouseEnter += ResizeThumb_MouseEnter;
        }

        /// <summary>
        /// DragCompleted sends the completion message on every finished drag, even if the size did
        /// not change.
        /// </summary>
        void ResizeThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            ContentControl item = this.DataContext as ContentControl;

            if (item != null)
            {
                if (SLDElement != null)
                {
                    SLDElement.MessageEx.SendActionCompleteMessage();
                }
            }
        }

        /// <summary>
        /// Captures the same origin and angle as DragStarted, so the values are already set when
        /// the pointer first reaches the handle.
        /// </summary>
        void ResizeThumb_MouseEnter(object sender, MouseEventArgs e)
        {
            _designerItem = this.DataContext as ContentControl;

            if (_designerItem != null)
            {
                _transformOrigin = _designerItem.RenderTransformOrigin;
                if (_designerItem.RenderTransform is RotateTransform)
                {
                    // Converts degrees to radians for Math.Sin and Math.Cos; for example, 90
                    // becomes about 1.5708.
                    _angle = ((RotateTransform)_designerItem.RenderTransform).Angle * Math.PI / 180.0;
                }
                else
                {
                    _angle = 0.0d;
                }
            }
        }

        void ResizeThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            _designerItem = this.DataContext as ContentControl;

            // Only SLDContentControl items are resized, and DragDelta returns early for any other
            // item.
            if (!(_designerItem is SLDContentControl sldContentControl))
                return;

            if (_designerItem != null)
            {
                _transformOrigin = _designerItem.RenderTransformOrigin;
                if (_designerItem.RenderTransform is RotateTransform)
                {
                    _angle = ((RotateTransform)_designerItem.RenderTransform).Angle * Math.PI / 180.0;
                }
                else
                {
                    _angle = 0.0d;
                }
            }
            // GetInitPos runs at the start of every drag of an SLD item, after the angle and
            // origin are captured.
            sldContentControl.GetInitPos();
        }

        void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Stays false when the handle is centred or stretched on both axes. In that case the
            // bounds check is skipped and Resize rewrites the unchanged values.
            bool LocX_Y = false;
            if (_designerItem != null)
            {
                if (!(_designerItem is SLDContentControl sldContentControl))
                    return;

                double deltaVertical, deltaHorizontal;
                // The box starts from the model's current values, so an axis the handle does not
                // affect keeps them.
                double newLeft = sldContentControl.Ctrl.LocX;
                double newTop = sldContentControl.Ctrl.LocY;
                double newWidth = sldContentControl.Ctrl.Width;
                double newHeight = sldContentControl.Ctrl.Height;

                switch (VerticalAlignment)
                {
                    case System.Windows.VerticalAlignment.Bottom:
                        // Dragging the bottom edge down gives a negative VerticalChange, so the
                        // sign is flipped and delta is how much the height shrinks. The Min with
                        // ActualHeight minus MinHeight keeps the height from going below
                        // MinHeight. For example, dragging down 12.3 gives -12.3, Math.Ceiling
                        // makes it -12, and the height grows by 12.
                        deltaVertical = Math.Min(-e.VerticalChange, _designerItem.ActualHeight - _designerItem.MinHeight);
                        deltaVertical = Math.Ceiling(deltaVertical);
                        // At angle 0 the sine and cosine terms cancel and the top-left corner
                        // stays put. With a rotation, they shift the corner so the box, rotated
                        // about its origin, changes along its own vertical axis.
                        newTop = Canvas.GetTop(_designerItem) + _transformOrigin.Y * deltaVertical * (1 - Math.Cos(-_angle));
                        newLeft = Canvas.GetLeft(_designerItem) - deltaVertical * _transformOrigin.Y * Math.Sin(-_angle);
                        newHeight = sldContentControl.Ctrl.Height - deltaVertical;
                        LocX_Y = true;
                        break;
                    case System.Windows.VerticalAlignment.Top:
                        // For the top edge, a positive change shrinks the height. For example,
                        // with ActualHeight 50 and MinHeight 20, dragging down 40 gives Min(40,
                        // 30) = 30, so the height drops by 30 and, at angle 0, the top moves down
                        // by 30.
                        deltaVertical = Math.Min(e.VerticalChange, _designerItem.ActualHeight - _designerItem.MinHeight);
                        deltaVertical = Math.Ceiling(deltaVertical);
                        newTop = Canvas.GetTop(_designerItem) + deltaVertical * Math.Cos(-_angle) + _transformOrigin.Y * deltaVertical * (1 - Math.Cos(-_angle));
                        newLeft = Canvas.GetLeft(_designerItem) + deltaVertical * Math.Sin(-_angle) - _transformOrigin.Y * deltaVertical * Math.Sin(-_angle);
                        newHeight = sldContentControl.Ctrl.Height - deltaVertical;
                        LocX_Y = true;
                        break;
                }
                // A corner handle adds the horizontal shift to the position the vertical edge gave.
                switch (HorizontalAlignment)
                {
                    case System.Windows.HorizontalAlignment.Left:
                        // At angle 0, the left edge moves by the delta and the width shrinks by
                        // the same amount. Math.Ceiling rounds the change up to a whole pixel.
                        deltaHorizontal = Math.Min(e.HorizontalChange, _designerItem.ActualWidth - _designerItem.MinWidth);
                        deltaHorizontal = Math.Ceiling(deltaHorizontal);
                        newTop = newTop + deltaHorizontal * Math.Sin(_angle) - _transformOrigin.X * deltaHorizontal * Math.Sin(_angle);
                        newLeft = newLeft + deltaHorizontal * Math.Cos(_angle) + _transformOrigin.X * deltaHorizontal * (1 - Math.Cos(_angle));
                        newWidth = sldContentControl.Ctrl.Width - deltaHorizontal;
                        LocX_Y = true;
                        break;
                    case System.Windows.HorizontalAlignment.Right:
                        // The sign is flipped as for the bottom edge, and at angle 0 only the
                        // width changes.
                        deltaHorizontal = Math.Min(-e.HorizontalChange, _designerItem.ActualWidth - _designerItem.MinWidth);
                        deltaHorizontal = Math.Ceiling(deltaHorizontal);
                        newTop = newTop - _transformOrigin.X * deltaHorizontal * Math.Sin(_angle);
                        newLeft = newLeft + deltaHorizontal * _transformOrigin.X * (1 - Math.Cos(_angle));
                        newWidth = sldContentControl.Ctrl.Width - deltaHorizontal;
                        LocX_Y = true;
                        break;
                }

                // The bounds check runs when any edge moved.
                if (LocX_Y && sldContentControl.IsOutofLocation(new Point(newLeft, newTop), new Size(newWidth, newHeight)))
                {
                    // Leaving Handled false and skipping Resize drops only this delta. The next
                    // delta is tried again from the unchanged model.
                    e.Handled = false;
                    return; //  패턴이 Image_Bit Pattern_Loc 벗어나면, 명령 확정 X
                }

                Resize(sldContentControl, new Point(newLeft, newTop), new Size(newWidth, newHeight));
            }

            // Also reached when no item was captured.
            e.Handled = true;
        }


        /// <summary>
        /// Writes the location first, then raises IsWidthThumb, then sets the width and height.
        /// </summary>
        public void Resize(SLDContentControl sld, Point newPoint, Size newSize)
        {
            sld.Ctrl.LocX = newPoint.X;
            sld.Ctrl.LocY = newPoint.Y;
            sld.Ctrl.IsWidthThumb = true;
            sld.Ctrl.Width = newSize.Width;
            sld.Ctrl.Height = newSize.Height;
        }
    }
}
