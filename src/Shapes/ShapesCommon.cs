/*
 * Geometry helpers for shapes: rectangles and squares from two corner points, a point on a circle,
 * and evenly spaced round bulbs along a line segment. The bulb helpers either add every bulb to
 * one GraphicsPath or rotate them across a dictionary of paths, returning the next index so later
 * segments continue the same rotation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using BlitzenPreview.Common;

namespace BlitzenPreview.Shapes
{
	static class ShapesCommon
	{
		/// <summary>
		/// Both sides take the smaller absolute side. With start (10, 10) and end (4, 30) the
		/// unordered rectangle is -6 by 20, giving a 6 by 6 square whose X becomes 10 - 6 = 4 so it
		/// still ends at the start point; Y stays 10.
		/// </summary>
		public static RectangleF GetSquare(PointF start, PointF end, bool orderHorizontal = false)
		{
			var r = GetRectF(start, end, orderHorizontal);
			if (Math.Abs(r.Width) < Math.Abs(r.Height)) {
				r.Height = r.Width = Math.Abs(r.Width);
			}
			else {
				r.Width = r.Height = Math.Abs(r.Height);
			}
			if (end.X < start.X) {
				r.X = start.X - r.Width;
			}
			if (!orderHorizontal && end.Y < start.Y) {
				r.Y = start.Y - r.Height;
			}
			return r;
		}

		public static RectangleF GetSquare(RectangleF rect)
		{
			if (Math.Abs(rect.Width) < Math.Abs(rect.Height)) {
				rect.Height = rect.Width;
			}
			else {
				rect.Width = rect.Height;
			}
			return rect;
		}

		/// <summary>
		/// With order set the result has its top-left corner and non-negative size; otherwise start
		/// is the corner and the size may be negative.
		/// </summary>
		public static RectangleF GetRectF(PointF start, PointF end, bool order = false)
		{
			if (order) {
				return new RectangleF() {
					X = start.X < end.X ? start.X : end.X,
					Y = start.Y < end.Y ? start.Y : end.Y,
					Width = Math.Abs(end.X - start.X),
					Height = Math.Abs(end.Y - start.Y)
				};
			}
			var s = new SizeF(end.X - start.X, end.Y - start.Y);
			return new RectangleF(start, s);
		}

		/// <summary>
		/// Angle is in degrees; 0 gives (origin.X + radius, origin.Y).
		/// </summary>
		public static PointF PointOnCircle(float radius, PointF origin, double angle)
		{
			float x = (float)(radius * Math.Cos(angle * Math.PI / 180) + origin.X);
			float y = (float)(radius * Math.Sin(angle * Math.PI / 180) + origin.Y);
			return new PointF(x, y);
		}

		/// <summary>
		/// Bulb count is how many size-plus-separation steps fit after the first bulb, then the gap
		/// is stretched so end bulbs sit half a bulb in from each end. Length 100, size 10,
		/// separation 5: 90 / 15 = 6 bulbs, gap 90 / 5 - 10 = 8, centres at 5, 23, 41, 59, 77, 95.
		/// A line too short for any bulb returns the index unchanged.
		/// </summary>
		public static int RenderLineBulbs(Dictionary<int, GraphicsPath> paths, Point start, Point end, int bulbSize, int separation, int bulbIndex = 0)
		{
			double lineLength = start.DistanceFrom(end);
			Point temp;
			int[] pathIndices = paths.Keys.ToArray();
			int numBulbs = (int)((lineLength - bulbSize) / (bulbSize + separation));
			if (numBulbs == 0)
				return bulbIndex;

			double radAdjust = ((lineLength - bulbSize) / (numBulbs - 1)) - bulbSize;

			double at = bulbSize / 2.0;
			while (at < lineLength) {
				temp = start.PointOnLineAt(end, at);
				paths[pathIndices[bulbIndex]].AddEllipse(temp.X - bulbSize / 2, temp.Y - (bulbSize / 2), bulbSize, bulbSize);
				at += bulbSize + radAdjust;
				bulbIndex++;
				// Wraps to the first path so bulbs cycle round-robin through the channels.
				if (bulbIndex == pathIndices.Count())
					bulbIndex = 0;
			}

			return bulbIndex;
		}

		public static int RenderLineBulbs(Dictionary<int, GraphicsPath> paths, PointF start, PointF end, int bulbSize, int separation, int bulbIndex = 0)
		{
			double lineLength = start.DistanceFrom(end);
			PointF temp;
			int[] pathIndices = paths.Keys.ToArray();
			int numBulbs = (int)((lineLength - bulbSize) / (bulbSize + separation));
			if (numBulbs == 0)
				return bulbIndex;

			double radAdjust = ((lineLength - bulbSize) / (numBulbs - 1)) - bulbSize;

			double at = bulbSize / 2.0;
			while (at < lineLength) {
				temp = start.PointFOnLineAt(end, at);
				paths[pathIndices[bulbIndex]].AddEllipse(temp.X - bulbSize / 2, temp.Y - (bulbSize / 2), bulbSize, bulbSize);
				at += bulbSize + radAdjust;
				bulbIndex++;
				if (bulbIndex == pathIndices.Count())
					bulbIndex = 0;
			}

			return bulbIndex;
		}

		public static void RenderLineBulbs(GraphicsPath path, Point start, Point end, int bulbSize, int separation)
		{
			double lineLength = start.DistanceFrom(end);
			Point temp;
			int numBulbs = (int)((lineLength - bulbSize) / (bulbSize + separation));
			if (numBulbs == 0)
				return;

			double radAdjust = ((lineLength - bulbSize) / (numBulbs - 1)) - bulbSize;

			double at = bulbSize / 2.0;
			while (at < lineLength) {
				temp = start.PointOnLineAt(end, at);
				path.AddEllipse(temp.X - bulbSize / 2, temp.Y - (bulbSize / 2), bulbSize, bulbSize);
				at += bulbSize + radAdjust;
			}
		}

		public static void RenderLineBulbs(GraphicsPath path, PointF start, PointF end, int bulbSize, int separation)
		{
			double lineLength = start.DistanceFrom(end);
			PointF temp;
			// Length is truncated to an integer before integer division, unlike the other
			// overloads.
			int numBulbs = ((int)lineLength - bulbSize) / (bulbSize + separation);
			if (numBulbs == 0)
				return;

			double radAdjust = ((lineLength - bulbSize) / (numBulbs - 1)) - bulbSize;

			double at = bulbSize / 2.0;
			while (at < lineLength) {
				temp = start.PointFOnLineAt(end, at);
				path.AddEllipse(temp.X - bulbSize / 2, temp.Y - (bulbSize / 2), bulbSize, bulbSize);
				at += bulbSize + radAdjust;
			}
		}
	}
}
