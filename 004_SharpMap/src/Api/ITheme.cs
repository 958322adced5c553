using System;
using System.Drawing;
using DelftTools.Utils.Collections.Generic;
using GeoAPI.Extensions.Feature;

namespace SharpMap.Api
{
    /// <summary>How values or features are drawn: their style and fill colour.</summary>
    public interface ITheme : ICloneable
    {
        string AttributeName { get; }

        IEventedList<IThemeItem> ThemeItems { get; set; }

        IStyle GetStyle(IFeature feature);

        IStyle GetStyle<T>(T value) where T : IComparable<T>, IComparable;

        Color GetFillColor<T>(T value) where T : IComparable;

        /// <summary>Spreads the theme over the range from min to max.</summary>
        void ScaleTo(double min, double max);
    }
}
