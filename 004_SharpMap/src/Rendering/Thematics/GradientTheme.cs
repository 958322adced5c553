/*
 * Turns a number into a fill colour by scaling it linearly from the Min..Max range onto a
 * ColorBlend. It then hands out copies of a template VectorStyle that carry that colour as a solid
 * brush. A feature that is a point value is coloured by its own value; any other feature is
 * coloured by its named attribute, converted to double.
 */
using System;
using System.Drawing;
using DelftTools.Utils.Collections.Generic;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using SharpMap.Api;
using SharpMap.Styles;

namespace SharpMap.Rendering.Thematics
{
    /// <summary>
    /// Colours values by where they lie between Min and Max on a colour blend; a feature by its
    /// attribute AttributeName (a sample by its value).
    /// </summary>
    public class GradientTheme : ITheme
    {
        public GradientTheme(string attributeName, double min, double max, ColorBlend fillColorBlend, VectorStyle style)
        {
            AttributeName = attributeName;
            Min = min;
            Max = max;
            FillColorBlend = fillColorBlend;
            Style = style;
            ThemeItems = new EventedList<IThemeItem>();
        }

        public string AttributeName { get; private set; }

        public double Min { get; private set; }

        public double Max { get; private set; }

        public ColorBlend FillColorBlend { get; private set; }

        /// <summary>The style the fill colour is put into.</summary>
        public VectorStyle Style { get; private set; }

        public IEventedList<IThemeItem> ThemeItems { get; set; }

        public Color GetFillColor<T>(T value) where T : IComparable
        {
            var number = Convert.ToDouble(value);
            // GetColor clamps the fraction to 0..1. For example, Min 0, Max 8 and value 2 give
            // 0.25, which on Rainbow5 lands exactly on yellow. When Max is not above Min, every
            // value gets the blend's first colour.
            return FillColorBlend.GetColor(Max > Min ? (float)((number - Min) / (Max - Min)) : 0f);
        }

        public IStyle GetStyle<T>(T value) where T : IComparable<T>, IComparable
        {
            // Cloning leaves the shared template untouched, so each call returns its own style and
            // brush.
            var style = (VectorStyle)Style.Clone();
            style.Fill = new SolidBrush(GetFillColor(value));
            return style;
        }

        public IStyle GetStyle(IFeature feature)
        {
            var sample = feature as IPointValue;
            return GetStyle(sample != null ? sample.Value : Convert.ToDouble(feature.Attributes[AttributeName]));
        }

        /// <summary>
        /// Changes only the range used by later colour lookups; styles already returned keep their
        /// colours.
        /// </summary>
        public void ScaleTo(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public object Clone()
        {
            // The copy shares the blend but gets a cloned style, and its ThemeItems starts as a
            // new empty list.
            return new GradientTheme(AttributeName, Min, Max, FillColorBlend, (VectorStyle)Style.Clone());
        }
    }
}
