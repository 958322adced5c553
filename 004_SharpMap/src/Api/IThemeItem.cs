using System;
using System.Drawing;

namespace SharpMap.Api
{
    /// <summary>One entry of a theme's legend.</summary>
    public interface IThemeItem : ICloneable, IComparable
    {
        string Label { get; set; }

        IStyle Style { get; set; }

        Bitmap Symbol { get; set; }

        string Range { get; }
    }
}
