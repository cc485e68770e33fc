/*
 * Provides a drag handle that moves a diagram item across its canvas and writes the new position
 * into the bound AStuffComponent model. DragStarted records the starting canvas position.
 * DragDelta turns each mouse movement into a rounded, optionally grid-snapped and clamped
 * location. DragCompleted reports an action only if the model's position changed. Releasing Escape
 * or left Ctrl during a drag puts the item back at its start and ignores further deltas until the
 * next drag begins.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using FenvaLix.SLDEditor.Models;

namespace FenvaLix.SLDEditor.Templates
{
    public class MoveThumb : Thumb
    {
        public static readonly DependencyProperty SLDElementProperty =
            DependencyProperty.Register("SLDElement", typeof(AStuffComponent),
                typeof(MoveThumb), new FrameworkPropertyMetadata());

        public AStuffComponent SLDElement
        {
            get { return (AStuffComponent)GetValue(SLDElementProperty); }
            set { SetValue(SLDElementProperty, value); }
        }

        /// <summary>
        /// Holds the item's canvas position when the current drag began. Both the 5-pixel threshold
        /// and the change check on completion measure against it.
        /// </summary>
        private Point _startPos { get; set; }
        /// <summary>
        /// Set by a cancel key and cleared only in DragStarted, so a cancelled drag stays frozen
        /// until a new drag starts.
        /// </summary>
        private bool _isDragCancelled = false;
        /// <summary>
        /// Becomes true once the drag has moved at least 5 pixels from the start. Until then, small
        /// deltas are dropped.
        /// </summary>
        private bool _isOverThreshold = false;

        public MoveThumb()
        {
            DragStarted += MoveThumb_DragStarted;
            DragDelta += MoveThumb_DragDelta;
            DragCompleted += MoveThumb_DragCompleted;
            PreviewKeyUp += MoveThumb_Keyup;
        }

        /// <summary>
        /// esc, left ctrl Key do nothing and return to start points
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveThumb_Keyup(object sender, KeyEventArgs e)
        {
            ContentControl item = this.DataContext as ContentControl;
            if (item == null) return;
            if (e.Key == Key.LeftCtrl || e.Key == Key.Escape)
            {
                // The start position is rounded to whole pixels, matching the rounding DragDelta
                // applies.
                Canvas.SetLeft(item, Math.Round(_startPos.X));
                Canvas.SetTop(item, Math.Round(_startPos.Y));
                _isDragCancelled = true;

                // The model is synced from the restored canvas values so that LocX and LocY match
                // the item again.
                SLDElement.LocX = Canvas.GetLeft(item);
                SLDElement.LocY = Canvas.GetTop(item);
            }
        }

        private void MoveThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            ContentControl item = this.DataContext as ContentControl;
            if (item != null)
            {
                if (SLDElement != null)
                {
                    // Compares against the model, not the canvas, so a drag that never passed the
                    // threshold sends no completion message.
                    if ((_startPos.X != SLDElement.LocX) || (_startPos.Y != SLDElement.LocY))
                    {
                        SLDElement.MessageEx.SendActionCompleteMessage();
                    }
                }

                _isOverThreshold = false;
            }
        }

        private void MoveThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            ContentControl item = this.DataContext as ContentControl;
            _isDragCancelled = false;

            if (item != null)
            {
                _startPos = new Point(Canvas.GetLeft(item), Canvas.GetTop(item));
                _isOverThreshold = false;
            }
        }

        private void MoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ContentControl item = this.DataContext as ContentControl;

            // Unselected SLD items are not moved. Other ContentControl types pass this check.
            if (item is SLDContentControl { IsSelected: false } )
            {
                return;
            }

            if (_isDragCancelled) return;

            if (item != null)
            {
                Point dragDelta = new Point(e.HorizontalChange, e.VerticalChange);

                // The Thumb reports changes in the item's own rotated frame, and transforming by
                // the item's rotation converts them to canvas axes. For example, at 90 degrees a
                // change of (10, 0) becomes (0, 10), which moves the item down.
                if (item.RenderTransform is RotateTransform rotateTransform)
                {
                    dragDelta = rotateTransform.Transform(dragDelta);
                }

                double left = Math.Round(Canvas.GetLeft(item) + dragDelta.X);
                double top = Math.Round(Canvas.GetTop(item) + dragDelta.Y);
              
                // Holding left Shift snaps to the model's LatticeMoveSize grid. With a size of 10,
                // left 37 gives round(3.7) = 4, so 40. Math.Round rounds halves to even, so 25
                // snaps to 20.
                if ((Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down) > 0)
                {
                    left = Math.Round(left / SLDElement.LatticeMoveSize, 0) * SLDElement.LatticeMoveSize;
                    top = Math.Round(top / SLDElement.LatticeMoveSize, 0) * SLDElement.LatticeMoveSize;
                }

                Point adjustLocation = AdjustLocation(new Point(left, top), SLDElement);

                // Example: with a start of (100, 100), a target of (103, 103) is about 4.24 away
                // and is ignored. A target of (104, 104) is about 5.66 away, so the item starts
                // moving and this check is skipped for the rest of the drag.
                if (!_isOverThreshold && (Point.Subtract(_startPos, adjustLocation).Length < 5.0))
                    return;

                _isOverThreshold = true;

                // The change test uses the unclamped value, but the clamped value is the one
                // stored.
                if (left != SLDElement.LocX)
                {
                    SLDElement.IsMoveThumb = true;
                    SLDElement.LocX = adjustLocation.X;
                }

                if (top != SLDElement.LocY)
                {
                    SLDElement.IsMoveThumb = true;
                    SLDElement.LocY = adjustLocation.Y;
                }
            }
        }

        /// <summary>
        /// Clamps the point so the element's box stays inside the parent's Width and Height: a
        /// negative coordinate becomes 0, and one that overflows is pulled back by the element's
        /// size. When ParentsCanvas is not an ItemsControl, the point is returned unchanged.
        /// </summary>
        private Point AdjustLocation(Point point, AStuffComponent sldElement)
        {
            if(sldElement.ParentsCanvas is not ItemsControl parent) return point;
            
            if (point.X < 0) point.X = 0;
            else if (point.X + sldElement.Width > parent.Width)
                point.X = parent.Width - sldElement.Width;

            if (point.Y < 0) point.Y = 0;
            else if (point.Y + sldElement.Height > parent.Height)
                point.Y = parent.Height - sldElement.Height;

            return point;
        }
    }
}
