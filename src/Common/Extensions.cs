/*
 * Extension methods that convert between System.Drawing Point/PointF and WPF System.Windows.Point,
 * so WPF vector subtraction and length can be applied to drawing points. Normalize divides a point
 * by a size and ScaleToPoint/ScaleToPointF multiply by it, so a point kept in normalized form can
 * be placed again on a canvas of any size.
 */
using System.Drawing;
using WPoint = System.Windows.Point;
using Point = System.Drawing.Point;
using PointF = System.Drawing.PointF;

namespace BlitzenPreview.Common
{
    public static class Extensions
    {
        /// <summary>
        /// Convert a System.Drawing.Point to a System.Windows.Point
        /// </summary>
        /// <param name="point">The point to convert</param>
        /// <returns></returns>
        public static WPoint ToWindowsPoint(this Point point)
        {
            return new WPoint(point.X, point.Y);
        }

        /// <summary>
        /// Convert a System.Drawing.PointF to a System.Windows.Point
        /// </summary>
        /// <param name="point">The point to convert</param>
        /// <returns></returns>
        public static WPoint ToWindowsPoint(this PointF pointF)
        {
            return new WPoint(pointF.X, pointF.Y);
        }

        /// <summary>
        /// Convert a System.Windows.Point to a System.Drawing.Point
        /// </summary>
        /// <param name="point">The point to convert</param>
        /// <returns></returns>
        public static Point ToDrawingPoint(this WPoint point)
        {
            // The int cast truncates toward zero rather than rounding, so 2.7 becomes 2 and -2.7
            // becomes -2.
            return new Point((int)point.X, (int)point.Y);
        }

        /// <summary>
        /// Convert a System.Windows.Point to a System.Drawing.PointF
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public static PointF ToDrawingPointF(this WPoint point)
        {
            // Narrowing double to float can drop precision for large or finely fractional
            // coordinates.
            return new PointF((float)point.X, (float)point.Y);
        }

        public static System.Windows.Vector Subtract(this Point X, Point Y)
        {
            // The result is the vector from Y to X, so (5,5).Subtract((2,1)) gives (3,4).
            return X.ToWindowsPoint() - Y.ToWindowsPoint();
        }
        public static System.Windows.Vector Subtract(this PointF X, PointF Y)
        {
            return X.ToWindowsPoint() - Y.ToWindowsPoint();
        }


        public static PointF Normalize(this PointF pointF, System.Drawing.Size scaleDimensions)
        {
            // A float divided by an int is float division, so a zero width or height yields
            // infinity or NaN rather than an exception.
            return new PointF(pointF.X / scaleDimensions.Width, pointF.Y / scaleDimensions.Height);
        }

        public static PointF Normalize(this Point point, System.Drawing.Size scaleDimensions) {
            // The casts avoid integer division, which would turn (50,50) over 200x100 into (0,0)
            // instead of (0.25,0.5).
            return new PointF((float)point.X / (float)scaleDimensions.Width, (float)point.Y / (float)scaleDimensions.Height);
        }

        public static double DistanceFrom(this Point start, Point end)
        {
           // This is the Euclidean length, so (0,0) to (3,4) gives 5, and swapping the arguments
           // gives the same value.
           return (end.ToWindowsPoint() - start.ToWindowsPoint()).Length;
        }
        public static double DistanceFrom(this PointF start, PointF end)
        {
            return (end.ToWindowsPoint() - start.ToWindowsPoint()).Length;
        }
        public static void DrawRectangle(this Graphics g, Pen pen, RectangleF rect) {
            // Graphics has no DrawRectangle overload taking a RectangleF, so this passes the four
            // float fields to the float overload.
            g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Used to scale a point this coresponds to items that are normalized.
        /// e.g. 25,25 * 200,200 = 5000,5000
        /// </summary>
        /// <param name="point"></param>
        /// <param name="scaleDimensions"></param>
        /// <returns></returns>
        public static PointF ScaleToPointF(this PointF point,System.Drawing.Size scaleDimensions) {
            // This reverses Normalize, so (0.25,0.5) with size 200x100 gives (50,50).
            return new PointF(point.X * scaleDimensions.Width, point.Y * scaleDimensions.Height);
        }

        /// <summary>
        /// Used to scale a point this coresponds to items that are normalized.
        /// e.g. 25,25 * 200,200 = 5000,5000
        /// </summary>
        /// <param name="point"></param>
        /// <param name="scaleDimensions"></param>
        /// <returns></returns>
        public static Point ScaleToPoint(this PointF point, System.Drawing.Size scaleDimensions) {
            // Each product is truncated toward zero, so (0.333,0) with width 100 gives X 33.
            return new Point((int)(point.X * scaleDimensions.Width), (int)(point.Y * scaleDimensions.Height));
        }



    }
}
