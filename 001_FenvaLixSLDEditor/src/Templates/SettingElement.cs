using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using FenvaLix.SLDEditor.Converters.MultiSetting;
using FenvaLix.SLDEditor.Models;

namespace FenvaLix.SLDEditor.Templates
{
    /// <summary>
    /// A row of the properties panel: a header and one editor whose property is bound, through a
    /// MultiSetting converter, to the same property of every selected component. Rows are
    /// ListViewItems, so the panel's ListView takes them as their own containers and can drop
    /// them and show them again as the selection moves. Focus entering a row sends "Edit" (the
    /// canvas keys then leave the editor alone); leaving it ends the edit.
    /// </summary>
    public abstract class SettingElement : ListViewItem, ISettingElement
    {
        private readonly string _path;
        private readonly DependencyProperty _property;
        private readonly IMultiValueConverter _converter;
        private readonly UpdateSourceTrigger _trigger;
        protected readonly MessageExtention MessageEx = new MessageExtention();

        public string Header { get; }

        protected SettingElement(string header, string path, Control editor, DependencyProperty property, IMultiValueConverter converter, UpdateSourceTrigger trigger)
        {
            Header = header;
            Content = editor;
            _path = path;
            _property = property;
            _converter = converter;
            _trigger = trigger;
            IsKeyboardFocusWithinChanged += (s, e) =>
            {
                if ((bool)e.NewValue)
                    BeginEdit();
                else
                    EndEdit();
            };
        }

        public virtual void SetBindingSelectedItem(List<SLDContentControl> selected)
        {
            // ConverterParameter tells ConvertBack how many items to write to.
            MultiBinding mb = new MultiBinding() { Converter = _converter, ConverterParameter = selected.Count, Mode = BindingMode.TwoWay, UpdateSourceTrigger = _trigger };
            selected.ForEach(f => mb.Bindings.Add(new Binding(_path) { Source = f.Ctrl }));
            BindingOperations.SetBinding((DependencyObject)Content, _property, mb);
        }

        protected virtual void BeginEdit() => MessageEx.SendEditMessage();
        protected virtual void EndEdit() => MessageEx.SendNotChangedMessage();

        /// <summary>
        /// The rows of one component, by its kind; every kind gets its position.
        /// </summary>
        public static ObservableCollection<ISettingElement> CreateSettingItems(AStuffComponent ctrl)
        {
            ObservableCollection<ISettingElement> items = new ObservableCollection<ISettingElement>();
            switch (ctrl)
            {
                case StuffSymbol symbol:
                    // Only breakers and switches show a status point of the meter.
                    if (symbol.Type == SymbolGroup.CB || symbol.Type == SymbolGroup.SW)
                        items.Add(new SettingChoice("Status", nameof(symbol.AddressKey), KeyValueCollector.GetEnumKeyVale<SymbolKey>(EnumGroups.ToDisplayString), "Value", "Key", new ObjectToObjectMultiConverter()));
                    break;
                case StuffLabel label:
                    items.Add(new SettingText("Text", nameof(label.Text), new StringToStringMultiConverter()));
                    // No value path: the selected pair itself is the value the converter reads.
                    items.Add(new SettingChoice("Color", nameof(label.Foreground), KeyValueCollector.GetColorItem(), "Key", null, new ColorToColorMultiConverter()));
                    break;
                case StuffDataLabel data:
                    items.Add(new SettingChoice("Value", nameof(data.LabelKey), KeyValueCollector.GetEnumKeyVale<LabelKey>(EnumGroups.ToDisplayString), "Value", "Key", new ObjectToObjectMultiConverter()));
                    break;
            }
            items.Add(new SettingText("X", nameof(ctrl.LocX), new DoubleToStringMultiConverter()));
            items.Add(new SettingText("Y", nameof(ctrl.LocY), new DoubleToStringMultiConverter()));
            return items;
        }
    }

    /// <summary>
    /// A text or number row (the converter decides). The text reaches the items only when the edit
    /// ends; then "Complete" records one undo state, or "NotChanged" if the text is the same.
    /// </summary>
    public class SettingText : SettingElement
    {
        private string _before;     // text when the edit began; null while no edit is open

        public SettingText(string header, string path, IMultiValueConverter converter)
            : base(header, path, new TextBox(), TextBox.TextProperty, converter, UpdateSourceTrigger.Explicit)
        {
        }

        public override void SetBindingSelectedItem(List<SLDContentControl> selected)
        {
            // An open edit goes to the items it was typed for, before the box shows others.
            EndEdit();
            base.SetBindingSelectedItem(selected);
        }

        protected override void BeginEdit()
        {
            _before = ((TextBox)Content).Text;
            base.BeginEdit();
        }

        protected override void EndEdit()
        {
            if (_before == null)
                return;
            TextBox tb = (TextBox)Content;
            bool changed = tb.Text != _before;
            _before = null;
            if (!changed)
            {
                base.EndEdit();
                return;
            }
            BindingOperations.GetMultiBindingExpression(tb, TextBox.TextProperty)?.UpdateSource();
            MessageEx.SendActionCompleteMessage();
        }
    }

    /// <summary>
    /// A choice row (an enum key or a colour). The change itself is reported as "Complete" by
    /// SettingModel, from the combo box's SelectionChanged.
    /// </summary>
    public class SettingChoice : SettingElement
    {
        public SettingChoice(string header, string path, IEnumerable items, string displayPath, string valuePath, IMultiValueConverter converter)
            : base(header, path, new ComboBox() { ItemsSource = items, DisplayMemberPath = displayPath, SelectedValuePath = valuePath }, Selector.SelectedValueProperty, converter, UpdateSourceTrigger.PropertyChanged)
        {
        }
    }
}
