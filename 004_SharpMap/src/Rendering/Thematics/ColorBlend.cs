using System;
using System.Drawing;

namespace SharpMap.Rendering.Thematics
{
    /// <summary>Colours at positions from 0 to 1, with the colours in between interpolated.</summary>
    public class ColorBlend
    {
        public ColorBlend(Color[] colors, float[] positions)
        {
            Colors = colors;
            Positions = positions;
        }

        public Color[] Colors { get; private set; }

        public float[] Positions { get; private set; }

        /// <summary>Red, yellow, green, cyan and blue, evenly spread.</summary>
        public static ColorBlend Rainbow5
        {
            get { return new ColorBlend(new[] { Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue }, new[] { 0f, 0.25f, 0.5f, 0.75f, 1f }); }
        }

        /// <summary>The colour at the position, clamped to 0..1.</summary>
        public Color GetColor(float position)
        {
            position = Math.Max(0, Math.Min(1, position));
            var i = 1;
            while (i < Positions.Length - 1 && Positions[i] < position)
            {
                i++;
            }
            var fraction = (position - Positions[i - 1]) / (Positions[i] - Positions[i - 1]);
            Func<int, int, int> mix = (a, b) => (int)Math.Round(a + (b - a) * fraction);
            Color from = Colors[i - 1], to = Colors[i];
            return Color.FromArgb(mix(from.A, to.A), mix(from.R, to.R), mix(from.G, to.G), mix(from.B, to.B));
        }
    }
}
