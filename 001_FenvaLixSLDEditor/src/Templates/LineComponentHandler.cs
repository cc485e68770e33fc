using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FenvaLix.SLDEditor.Models;

namespace FenvaLix.SLDEditor.Templates
{
    /// <summary>
    /// The line shown while one is drawn on the canvas; Clone gives the StuffLine to create.
    /// </summary>
    public class LineComponentHandler : ContentControl
    {
        // Thick enough to see and pick, thinner than the 6 px under which a line shows its resize
        // thumb.
        private const double LINE_THICKNESS = 3;

        public LinearState LineState { get; set; }

        public LineComponentHandler()
        {
            Content = new Rectangle { Fill = Brushes.Black };
            // The canvas under the line must keep getting the mouse, or drawing would stop at it.
            IsHitTestVisible = false;
        }

        /// <summary>
        /// Follows the longer axis from start to current: e.g. from (10,10) to (60,20) it is
        /// horizontal, 50 long, at (10,10). The bar stays inside the canvas.
        /// </summary>
        public void DrawLineComponent(Point start, Point current, ItemsControl canvas)
        {
            LineState = Math.Abs(current.X - start.X) >= Math.Abs(current.Y - start.Y) ? LinearState.Horizontal : LinearState.Vertical;
            bool isHorizontal = LineState == LinearState.Horizontal;

            Canvas.SetLeft(this, isHorizontal ? Math.Min(start.X, current.X) : Math.Min(start.X, canvas.ActualWidth - LINE_THICKNESS));
            Canvas.SetTop(this, isHorizontal ? Math.Min(start.Y, canvas.ActualHeight - LINE_THICKNESS) : Math.Min(start.Y, current.Y));
            Width = isHorizontal ? Math.Abs(current.X - start.X) : LINE_THICKNESS;
            Height = isHorizontal ? LINE_THICKNESS : Math.Abs(current.Y - start.Y);
        }

        public StuffLine Clone()
        {
            return new StuffLine
            {
                LineState = LineState,
                LocX = Canvas.GetLeft(this),
                LocY = Canvas.GetTop(this),
                Width = Width,
                Height = Height,
            };
        }
    }
}
