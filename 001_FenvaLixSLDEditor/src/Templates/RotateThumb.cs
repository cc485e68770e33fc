/*
 * Provides a rotation handle that turns a diagram item about its RenderTransformOrigin with the
 * mouse and stores the result in the bound AStuffComponent's Angle. DragStarted fixes the pivot in
 * canvas coordinates and the vector from it to the mouse. DragDelta applies the whole-degree angle
 * swept since then, and DragCompleted snaps the final angle to a multiple of 90 and reports it to
 * the model. When the handle gets focus, the item's RotateTransform.Angle is bound two-way to the
 * model's Angle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using FenvaLix.SLDEditor.Models;

namespace FenvaLix.SLDEditor.Templates
{
    public class RotateThumb : Thumb
    {
        public static readonly DependencyProperty SLDElementProperty =
            DependencyProperty.Register("SLDElement", typeof(AStuffComponent), typeof(RotateThumb), new FrameworkPropertyMetadata());

        public AStuffComponent SLDElement
        {
            get { return (AStuffComponent)GetValue(SLDElementProperty); }
            set { SetValue(SLDElementProperty, value); }
        }

        public static readonly DependencyProperty IsMainSelectedProperty =
            DependencyProperty.Register("IsMainSelected", typeof(bool), typeof(RotateThumb),
                new FrameworkPropertyMetadata(false));

        public Boolean IsMainSelected
        {
            get { return (bool)GetValue(IsMainSelectedProperty); }
            set { SetValue(IsMainSelectedProperty, value); }
        }

        /// <summary>
        /// Holds the pivot in the parent canvas's coordinates. It and the other drag fields are set
        /// only when the item's visual parent is a Canvas.
        /// </summary>
        private Point centerPoint;
        private Vector startVector;
        /// <summary>
        /// Holds the transform's angle at drag start, in degrees.
        /// </summary>
        private double initialAngle;
        private Canvas designerCanvas;
        private ContentControl designerItem;
        private RotateTransform rotateTransform;

        public RotateThumb()
        {
            DragDelta += Thumb_DragDelta;
            DragStarted += Thumb_DragStarted;
            DragCompleted += RotateThumb_DragCompleted;
            GotFocus += RotateThumb_GotFocus;
        }

        private void RotateThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (designerItem is not ContentControl || designerCanvas is not Canvas) return;

            Point currentPoint = Mouse.GetPosition(designerCanvas);
            Vector deltaVector = Point.Subtract(currentPoint, centerPoint);
            // Vector.AngleBetween gives the signed angle in degrees from the start vector to the
            // current one.
            double angle = Vector.AngleBetween(startVector, deltaVector);

            RotateTransform rotateTransform = designerItem.RenderTransform as RotateTransform;

            // Snaps to the nearest quarter turn and wraps into 0 to 270. For example, initial 90
            // plus a 50-degree sweep gives 140 / 90 ≈ 1.56, which rounds to 2 and gives 180.
            // Initial 0 plus -100 gives -1.11, which rounds to -1, and -90 + 360 gives 270. An
            // exact half such as 45 rounds to even, giving 0.
            var snappedAngle = (Math.Round((initialAngle + Math.Round(angle, 0) % 360) / 90.0, 0) * 90 + 360) % 360;
            rotateTransform.Angle = snappedAngle;

            // The model is written and the completion message sent only when the snapped angle
            // differs from the stored one.
            if (SLDElement != null && SLDElement.Angle != snappedAngle)
            {
                SLDElement.Angle = snappedAngle;
                SLDElement.MessageEx.SendActionCompleteMessage();
            }

            designerItem.InvalidateMeasure();
        }

        private void Thumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            designerItem = this.DataContext as ContentControl;

            if (designerItem != null)
            {
                // The pivot and mouse positions are measured in the item's direct visual parent,
                // which must be a Canvas.
                designerCanvas = VisualTreeHelper.GetParent(designerItem) as Canvas;

                if (designerCanvas != null)
                {
                    // RenderTransformOrigin is a fraction of the size, so Width × X and Height × Y
                    // give the pivot in the item's own coordinates before it is translated to the
                    // canvas.
                    centerPoint = designerItem.TranslatePoint(
                        new Point(
                            designerItem.Width * designerItem.RenderTransformOrigin.X,
                            designerItem.Height * designerItem.RenderTransformOrigin.Y),
                        designerCanvas);

                    Point startPoint = Mouse.GetPosition(designerCanvas);
                    startVector = Point.Subtract(startPoint, centerPoint);

                    rotateTransform = designerItem.RenderTransform as RotateTransform;
                    if (rotateTransform == null)
                    {
                        // An item without a rotation gets a new transform at 0 degrees, so later
                        // deltas find one on RenderTransform.
                        designerItem.RenderTransform = new RotateTransform(0);
                        initialAngle = 0;
                    }
                    else
                    {
                        initialAngle = rotateTransform.Angle;
                    }
                }
            }
        }

        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (designerItem != null && designerCanvas != null)
            {
                Point currentPoint = Mouse.GetPosition(designerCanvas);
                Vector deltaVector = Point.Subtract(currentPoint, centerPoint);

                double angle = Vector.AngleBetween(startVector, deltaVector);

                RotateTransform rotateTransform = designerItem.RenderTransform as RotateTransform;
                // The angle is rebuilt from initialAngle on each delta rather than added up, so
                // each shown value is rounded only once to a whole degree.
                rotateTransform.Angle = initialAngle + Math.Round(angle, 0);
                designerItem.InvalidateMeasure();
            }
        }

        private void RotateThumb_GotFocus(object sender, RoutedEventArgs e)
        {
            BindingRotate();
        }

        private void BindingRotate()
        {
            if (this.DataContext == null) return;

            var rotTransform =
                (this.DataContext as ContentControl).RenderTransform as RotateTransform;

            // Any existing binding on Angle stops the method here, so focusing the handle again
            // does not add another binding.
            if (BindingOperations.GetBindingExpression(rotTransform, RotateTransform.AngleProperty) != null) return;

            var b = new Binding();
            b.Source = this.SLDElement;
            b.Path = new PropertyPath("Angle");
            b.Mode = BindingMode.TwoWay;

            BindingOperations.SetBinding(rotTransform
                , RotateTransform.AngleProperty, b);
        }
    }
}
