/*
 * Base model for a component placed on the single-line drawing canvas. It holds the component's
 * name parts, category, size, position, stacking order and angle as observable properties for
 * binding. Once ParentsCanvas is set, the size and position setters check each change against the
 * canvas through LimitHandler, and keep the old value when the check reports an overflow. Only the
 * start and end corners go to XML, as "x,y" text attributes that convert to and from LocX/LocY and
 * Width/Height. ChangeCreateLocation pulls a newly placed component back inside its canvas.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FenvaLix.SLDEditor.Biz;
using FenvaLix.SLDEditor.Models.Stuffs;
using FenvaLix.SLDEditor.Templates;
using Microsoft.Toolkit.Mvvm.ComponentModel;

namespace FenvaLix.SLDEditor.Models
{
    /// <summary>
    /// Lets XmlSerializer read and write StuffLine and StuffSymbol objects wherever this base type
    /// is declared, such as in a collection of components.
    /// </summary>
    [System.Xml.Serialization.XmlInclude(typeof(StuffLine))]
    [System.Xml.Serialization.XmlInclude(typeof(StuffSymbol))]
    public abstract class AStuffComponent : ObservableObject
    {
        private ImageTextButton _content;
        private string _orignName;
        private int _seq;
        private MenuType _category;
        private double _width;
        private double _height;
        private double _minWidth;

        private double _locX;
        private double _locY;
        private int _zIndex;
        private double _angle;

        /// <summary>
        /// Typed as object. A non-null value turns on the limit checks in Width, Height, LocX and
        /// LocY, and ChangeCreateLocation reads it as an ItemsControl.
        /// </summary>
        private object _parentsCanvas;
        private object _visibleObject;
        private bool _guidenceVisible;

        #region Moveable
        [System.Xml.Serialization.XmlIgnore]
        public bool IsMoveThumb { get; set; } = false;
        [System.Xml.Serialization.XmlIgnore]
        public bool IsWidthThumb { get; set; } = false;
        [System.Xml.Serialization.XmlIgnore]
        public bool IsRedoUndoChanging { get; set; } = false;
        #endregion

        #region Fixed
        [System.Xml.Serialization.XmlIgnore]
        public double LatticeMoveSize { get; set; } = 10;
        #endregion

        #region Internal Cross
        [System.Xml.Serialization.XmlIgnore]
        public MessageExtention MessageEx { get; set; }
        #endregion

        #region Events
        [System.Xml.Serialization.XmlIgnore]
        public ImageTextButton Content
        {
            get { return _content; }
            set { SetProperty(ref _content, value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string OrignName
        {
            get { return _orignName; }
            set { SetProperty(ref _orignName, value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public int Seq
        {
            get { return _seq; }
            set
            {
                SetProperty(ref _seq, value);
                // Name is built from OrignName and Seq, so a Seq change also announces Name; for
                // example, OrignName "CB" with Seq 3 gives "CB3".
                OnPropertyChanged("Name");
            }
        }


        [System.Xml.Serialization.XmlIgnore]
        public string Name => $"{OrignName}{Seq}";

        [System.Xml.Serialization.XmlIgnore]
        public MenuType Category
        {
            get { return _category; }
            set { SetProperty(ref _category, value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public double Width
        {
            get { return _width; }
            set
            {
                // Values under MinWidth are raised to it before the limit check, so with MinWidth
                // 20 a request of 5 becomes 20; Height has no such floor.
                var nvalue = value < _minWidth ? _minWidth : value;
                var oValue = _width;
                if (ParentsCanvas != null)
                {
                    // When the check reports the new width over the limit, the width stays as it
                    // was, and SetProperty then sees an equal value and raises no change.
                    nvalue = LimitHandler.LeftWidthOverLimit(this, nvalue, false) ? oValue : nvalue;
                }
                SetProperty(ref _width, nvalue);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public double Height
        {
            get { return _height; }
            set
            {
                var nvalue = value;
                var oValue = _height;
                if (ParentsCanvas != null)
                {
                    nvalue = LimitHandler.TopHeightOverLimit(this, nvalue, false) ? oValue : nvalue;
                }
                SetProperty(ref _height, nvalue);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public double MinWidth
        {
            get { return _minWidth; }
            set { SetProperty(ref _minWidth, value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public double LocX
        {
            get { return _locX; }
            set
            {
                var nvalue = value;
                var oValue = _locX;
                if (ParentsCanvas != null)
                {
                    nvalue = LimitHandler.LeftWidthOverLimit(this, nvalue, true) ? oValue : nvalue;
                }
                SetProperty(ref _locX, nvalue);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public double LocY
        {
            get { return _locY; }
            set
            {
                var nvalue = value;
                var oValue = _locY;
                if (ParentsCanvas != null)
                {
                    nvalue = LimitHandler.TopHeightOverLimit(this, nvalue, true) ? oValue : nvalue;
                }
                SetProperty(ref _locY, nvalue);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public int ZIndex
        {
            get { return _zIndex; }
            set { SetProperty(ref _zIndex, value); }
        }

        /// <summary>
        /// Text form of the top-left corner as "x,y". The setter sends each part through LocX and
        /// LocY, so a part that does not parse becomes 0 and the limit checks still apply.
        /// </summary>
        private string _startPos
        {
            get => $"{LocX},{LocY}";
            set
            {
                if (value == null) return;

                var strs = value.Split(',');
                LocX = double.TryParse(strs[0], out var x) ? x : 0;
                LocY = double.TryParse(strs[1], out var y) ? y : 0;
            }
        }

        [System.Xml.Serialization.XmlAttribute("startPos")]
        public string StartPos
        {
            get => _startPos;
            set
            {
                // The text is compared before and after, so StartPos is announced only when the
                // position really moved; LocX and LocY raise their own notifications during the
                // assignment.
                var bef = _startPos;
                _startPos = value;
                if (_startPos != bef) OnPropertyChanged("StartPos");
            }
        }

        private string _endPos
        {
            // Text form of the bottom-right corner. The setter turns it back into a size relative
            // to the current LocX and LocY, so the start position must already be applied. For
            // example, with LocX 10 and LocY 20, "110,70" gives Width 100 and Height 50, while a
            // part that does not parse gives a size of 0.
            get => $"{LocX + Width},{LocY + Height}";
            set
            {
                if (value == null) return;

                var strs = value.Split(',');
                Width = double.TryParse(strs[0], out var x) ? x - LocX : 0;
                Height = double.TryParse(strs[1], out var y) ? y - LocY : 0;

            }
        }

        [System.Xml.Serialization.XmlAttribute("endPos")]
        public string EndPos
        {
            get => _endPos;
            set
            {
                var bef = _endPos;
                _endPos = value;
                if (_endPos != bef) OnPropertyChanged("EndPos");
            }
        }


        [System.Xml.Serialization.XmlIgnore]
        public double Angle
        {
            get { return _angle; }
            set { SetProperty(ref _angle, value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public object ParentsCanvas
        {
            get { return _parentsCanvas; }
            set { SetProperty(ref _parentsCanvas, value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public object VisibleObject
        {
            get { return _visibleObject; }
            set { SetProperty(ref _visibleObject, value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool GuidanceVisible
        {
            get { return _guidenceVisible; }
            set { SetProperty(ref _guidenceVisible, value); }
        }
        #endregion

        #region Constructor
        public AStuffComponent()
        {
            MessageEx = new MessageExtention();
        }

        /// <summary>
        /// Each kind overrides this with a copy of its own kind and state (IComponentConfig.Clone).
        /// This body makes a StuffLine; properties not listed here, such as ZIndex, keep their
        /// defaults.
        /// </summary>
        public virtual object Clone()
        {
            StuffLine clone = new StuffLine();

            clone.Content = this.Content;
            clone.OrignName = this.OrignName;
            clone.Seq = this.Seq;
            clone.Category = this.Category;
            // The sizes and positions are copied while the clone's ParentsCanvas is still unset,
            // so no limit check runs. MinWidth is copied after Width, so the Width clamp uses the
            // clone's starting minimum.
            clone.Width = this.Width;
            clone.Height = this.Height;
            clone.MinWidth = this.MinWidth;
            clone.LocX = this.LocX;
            clone.LocY = this.LocY;
            clone.Angle = this.Angle;
            // These are object references, so the clone points at the same canvas and visible
            // object as the source.
            clone.ParentsCanvas = this.ParentsCanvas;
            clone.VisibleObject = this.VisibleObject;
            return clone;
        }

        /// <summary>
        /// Expects ParentsCanvas to be an ItemsControl. Negative coordinates go to 0, and then an
        /// overflow on the right or bottom shifts the component back by the excess: on a 500-wide
        /// canvas, LocX 450 with Width 100 becomes 400. Each assignment goes through the LocX/LocY
        /// setters, so the limit check can still keep the old value.
        /// </summary>
        public void ChangeCreateLocation()
        {
            if (LocX < 0) LocX = 0;
            if (LocY < 0) LocY = 0;
            if (LocX + Width > (ParentsCanvas as ItemsControl).Width) LocX -= (LocX + Width - (ParentsCanvas as ItemsControl).Width);
            if (LocY + Height > (ParentsCanvas as ItemsControl).Height) LocY -= (LocY + Height - (ParentsCanvas as ItemsControl).Height);
        }
        #endregion
    }
}
