/*
 * Colour helpers: getFColor blends from white towards a colour by factor f, and getRandomColor
 * picks random channels.
 */
using System;
using System.Windows.Media;

namespace Tierrai
{
    class Util
    {
        private static Random rand = new Random();

        public static Color getFColor(Color color, double f)
        {
            // Each channel's distance from white is scaled by f and capped at full, so f = 0 gives
            // white and f = 1 the colour itself.
            double R = (1.0 - (color.R / 255.0)) * f;
            double G = (1.0 - (color.G / 255.0)) * f;
            double B = (1.0 - (color.B / 255.0)) * f;
            if (R > 1) { R = 1; }
            if (G > 1) { G = 1; }
            if (B > 1) { B = 1; }
            return Color.FromRgb((byte)((1.0-R) * 255), (byte)((1.0 - G) * 255), (byte)((1.0 - B) * 255));

        }

        public static Color getRandomColor()
        {
            // Channels range from 0 to 254, since NextDouble stays below 1.
            double R = rand.NextDouble();
            double G = rand.NextDouble();
            double B = rand.NextDouble();

            return Color.FromRgb((byte)(R * 255), (byte)(G * 255), (byte)(B * 255));
        }

    }
}
