/*
 * Renders a starburst as concentric stars, each smaller by a fixed radius step, sized from the
 * horizontal span between start and end. Draw strokes the star outlines and keeps the resulting
 * path for later hit tests. GetScaledBulbs gives each channel, last key first, its own star traced
 * in bulbs along every edge. Both paths stop adding stars once the radius falls below 5. Spoke
 * count and the angle between spokes are kept in step by SpokeCount.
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
	public class StarBurstRenderer : IShapeRenderer
	{
		/// <summary>
		/// (3 + √5) / 2 is the square of the golden ratio, about 2.618; it is the ratio of outer to
		/// inner radius of each star.
		/// </summary>
		private double c_radiusRatio = (3d + Math.Sqrt(5d)) / 2d;
		private float m_dAngle;
		private int m_spokeCount;
		private int m_dRadius;
		[NonSerialized]
		private GraphicsPath m_gpHitTest;
		private Action m_notifyOnPropertyChanged;

		public StarBurstRenderer()
		{
			m_spokeCount = 5;
			// Integer division; for 5 spokes it gives exactly 72 degrees.
			m_dAngle = 360 / m_spokeCount;
			m_dRadius = 13;
		}

		public StarBurstRenderer(XmlNode node)
		{
			m_spokeCount = 5;
			m_dAngle = 360 / m_spokeCount;
			m_dRadius = 13;
			if (node.Attributes["Name"] != null)
			{
				Name = node.Attributes["Name"].Value;
			}
		}


		///<inheritdoc/>
		public string Name { get; set; } = "StarBurst";

		///<inheritdoc/>
		public void NotifyOnPropertyChanged(Action notifyOnPropertyChanged)
		{
			m_notifyOnPropertyChanged = notifyOnPropertyChanged;
		}

		///<inheritdoc/>
		public void Draw(Graphics g, PointF start, PointF end, Color color, IShapeLayout layout, ShapeCacheState cacheState)
		{
			GraphicsPath path = GetSolidShapePath(start, end, layout.AssignedChannels.Count());
			Pen p = new Pen(color);
			g.DrawPath(p, path);
			p.Dispose();
			if (m_gpHitTest != null)
			{
				m_gpHitTest.Dispose();
			}
			// The previous cached path is disposed before being replaced, and this path then
			// answers HitTest.
			m_gpHitTest = path;
		}

		///<inheritdoc/>
		public void GetScaledBulbs(PointF start, PointF end, Dictionary<int, GraphicsPath> paths, IShapeLayout layout, ShapeCacheState cacheState)
		{
			RectangleF sq = GetSquare(start, end);
			float radius = Math.Abs(end.X - start.X) / 2f;
			float innerRadius = radius / (float)c_radiusRatio;
			PointF center = new PointF(sq.Width / 2 + sq.Left, sq.Height / 2 + sq.Top);
			int count = paths.Count();
			GraphicsPath p;
			int[] ids = paths.Keys.ToArray();
			// Walks the channel keys from last to first, so the last channel gets the outermost
			// star. Example: a width of 100 gives radii 50, 37, 24 and 11, then -2 ends the loop,
			// so at most four channels get bulbs.
			for (int i = count; i > 0; i--)
			{
				p = paths[ids[i - 1]];
				PointF[] points = GetStarPoints(radius, innerRadius, center, m_spokeCount, m_dAngle);
				for (int j = 0; j < points.Length - 1; j++)
				{
					p.StartFigure();
					GraphicsPath line = GetBulbsOnLine(points[j], points[j + 1], layout.Bulbsize, layout.BulbSeparation);
					p.AddPath(line, false);
					line.Dispose();
					p.CloseFigure();
				}

				// Each star shrinks by the fixed m_dRadius of 13 units regardless of shape size.
				radius -= m_dRadius;

				if (radius < 5)
				{
					break;
				}

				innerRadius = radius / (float)c_radiusRatio;
			}
		}

		///<inheritdoc/>
		public bool HitTest(PointF start, PointF end, Point p, IShapeLayout layout, ShapeCacheState cacheState)
		{
			// Once Draw has run, the cached path answers the hit test, and start and end are not
			// consulted.
			if (m_gpHitTest != null)
			{
				return m_gpHitTest.IsVisible(p);
			}
			GraphicsPath path = GetSolidShapePath(start, end, layout.AssignedChannels.Count());
			bool hit = path.IsVisible(p);
			path.Dispose();
			return hit;
		}

		///<inheritdoc/>
		public void Save(XmlNode node)
		{
			Vixen.Xml.SetAttribute(node, "Name", Name);
		}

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

		public int SpokeCount
		{
			get => m_spokeCount;
			set
			{
				m_spokeCount = value;
				// Float division here keeps the angle exact for spoke counts that do not divide
				// 360.
				m_dAngle = 360f / m_spokeCount;
			}
		}

		//Helper Methods

		private GraphicsPath GetBulbsOnLine(PointF start, PointF end, int bulbSize, int separation)
		{
			GraphicsPath path = new GraphicsPath();

			{
				double linelength = start.DistanceFrom(end);
				// Bulbs start half a bulb in and step by size plus separation while inside the
				// edge. Example: length 50, size 10 and separation 5 place centres at 5, 20 and
				// 35.
				for (double i = bulbSize / 2d; i < linelength; i += bulbSize + separation)
				{
					PointF p = BMath.PointFOnLineAt(start, end, i);
					path.AddEllipse(p.X - bulbSize / 2, p.Y - bulbSize / 2, bulbSize, bulbSize);
				}
			}

			return path;
		}

		private RectangleF GetSquare(PointF start, PointF end)
		{
			RectangleF sq = new RectangleF(start.X, start.Y, 1, 1);
			float width = end.X - start.X;
			float height = end.Y - start.Y;

			if (Math.Abs(width) < Math.Abs(height))
			{
				sq.Width = width;
				sq.Height = width;
			}
			else
			{
				sq.Width = height;
				sq.Height = height;
			}
			return sq;
		}

		private PointF[] GetStarPoints(float outerRadius, float innerRadius, PointF origin, int spokeCount, float angle)
		{
			// Returns 2 × spokeCount + 1 points that alternate outer tip and inner notch, with the
			// last point repeating the first to close the outline.
			PointF[] points = new PointF[spokeCount * 2 + 1];
			for (int i = 0; i < spokeCount; i++)
			{
				// Subtracting 90 degrees puts the first tip straight up, because screen Y grows
				// downward.
				points[i * 2] = PointOnCircle(outerRadius, origin, (i * angle) - 90);
				points[i * 2 + 1] = PointOnCircle(innerRadius, origin, (i * angle) - 90 + angle / 2);
			}
			points[points.Length - 1] = points[0];
			return points;
		}

		private PointF PointOnCircle(float radius, PointF origin, float angle)
		{
			float x = (float)(radius * Math.Cos(angle * Math.PI / 180) + origin.X);
			float y = (float)(radius * Math.Sin(angle * Math.PI / 180) + origin.Y);
			return new PointF(x, y);
		}

		private GraphicsPath GetSolidShapePath(PointF start, PointF end, int starCount)
		{

			RectangleF sq = GetSquare(start, end);
			float radius = Math.Abs(end.X - start.X) / 2f;
			float innerRadius = radius / (float)c_radiusRatio;
			PointF center = new PointF(sq.Width / 2 + sq.Left, sq.Height / 2 + sq.Top);
			GraphicsPath p = new GraphicsPath();
			// Draws one star per assigned channel, shrinking by m_dRadius each time, until the
			// radius limit is reached.
			for (int i = 0; i < starCount; i++)
			{
				p.StartFigure();
				p.AddLines(GetStarPoints(radius, innerRadius, center, m_spokeCount, m_dAngle));
				p.CloseFigure();
				radius -= m_dRadius;

				if (radius < 5)
				{
					break;
				}

				innerRadius = radius / (float)c_radiusRatio;
			}
			return p;
		}
	}
}
