using SharpMap.Api;
using SharpMap.Styles;

namespace SharpMap.Rendering.Thematics
{
    public static class ThemeFactory
    {
        /// <summary>
        /// A gradient theme over min to max on the colour blend, with the style as the pattern of
        /// its styles (sizes and number of classes are those of the legend, which shows the blend).
        /// </summary>
        public static ITheme CreateGradientTheme(string attribute, VectorStyle style, ColorBlend blend, float min, float max,
                                                 int sizeMin, int sizeMax, bool skipColors, bool skipSizes, int numberOfClasses)
        {
            return new GradientTheme(attribute, min, max, blend, style);
        }
    }
}
