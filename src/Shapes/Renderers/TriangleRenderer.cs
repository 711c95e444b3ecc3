/*
 * Renders an isosceles triangle whose apex is centred at the top of the start–end box and whose
 * base lies along the bottom edge. Draw fills it after recomputing the three corners every time.
 * GetScaledBulbs and HitTest recompute the corners only when the matching cache flag is dirty.
 * Bulbs are laid out as vertical columns: a centre column first, then mirrored pairs stepping
 * outward. Each column or pair takes the next channel as its starting point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Xml;

using BlitzenPreview.Common;
using BlitzenPreview.PropertyEditor;

namespace BlitzenPreview.Shapes.Renderers
{
	[Serializable]
	public class TriangleRenderer : IShapeRenderer
	{
		public TriangleRenderer()
		{

		}
		public TriangleRenderer(XmlNode node)
		{
			if (node.Attributes["Name"] != null)
			{
				Name = node.Attributes["Name"].Value;
			}
		}

		/// <summary>
		/// Because the triangle is not serialized, after deserialization it holds zero points until
		/// UpdateTrianglePoints runs.
		/// </summary>
		[NonSerialized]
		private ScaledTriangle m_triangle;
		private Size m_scaleSize;
		private Action m_notifyOnPropertyChanged;

		#region Property on IShapeRenderer

		///<inheritdoc/>
		public string Name { get; set; } = "Triangle";

		///<inheritdoc/>
		public void NotifyOnPropertyChanged(Action notifyOnPropertyChanged)
		{
			m_notifyOnPropertyChanged = notifyOnPropertyChanged;
		}

		///<inheritdoc/>
		public void Draw(Graphics g, PointF start, PointF end, Color color, IShapeLayout layout, ShapeCacheState cacheState)
		{
			Brush b = new SolidBrush(color);
			UpdateTrianglePoints(start, end);
			g.FillPolygon(b, m_triangle.ToArray());
			b.Dispose();
		}

		///<inheritdoc/>
		public void GetScaledBulbs(PointF start, PointF end, Dictionary<int, GraphicsPath> paths, IShapeLayout layout, ShapeCacheState cacheState)
		{
			if (cacheState.BulbsCacheIsDirty)
			{
				UpdateTrianglePoints(start, end);
			}
			// AddLineBulbs uses the point as the ellipse's top-left corner. This shift centres the
			// bulb horizontally on the column and lifts it so it sits on the base.
			Point offset = new Point(-layout.Bulbsize / 2, -layout.Bulbsize);

			//get the points to draw the center line
			Point polytop = m_triangle.Top;
			Point polybottom = m_triangle.BaseCenter;

			// offset the points so we draw in the middle and at the bottom
			polytop.Offset(offset);
			polybottom.Offset(offset);

			int channelOffset = 0;

			AddLineBulbs(paths, polybottom, polytop, layout.Bulbsize, channelOffset % paths.Count());
			channelOffset++;

			//Start drawing the triangle from the center moving outward
			float slope = (float)(m_triangle.Left.Y - m_triangle.Top.Y) / (float)(m_triangle.Left.X - m_triangle.Top.X);

			Point polytop_2 = polytop;
			Point polybottom_2 = polybottom;

			// Steps outward one bulb width per pass until the left column reaches the left corner.
			// Both mirrored columns of a pass share one channel offset.
			while (polybottom.X > m_triangle.Left.X)
			{
				polybottom.Offset(-layout.Bulbsize, 0);
				polybottom_2.Offset(layout.Bulbsize, 0);

				polytop.Offset(-layout.Bulbsize, (int)(slope * -layout.Bulbsize));
				polytop_2.Offset(layout.Bulbsize, (int)(slope * -layout.Bulbsize));

				AddLineBulbs(paths, polybottom, polytop, layout.Bulbsize, channelOffset % paths.Count());
				AddLineBulbs(paths, polybottom_2, polytop_2, layout.Bulbsize, channelOffset % paths.Count());
				channelOffset++;
			}
		}

		///<inheritdoc/>
		public bool HitTest(PointF start, PointF end, Point p, IShapeLayout layout, ShapeCacheState cacheState)
		{
			if (cacheState.HitTestCacheIsDirty)
			{
				UpdateTrianglePoints(start, end);
			}
			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(m_triangle.ToArray());
			path.CloseFigure();
			bool hit = path.IsVisible(p);
			path.Dispose();
			return hit;
		}

		///<inheritdoc/>
		public void Save(XmlNode node)
		{
			Vixen.Xml.SetAttribute(node, "Name", Name);
		}

		#endregion

		/// <inheritdoc />
		public IPropertyData[] ShapePropertyData
		{
			get
			{
				List<IPropertyData> results = new List<IPropertyData>();

				StringPropertyData name = new StringPropertyData()
				{
					DisplayText = "Name",
					IsTitle = true,
					GetValue = () => Name,
					SetValue = x => Name = x
				};
				results.Add(name);

				return results.ToArray();
			}
		}



		#region Protected properties
		private void AddLineBulbs(Dictionary<int, GraphicsPath> paths, Point bottom, Point top, int bulbSize, int channelOffset)
		{
			// The integer bulb count drops any partial bulb at the top. Bulbs then stack upward
			// from bottom, one bulb size apart.
			int bulbs = (int)bottom.DistanceFrom(top) / bulbSize;

			int index = channelOffset;
			GraphicsPath p;
			List<int> keys = paths.Keys.ToList();
			for (int i = 0; i < bulbs; i++)
			{

				// Channels cycle through the keys starting at the given offset. Example: offset 1
				// with three keys gives keys 1, 2, 0, 1 and so on.
				paths.TryGetValue(keys[index % keys.Count], out p);
				p.AddEllipse(bottom.X, bottom.Y, bulbSize, bulbSize);
				bottom.Offset(0, -bulbSize);
				index++;
			}
		}


		#endregion
		/// <summary>
		/// Compares a size with the current scaleSize and updates it, if it has changed.
		/// </summary>
		/// <param name="scale"></param>
		/// <returns>True if the size is different from the scaleSize, otherwise false.</returns>
		private bool IsScaleChange(Size scale)
		{
			if (m_scaleSize != scale)
			{
				m_scaleSize = scale;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Updates the triangle points from the start and end points.
		/// </summary>
		/// <param name="s"></param>
		/// <param name="e"></param>
		private void UpdateTrianglePoints(PointF s, PointF e)
		{

			// The apex X is the midpoint of s and e, and the apex Y is the upper of the two Y
			// values.
			int x = (int)((e.X - s.X) / 2 + s.X);
			int y = (int)Math.Min(s.Y, e.Y);
			// Despite its name, this is the lower Y coordinate, where the base lies.
			int height = (int)Math.Max(s.Y, e.Y);


			m_triangle.Top = new Point(x, y);
			m_triangle.Left = new Point((int)Math.Min(s.X, e.X), height);
			m_triangle.Right = new Point((int)Math.Max(s.X, e.X), height);
		}

		private struct ScaledTriangle
		{
			public Point Top;
			public Point Left;
			public Point Right;

			/// <summary>
			/// The base centre sits directly under the apex, at the base's Y.
			/// </summary>
			public Point BaseCenter => new Point(Top.X, Left.Y);

			public PointF[] ToArray()
			{
				return new PointF[] { Left, Right, Top };
			}
		}

	}
}
