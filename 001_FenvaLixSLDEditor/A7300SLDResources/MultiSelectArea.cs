using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace A7300SLDResources
{
    /// <summary>
    /// Marquee rectangle living on the canvas: mouse down on the canvas starts it, moves draw it,
    /// mouse up raises GetIncludedCtrl while Canvas.Left/Top and the actual size still describe it.
    /// </summary>
    public class MultiSelectArea : ContentControl
    {
        private IInputElement _canvas;
        private Point _startPos;
        private bool _isDragging;

        public event EventHandler GetIncludedCtrl;

        public MultiSelectArea()
        {
            // Never the target of canvas mouse events, so clicks fall through to the canvas.
            IsHitTestVisible = false;
            Visibility = Visibility.Collapsed;
            Panel.SetZIndex(this, int.MaxValue);
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
            VerticalContentAlignment = VerticalAlignment.Stretch;
            Content = new Rectangle
            {
                Stroke = Brushes.DodgerBlue,
                StrokeDashArray = new DoubleCollection { 2, 2 },
                Fill = new SolidColorBrush(Color.FromArgb(40, 30, 144, 255)),
            };
        }

        /// <summary>
        /// Remembers the canvas, so the later calls (made with a null sender) measure against it.
        /// </summary>
        public void DragAbleRectangle_MouseDown(object canvas, MouseButtonEventArgs e)
        {
            _canvas = canvas as IInputElement;
            _startPos = e.GetPosition(_canvas);
            _isDragging = true;
            SetArea(_startPos);
            Visibility = Visibility.Collapsed;
        }

        public void DragAbleRectangle_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_isDragging) return;
            SetArea(e.GetPosition(_canvas));
            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Does nothing unless a drag is running; the rectangle is hidden after the listeners ran.
        /// </summary>
        public void DragAbleRectangle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!_isDragging) return;
            _isDragging = false;
            GetIncludedCtrl?.Invoke(this, EventArgs.Empty);
            Visibility = Visibility.Collapsed;
        }

        private void SetArea(Point current)
        {
            Canvas.SetLeft(this, Math.Min(_startPos.X, current.X));
            Canvas.SetTop(this, Math.Min(_startPos.Y, current.Y));
            Width = Math.Abs(current.X - _startPos.X);
            Height = Math.Abs(current.Y - _startPos.Y);
        }
    }
}
