/*
 * Geometry helpers for System.Drawing points and rectangles. They convert to WPF Point and Vector
 * through the Extensions class, do the vector arithmetic there, and convert the result back.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Media.Media3D;

namespace BlitzenPreview.Common {
	public static class BMath {
		/// <summary>
		/// Start is used as the corner as given, so an end left of or above start gives a negative
		/// size; for example, (5,5) to (2,8) gives width -3.
		/// </summary>
		public static RectangleF GetBoundsRectangleF(PointF start, PointF end) {
			SizeF s = new System.Drawing.SizeF(end.X - start.X, end.Y - start.Y);
			return new RectangleF(start, s);
		}

		public static RectangleF GetBoundsRectangleF(PointF start, PointF end, bool order) {
			RectangleF r = new RectangleF();
			// Takes the smaller coordinate as the corner and the absolute difference as the size,
			// so (5,5) and (2,8) give X 2, Y 5, width 3 and height 3.
			r.X = end.X > start.X ? start.X : end.X;
			r.Y = end.Y > start.Y ? start.Y : end.Y;
			r.Width = end.X > start.X ? (end.X - start.X) : start.X - end.X;
			r.Height = end.Y > start.Y ? (end.Y - start.Y) : start.Y - end.Y;
			return r;
		}
		/// <summary>
		/// Gets the point a distance from the end of a linesegment
		/// </summary>
		/// <param name="start">Point 1 of the segment</param>
		/// <param name="end">Point 2 of the segment</param>
		/// <param name="atDistance">The distance you want the PointF to be from the end of the segment</param>
		/// <returns></returns>
		public static Point PointOnLineAt(this Point start, Point end, double atDistance) {
			// v points from end toward start and is scaled to unit length, so start and end must
			// differ.
			System.Windows.Vector v = start.Subtract(end);
			v.Normalize();
			// Subtracting moves from start toward end: start (0,0), end (10,0) and distance 3 give
			// (3,0), and ToDrawingPoint then truncates the result.
			return (start.ToWindowsPoint() - (atDistance * v)).ToDrawingPoint();
		}
		/// <summary>
		/// Gets the point a distance from the end of a linesegment
		/// </summary>
		/// <param name="start">Point 1 of the segment</param>
		/// <param name="end">Point 2 of the segment</param>
		/// <param name="atDistance">The distance you want the PointF to be from the end of the segment</param>
		/// <returns></returns>
		public static PointF PointFOnLineAt(this PointF start, PointF end, double atDistance) {
			System.Windows.Vector v = start.Subtract(end);
			v.Normalize();
			// Same as PointOnLineAt, but the result keeps its fraction as a float instead of being
			// truncated.
			return (start.ToWindowsPoint() - (atDistance * v)).ToDrawingPointF();
		}
		public static System.Windows.Point GetWindowsPoint(System.Windows.Vector vector) {
			return new System.Windows.Point(vector.X, vector.Y);
		}
	}
}
