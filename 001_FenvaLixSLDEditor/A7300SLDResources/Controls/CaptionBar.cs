using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shell;

namespace A7300SLDResources.Controls
{
    /// <summary>
    /// Title and minimize, maximize and close buttons of a borderless window.
    /// </summary>
    public class CaptionBar : DockPanel
    {
        public const double BarHeight = 28;

        public CaptionBar(Window window)
        {
            Height = BarHeight;
            Background = Brushes.Gainsboro;
            // Added right to left: close, maximize/restore, minimize.
            AddButton("X", () => window.Close());
            AddButton("[ ]", () => window.WindowState = window.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized);
            AddButton("_", () => window.WindowState = WindowState.Minimized);

            var title = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(8, 0, 0, 0) };
            title.SetBinding(TextBlock.TextProperty, new Binding("Title") { Source = window });
            Children.Add(title);
        }

        private void AddButton(string text, Action click)
        {
            var button = new Button { Content = text, Width = 40, Background = Brushes.Transparent, BorderThickness = new Thickness(0) };
            // Buttons inside the caption area must opt out of the chrome to receive clicks.
            WindowChrome.SetIsHitTestVisibleInChrome(button, true);
            button.Click += (s, e) => click();
            SetDock(button, Dock.Right);
            Children.Add(button);
        }
    }
}
