/*
 * Recolors a DrawingImage with the foreground brush passed as the converter parameter. It clones
 * the image, walks every nested drawing through GetChildren, and replaces solid fills, strokes and
 * glyph brushes that are black, white or one fixed dark color. A value that is not a DrawingImage,
 * or a parameter that is not a SolidColorBrush, is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace FenvaLix.SLDEditor.Converters
{
    public class ReverseScaleConverter : IValueConverter
    {
        #region ?void? Conversion
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DrawingImage baseImage))
                return value;
            if (!(parameter is SolidColorBrush foreground))
                return value;
            // All edits go to the clone, so the source image, which may be a shared or frozen
            // resource, keeps its colors.
            DrawingImage copyImage = baseImage.Clone();
            // Brushes of exactly this color are swapped along with pure black and pure white ones.
            var clrCode = Color.FromArgb(255, 35, 24, 21);

            foreach (object drawing in GetChildren(copyImage.Drawing))
            {
                switch (drawing)
                {
                    case GeometryDrawing geoDrawing:
                        if(isMatchedColor(geoDrawing.Brush, clrCode))
                            geoDrawing.Brush = foreground;
                        break;
                    // GetChildren yields pens as separate items, so a geometry's stroke is matched
                    // and recolored apart from its fill.
                    case Pen pen:
                        if (isMatchedColor(pen.Brush, clrCode))
                            pen.Brush = foreground;
                        break;
                    case GlyphRunDrawing glyphRunDrawing:
                        if(isMatchedColor(glyphRunDrawing.ForegroundBrush, clrCode))
                            glyphRunDrawing.ForegroundBrush = foreground;
                        break;
                    // Only the three kinds that GetChildren yields reach this switch, so this
                    // branch just skips.
                    default:
                        continue;
                }
            }
            return copyImage;
        }

        /// <summary>
        /// Compares colors exactly, with no tolerance, so a near-black brush is not replaced.
        /// Gradient, image or null brushes never match and keep their color.
        /// </summary>
        private bool isMatchedColor(Brush brush, Color color)
        {
            if (!(brush is SolidColorBrush solidColorBr))
                return false;
            else if(solidColorBr.Color == color)
                return true;
            else if(solidColorBr.Color == Colors.Black)
                return true;
            else if(solidColorBr.Color == Colors.White)
                return true;
            else return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();


        #region 取得圖像裡面的資訊
        /// <summary>
        /// Walks the drawing depth-first and lazily, expanding groups recursively. Each
        /// GeometryDrawing yields its Pen, when one is set, before yielding itself, and other
        /// drawing kinds, such as image or video drawings, yield nothing.
        /// </summary>
        public IEnumerable<object> GetChildren(Drawing drawing)
        {
            switch (drawing)
            {
                case DrawingGroup drawingGroup:
                    foreach (Drawing child in drawingGroup.Children)
                    {
                        foreach (var nestedChild in GetChildren(child))
                            yield return nestedChild;
                    }
                    break;
                case GeometryDrawing geometryDrawing:
                    if (geometryDrawing.Pen != null)
                        yield return geometryDrawing.Pen;
                    yield return geometryDrawing;
                    break;
                case GlyphRunDrawing glyphRunDrawing:
                    yield return glyphRunDrawing;
                    break;
                default:
                    yield break;
            }
        }

        #endregion 取得圖像裡面的資訊
        #endregion ?void? Conversion
    }
}
