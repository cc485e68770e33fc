using System.Windows;
using System.Windows.Controls;
using System.Windows.Shell;

using A7300SLDResources.Controls;

namespace A7300SLDResources.Templates
{
    /// <summary>
    /// Replaces the system frame of a window with a caption bar of its own.
    /// </summary>
    public static class BorderlessDecoratorExtention
    {
        /// <summary>
        /// The window's Content must be a DockPanel; the caption bar is docked on top of it, so the
        /// content stays a DockPanel (the palette drag looks up its adorner layer there).
        /// </summary>
        public static void InitializeBorderless(Window window)
        {
            window.WindowStyle = WindowStyle.None;
            // The top CaptionHeight pixels drag the window; the border keeps it resizable.
            WindowChrome.SetWindowChrome(window, new WindowChrome { CaptionHeight = CaptionBar.BarHeight, ResizeBorderThickness = new Thickness(4), GlassFrameThickness = new Thickness(0) });

            var root = (DockPanel)window.Content;
            var caption = new CaptionBar(window);
            DockPanel.SetDock(caption, Dock.Top);
            root.Children.Insert(0, caption);
        }
    }
}
