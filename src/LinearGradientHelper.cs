using System;
using System.Linq;
using System.Windows;

namespace PhotoBook
{
    /// <summary>
    /// Computes relative gradient start and end points from the line through (x, 0) and (0, y).
    /// </summary>
    static class LinearGradientHelper
    {
       
        /// <param name="fromCorner">corner from which to measure the distance (r1 + r2)</param>
        public static void ComputePoints(double controlWidth, double controlHeight,
                double x, double y, double r1, double r2, CornerOrigin fromCorner,
                out Point startPoint, out Point endPoint)
        {
            // (i, h) is the foot of the perpendicular from the corner to that line: i =
            // x·y²/(x²+y²), h = x²·y/(x²+y²). For x = y = 100, y1 = -1, l1 = 1, i = h = 50. y = 0
            // or x = 0 yields NaN or infinite points.
            double x1 = x;
            double y1 = -x1 / y;

            double l1 = -y1;
            double i = x1 / (1 - y1 * l1);
            double h = l1 * i;

            // compute the distance between this point and [0, 0], then scale
            // (i, h) proportionally to the specified radii
            double distToOrigin = Math.Sqrt(i * i + h * h);

            // Pushes the end point r1 + r2 further away from the corner along the same direction.
            // For (50, 50) and r1 + r2 = 10, dist = 70.71, so i2 = h2 ≈ 57.07.
            double i2 = i * (r1 + r2) / distToOrigin + i;
            double h2 = h * (r1 + r2) / distToOrigin + h;

            // this all assumes that the origin was the TopLeft corner, so mirror
            // the points relative to the specified corner
            switch (fromCorner)
            {
                case CornerOrigin.TopRight:
                    i = controlWidth - i;
                    i2 = controlWidth - i2;
                    break;
                case CornerOrigin.BottomLeft:
                    h = controlHeight - h;
                    h2 = controlHeight - h2;
                    break;
                case CornerOrigin.BottomRight:
                    i = controlWidth - i;
                    i2 = controlWidth - i2;
                    h = controlHeight - h;
                    h2 = controlHeight - h2;
                    break;
                default:
                    break;
            }

            // normalize the points based on the width/height (gradient points are relative)
            startPoint = new Point(i / controlWidth, h / controlHeight);
            endPoint = new Point(i2 / controlWidth, h2 / controlHeight);

        }

        /// <param name="fromCorner">corner from which to measure the distance (r1 + r2)</param>
        public static void ComputePointsFromTop(double controlWidth, double controlHeight,
                double x, double y, double r1, double r2, CornerOrigin fromCorner,
                out Point startPoint, out Point endPoint)
        {
            // Same construction as ComputePoints, except the end point moves r1 + r2 back towards
            // the corner instead of away from it.
            double x1 = x;
            double y1 = -x1 / y;

            double l1 = -y1;
            double i = x1 / (1 - y1 * l1);
            double h = l1 * i;

            // compute the distance between this point and [0, 0], then scale
            // (i, h) proportionally to the specified radii
            double distToOrigin = Math.Sqrt(i * i + h * h);

            double i2 = i - i * (r1 + r2) / distToOrigin;
            double h2 = h - h * (r1 + r2) / distToOrigin;

            // this all assumes that the origin was the TopLeft corner, so mirror
            // the points relative to the specified corner
            switch (fromCorner)
            {
                case CornerOrigin.TopRight:
                    i = controlWidth - i;
                    i2 = controlWidth - i2;
                    break;
                case CornerOrigin.BottomLeft:
                    h = controlHeight - h;
                    h2 = controlHeight - h2;
                    break;
                case CornerOrigin.BottomRight:
                    i = controlWidth - i;
                    i2 = controlWidth - i2;
                    h = controlHeight - h;
                    h2 = controlHeight - h2;
                    break;
                default:
                    break;
            }

            // normalize the points based on the width/height (gradient points are relative)
            startPoint = new Point(i / controlWidth, h / controlHeight);
            endPoint = new Point(i2 / controlWidth, h2 / controlHeight);
        }
    }
}
