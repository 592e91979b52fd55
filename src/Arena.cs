/*
 * Lays units out on a ring drawn on a canvas. initDraw must run first in each frame to store the
 * canvas, size units from its diagonal and zero the per-position counts; drawUnit then places each
 * unit, stacking units that share a position inward.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace Tierrai
{
    class Arena
    {
        static Canvas canvas;
        /// <summary>
        /// Number of units already drawn at each ring position in the current frame; initDraw
        /// zeroes it.
        /// </summary>
        static int[] occupation = new int[Definitions.arenaSize];

        public static double unitSize = 1;

        public static void initDraw(Canvas canvas0)
        {
            canvas = canvas0;
            // Unit size is 4% of the canvas diagonal, e.g. an 800 by 600 canvas gives 1000 * 0.04
            // = 40.
            unitSize = Math.Sqrt(Math.Pow(canvas.ActualWidth, 2) + Math.Pow(canvas.ActualHeight, 2)) * 0.04;
            for (int i = 0; i < occupation.Length; i++)
            {
                occupation[i] = 0;
            }
            canvas.Children.Clear();
        }


        public static void drawUnit(Unit unit)
        {
            int position = unit.position;
            if (position < 0)
            {
                position += Definitions.arenaSize;
                unit.position = position;
            }
            if(position >= Definitions.arenaSize)
            {
                position -= Definitions.arenaSize;
                unit.position = position;
            }

            // The count before incrementing is the stack depth, so the first unit at a position
            // gets depth 0.
            int vpos = occupation[position]++;
            unit.drawPosition = getDrawPosition(position, vpos);

            unit.draw(canvas);
        }

        /// <summary>
        /// Position 0 maps to top centre and position 250 of 1000 to the right edge, so positions
        /// run clockwise; each stack level shrinks the radius by 15%.
        /// </summary>
        public static Point getDrawPosition(int hpos, int vpos)
        {
            //horizontal position, convert to radians
            double angle = (0.5 - (double)hpos / Definitions.arenaSize) * 2.0 * Math.PI;

            double size = 1.0 - vpos * 0.15;

            double x = 0.5 + 0.45 * Math.Sin(angle) * size;
            double y = 0.5 + 0.45 * Math.Cos(angle) * size;

            //convert to canvas
            return new Point(x * canvas.ActualWidth, y * canvas.ActualHeight);

            
        }

    }
}
