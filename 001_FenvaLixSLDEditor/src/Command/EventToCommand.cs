/*
 * Links routed events to commands. Each static property initializer calls Register, which creates
 * an attached ICommand property named after the event and records the pair in _commands. Setting a
 * property on an element attaches the one shared _handler for that event. When the event fires,
 * _handler uses the event to find the property again, reads the element's command and runs it.
 * _commands and _handler must be declared above the property fields, because static initializers
 * run in text order and Register would otherwise find _commands null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace FenvaLix.SLDEditor.Command
{
    /// <summary>
    /// Attached properties named after routed events: cmd:EventToCommand.MouseDown="{Binding X}"
    /// runs command X on every MouseDown of the element, with the event args as the parameter.
    /// </summary>
    public static class EventToCommand
    {
        /// <summary>
        /// Maps each routed event to its attached property. _handler uses it from event to
        /// property, and OnCommandChanged scans it from property to event.
        /// </summary>
        private static readonly Dictionary<RoutedEvent, DependencyProperty> _commands = new Dictionary<RoutedEvent, DependencyProperty>();

        // The element the handler is attached to is the sender, so each element runs its own command.
        private static readonly RoutedEventHandler _handler = (s, e) => ((s as DependencyObject)?.GetValue(_commands[e.RoutedEvent]) as ICommand)?.Execute(e);

        /// <summary>
        /// Each event may appear only once here: a second Register for the same event would make
        /// Dictionary.Add throw while the type is being initialized.
        /// </summary>
        public static readonly DependencyProperty ClickProperty = Register(ButtonBase.ClickEvent);
        public static readonly DependencyProperty CheckedProperty = Register(ToggleButton.CheckedEvent);
        public static readonly DependencyProperty UncheckedProperty = Register(ToggleButton.UncheckedEvent);
        public static readonly DependencyProperty KeyDownProperty = Register(UIElement.KeyDownEvent);
        public static readonly DependencyProperty PreviewKeyDownProperty = Register(UIElement.PreviewKeyDownEvent);
        public static readonly DependencyProperty PreviewMouseDownProperty = Register(UIElement.PreviewMouseDownEvent);
        public static readonly DependencyProperty PreviewMouseUpProperty = Register(UIElement.PreviewMouseUpEvent);
        public static readonly DependencyProperty MouseDownProperty = Register(UIElement.MouseDownEvent);
        public static readonly DependencyProperty MouseUpProperty = Register(UIElement.MouseUpEvent);
        public static readonly DependencyProperty MouseMoveProperty = Register(UIElement.MouseMoveEvent);
        public static readonly DependencyProperty MouseLeaveProperty = Register(UIElement.MouseLeaveEvent);
        public static readonly DependencyProperty DropProperty = Register(UIElement.DropEvent);

        /// <summary>
        /// Setters only. A command set to null leaves the handler attached, and it then does
        /// nothing because GetValue returns null.
        /// </summary>
        public static void SetClick(UIElement element, ICommand value) => element.SetValue(ClickProperty, value);
        public static void SetChecked(UIElement element, ICommand value) => element.SetValue(CheckedProperty, value);
        public static void SetUnchecked(UIElement element, ICommand value) => element.SetValue(UncheckedProperty, value);
        public static void SetKeyDown(UIElement element, ICommand value) => element.SetValue(KeyDownProperty, value);
        public static void SetPreviewKeyDown(UIElement element, ICommand value) => element.SetValue(PreviewKeyDownProperty, value);
        public static void SetPreviewMouseDown(UIElement element, ICommand value) => element.SetValue(PreviewMouseDownProperty, value);
        public static void SetPreviewMouseUp(UIElement element, ICommand value) => element.SetValue(PreviewMouseUpProperty, value);
        public static void SetMouseDown(UIElement element, ICommand value) => element.SetValue(MouseDownProperty, value);
        public static void SetMouseUp(UIElement element, ICommand value) => element.SetValue(MouseUpProperty, value);
        public static void SetMouseMove(UIElement element, ICommand value) => element.SetValue(MouseMoveProperty, value);
        public static void SetMouseLeave(UIElement element, ICommand value) => element.SetValue(MouseLeaveProperty, value);
        public static void SetDrop(UIElement element, ICommand value) => element.SetValue(DropProperty, value);

        /// <summary>
        /// The property is named after the event, so ButtonBase.ClickEvent gives "Click". It is
        /// registered with no default command and calls OnCommandChanged on every change.
        /// </summary>
        private static DependencyProperty Register(RoutedEvent routedEvent)
        {
            var property = DependencyProperty.RegisterAttached(routedEvent.Name, typeof(ICommand), typeof(EventToCommand), new PropertyMetadata(null, OnCommandChanged));
            _commands.Add(routedEvent, property);
            return property;
        }

        /// <summary>
        /// The element must be a UIElement, or the cast throws. The command runs through Execute
        /// with the event args, and CanExecute is never consulted.
        /// </summary>
        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Finds the event by scanning the few entries for the property that changed.
            var routedEvent = _commands.First(f => f.Value == e.Property).Key;
            // Removing first keeps a single handler however often the command is set.
            ((UIElement)d).RemoveHandler(routedEvent, _handler);
            ((UIElement)d).AddHandler(routedEvent, _handler);
        }
    }
}
