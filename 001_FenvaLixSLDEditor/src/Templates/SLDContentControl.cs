/*
 * Wraps a cloned SLD component in a WPF content control on a canvas and keeps its canvas position,
 * rotation and size in step with the component's property notifications. Before a LocX, LocY or
 * Width change the old values are saved. After it, the control repositions itself and, when the
 * component's thumb flag is set, raises LocationChanged or WidthChanged with the deltas. The
 * bounds checks compare a proposed move or resize against the parent canvas's actual size. The
 * selection and main-focus dependency properties lift the last focused control above its siblings
 * and put it back when it loses focus.
 */
using FenvaLix.SLDEditor.GlobalResource;
using FenvaLix.SLDEditor.Models;
using A7300SLDResources.Util;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FenvaLix.SLDEditor.Templates
{
    public class SLDContentControl : ContentControl
    {
        public MenuType MenuState
        {
            get => (MenuType)GetValue(MenuStateProperty);
            set => SetValue(MenuStateProperty, value);
        }
        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        public bool IsMainFocused
        {
            get => (bool)GetValue(IsMainFocusedProperty);
            set => SetValue(IsMainFocusedProperty, value);
        }

        #region Property
        public AStuffComponent Ctrl 
        { get; set; }

        public ObservableCollection<ISettingElement> SettingItems 
        { get; set; }
        public event EventHandler<AStuffComponent> FocusChangedContentControl;
        #endregion


        public event EventHandler<Point> LocationChanged;
        public event EventHandler<(Point, Point)> WidthChanged;

        /// <summary>
        /// Component location saved just before LocX or LocY changes, or by GetInitPos; the
        /// location delta sent with both events is measured from it.
        /// </summary>
        private Point _beforePos = new Point();
        /// <summary>
        /// Width and height saved just before a Width change; WidthChange subtracts them to get the
        /// size delta.
        /// </summary>
        private Size _beforeWidth = new Size();

        /// <summary>
        /// Panel z-index to restore when main focus is lost; -1 means it has not been saved yet.
        /// </summary>
        public int ZIndex = -1;

        public SLDContentControl(AStuffComponent item)
        {
            // The control edits a clone, so moves and resizes made here do not touch the item
            // passed in; Line components get no visual object created.
            Ctrl = (AStuffComponent)(item as IComponentConfig).Clone();
            if(item.Category != MenuType.Line)
                InitSLDComponent();
            InitContentControl();
        }

        private void InitSLDComponent()
        {
            Ctrl.VisibleObject = (Ctrl as IComponentConfig).CreateContentControl();
        }

        public void LocationChange()
        {
            if(Ctrl.IsMoveThumb)
            {
                Ctrl.IsMoveThumb = false;
                // Example: with _beforePos at (10,20) and a new location of (15,20), the offset is
                // (5,0). The flag is cleared before the event is raised, so later moves made
                // without setting it only reposition the control.
                LocationChanged?.Invoke(this, (Point)Point.Subtract(new Point(Ctrl.LocX, Ctrl.LocY), _beforePos));
            }
            Canvas.SetLeft(this, Ctrl.LocX);
            Canvas.SetTop(this, Ctrl.LocY);
        }

        public void WidthChange()
        {
            //초기 설정이 아닐 때
            if(Ctrl.IsWidthThumb)
            {
                Ctrl.IsWidthThumb = false;
                // Sends the location offset together with a size delta built from this control's
                // Width and Height minus the saved values; only a Width notification leads here.
                WidthChanged?.Invoke(this, ((Point)Point.Subtract(new Point(Ctrl.LocX, Ctrl.LocY), _beforePos),
                    new Point(Width - _beforeWidth.Width, Height - _beforeWidth.Height)));
            }
        }

        public void AngleChanged()
        {
            // Each call replaces the transform with a new rotation by the component's full angle,
            // so angles are not added onto the previous rotation.
            RenderTransform = new RotateTransform(Ctrl.Angle);

            StuffSymbol symbol = Ctrl as StuffSymbol;
            if (symbol == null) return;
            // Only motor symbols also need their image updated after a rotation.
            if (symbol.Type == SymbolGroup.MOTOR)
                symbol.ChangeAngleToMotorImage();
        }

        #region Methods
        private void InitContentControl()
        {
            // If the SLD dictionary is not available, the style is left null and nothing is
            // thrown.
            Style = ResourceDic.GetResource(DictionaryType.SLD)?["SLDContentControlStyle"] as Style;
            Focusable = true;
            IsTabStop = false;
            this.SetBinding(Ctrl, "Width", WidthProperty);
            this.SetBinding(Ctrl, "Height", HeightProperty);
            this.SetBinding(Ctrl, "VisibleObject", ContentProperty);
            this.SetBinding(Ctrl, "MinWidth", MinWidthProperty);
            // Places the control at the component's starting location; the move event fires here
            // only if the move-thumb flag is already set.
            LocationChange();
            Panel.SetZIndex(this, Biz.ZindexHandler.TOP_LEVEL);
            // With a zero angle the default transform is kept.
            if(Ctrl.Angle != 0)
            {
                AngleChanged();
            }
            PreviewMouseDown += (senders, ee) =>
            {
                // In any other menu state, such as line drawing, a click does not select the
                // control.
                if (MenuState == MenuType.Normal)
                {
                    IsSelected = true;
                    FocusChangedContentControl?.Invoke(this, Ctrl);
                }
            };
            Ctrl.PropertyChanged += Ctrl_PropertyChanged;
            Ctrl.PropertyChanging += Ctrl_PropertyChanging;
        }

        /// <summary>
        /// pos is a proposed offset. Example: LocX 90, pos.X 20 and Width 50 on a canvas 150 wide
        /// give 160 &gt; 150, so the result is true.
        /// </summary>
        public bool IsOutofLocation(Point pos)
        {
            bool value = false;
            //예상 위치
            Point tmpLoc = new Point(Ctrl.LocX + pos.X, Ctrl.LocY + pos.Y);
            FrameworkElement tmpParents = Ctrl.ParentsCanvas as FrameworkElement;
            //캔버스 밖을 나갈 때
            if (tmpLoc.X < 0 || tmpLoc.Y < 0 ||
                tmpLoc.X + Ctrl.Width > tmpParents.ActualWidth ||
                tmpLoc.Y + Ctrl.Height > tmpParents.ActualHeight)
            {
                return true;
            }
            return value;
        }

        /// <summary>
        /// Takes an absolute location and size, not offsets.
        /// </summary>
        public bool IsOutofLocation(Point tmpLoc, Size tmpSize)
        {
            bool value = false;
            //규칙에 있는 최대 사이즈에 맞춰 들어가지 않도록 캔버스에서 벌어나지 않게 설정
            FrameworkElement tmpParents = Ctrl.ParentsCanvas as FrameworkElement;
            //캔버스 밖을 나갈 때
            if (tmpLoc.X < 0 || tmpLoc.Y < 0 ||
                tmpLoc.X + tmpSize.Width > tmpParents.ActualWidth ||
                tmpLoc.Y + tmpSize.Height > tmpParents.ActualHeight)
            {
                return true;
            }
            //Line의 음수가 다 0으로 수렴하는 경우
            else if (tmpLoc == new Point(0, 0) && tmpSize == new Size(0, 0))
                return true;
            return value;
        }

        /// <summary>
        /// Checks a combined move and resize; the projected size starts from this control's Width
        /// and Height, not the component's, and the deltas are added to it.
        /// </summary>
        public bool IsOutofSize(Point pos, Point size)
        {
            bool value = false;
            //예상 크기
            Point tmpLoc = new Point(Ctrl.LocX + pos.X, Ctrl.LocY + pos.Y);
            Point tmpSize = new Point(Width + size.X, Height + size.Y);
            FrameworkElement tmpParents = Ctrl.ParentsCanvas as FrameworkElement;
            //캔버스 밖을 나갈 때
            if (tmpLoc.X < 0 || tmpLoc.Y < 0 ||
                tmpLoc.X + tmpSize.X > tmpParents.ActualWidth ||
                tmpLoc.Y + tmpSize.Y > tmpParents.ActualHeight)
            {
                return true;
            }
            return value;
        }

        public void MoveContent(Point pos)
        {
            // When the component reports LocX or LocY changes, the handlers below reposition the
            // control; a zero X offset skips the LocX assignment entirely.
            if (Math.Abs(pos.X) > 0) Ctrl.LocX += pos.X;
            Ctrl.LocY += pos.Y;
        }

        public void ResizeContent(Point size)
        {
            // Only the Width notification is watched, so a change to Height alone raises no event
            // here.
            Ctrl.Width += size.X;
            Ctrl.Height += size.Y;
        }

        public void GetInitPos()
        {
            // Sets the saved position to where the control actually sits on the canvas, so the
            // next move delta is measured from there.
            _beforePos = new Point(Canvas.GetLeft(this), Canvas.GetTop(this));
        }

        #endregion

        #region Handler
        /// <summary>
        /// Runs before the value changes, so the saved values are the old ones that the
        /// after-change handler subtracts.
        /// </summary>
        private void Ctrl_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            switch(e.PropertyName)
            {
                case "LocX":
                case "LocY":
                    _beforePos = new Point(Ctrl.LocX, Ctrl.LocY);
                    break;
                case "Width":
                    // Both dimensions are saved on Width because Height has no case of its own.
                    _beforeWidth = new Size(Ctrl.Width, Ctrl.Height);
                    break;
            }
        }

        private void Ctrl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "LocX":
                case "LocY":
                    LocationChange();
                    break;
                case "Width":
                    WidthChange();
                    break;
                case "Angle":
                    AngleChanged();
                    break;
            }
        }

        #endregion

        #region DependencyProperty
        public static readonly DependencyProperty MenuStateProperty =
            DependencyProperty.Register(nameof(MenuState), typeof(MenuType), typeof(SLDContentControl),
                new FrameworkPropertyMetadata(MenuType.Normal));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(nameof(IsSelected), typeof(bool), typeof(SLDContentControl),
                new FrameworkPropertyMetadata(false, IsSelected_Changed));
        private static void IsSelected_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Deselecting also clears main focus, and that handler puts the saved z-index back.
            if(d is SLDContentControl tmp)
                if (!((bool)e.NewValue))
                {
                    tmp.IsMainFocused = false;
                }               
        }

        public static readonly DependencyProperty IsMainFocusedProperty =
            DependencyProperty.Register(nameof(IsMainFocused), typeof(bool), typeof(SLDContentControl),
                new FrameworkPropertyMetadata(false, IsMainFocused_Changed));
        private static void IsMainFocused_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e) //마지막 선택한 Component가 가장 상위에 보이도록
        {
            // Does nothing unless the component's parent canvas is an ItemsControl; its
            // ItemsSource is searched for sibling controls.
            if (d is SLDContentControl tmpSld)
                if (tmpSld.Ctrl.ParentsCanvas is ItemsControl tmpCanvas)
                {
                    // The first focus change saves the control's original z-index so it can be
                    // restored later.
                    if (tmpSld.ZIndex == -1) tmpSld.ZIndex = Panel.GetZIndex(tmpSld);

                    if (!((bool)e.NewValue))
                    {
                        Panel.SetZIndex(tmpSld, tmpSld.ZIndex);
                    }
                    else
                    {
                        // DefaultIfEmpty yields a single null when there are no other controls,
                        // which maps to 1, so a lone control gets z-index 2; otherwise, with
                        // others at 9 (stored, or never focused and still at their panel z-index),
                        // it gets 10.
                        int maxValue = tmpCanvas.ItemsSource.OfType<SLDContentControl>()?.Where(f => f != tmpSld)?.DefaultIfEmpty()
                            .Max(f => f == null ? 1 : f.ZIndex == -1 ? Panel.GetZIndex(f) : f.ZIndex) ?? 1;
                        Panel.SetZIndex(tmpSld, maxValue + 1);
                    }
                }
        }
        #endregion
    }
}
