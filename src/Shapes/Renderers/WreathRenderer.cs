/*
 * Renders a wreath as a filled ring inside the square derived from start and end, with a band
 * width that is saved to XML. Bulbs are placed in concentric circles from the outer edge inward,
 * one ring per whole bulb that fits in the band. Around each ring, consecutive bulbs cycle through
 * the channels. Hit testing accepts any point inside the bounding square.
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
	public class WreathRenderer : IShapeRenderer
	{
		private int m_wreathWidth = 10;
		private Action m_notifyOnPropertyChanged;

		public WreathRenderer()
		{

		}
		public WreathRenderer(XmlNode node)
		{
			// Width is read before the optional Name and has no fallback in this constructor.
			m_wreathWidth = Convert.ToInt32(node.Attributes["Width"].Value);
			if (node.Attributes["Name"] != null)
			{
				Name = node.Attributes["Name"].Value;
			}
		}

		#region Property on IShapeRenderer

		public string Name { get; set; } = "Wreath";

		///<inheritdoc/>
		public void NotifyOnPropertyChanged(Action notifyOnPropertyChanged)
		{
			m_notifyOnPropertyChanged = notifyOnPropertyChanged;
		}

		///<inheritdoc/>
		public void Draw(Graphics g, PointF start, PointF end, Color color, IShapeLayout layout, ShapeCacheState cacheState)
		{
			GraphicsPath p = new GraphicsPath();

			RectangleF bounds = ShapesCommon.GetSquare(start, end, false);
			p.AddEllipse(bounds);

			// The inner ellipse is added only when the band leaves room for a hole. Filling the
			// two ellipses together then leaves the centre empty under the default alternate fill
			// mode.
			if (bounds.Width - m_wreathWidth * 2 > 0)
			{
				bounds.Inflate(-m_wreathWidth, -m_wreathWidth);
				p.AddEllipse(bounds);
			}

			Brush b = new SolidBrush(color);
			g.FillPath(b, p);
			b.Dispose();
			p.Dispose();
		}

		///<inheritdoc/>
		public void GetScaledBulbs(PointF start, PointF end, Dictionary<int, GraphicsPath> paths, IShapeLayout layout, ShapeCacheState cacheState)
		{

			RectangleF sq = ShapesCommon.GetSquare(start, end, false);
			// Keeps the outer bulbs inside the square by pulling the circle in by half a bulb.
			float radius = (sq.Width / 2f) - (layout.Bulbsize / 2f);
			// Bulbs per ring is the circumference divided by the bulb size. Example: a 100-unit
			// square with size 4 gives radius 48 and 75 bulbs spaced 4.8 degrees apart.
			int bulbs = (int)((2 * radius * Math.PI) / layout.Bulbsize);
			double angle = 360d / bulbs;

			PointF center = new PointF(sq.X + sq.Width / 2, sq.Y + sq.Height / 2);
			// Integer division sets the number of rings; a width of 10 with bulb size 4 gives two
			// rings.
			int wreathBulbs = m_wreathWidth / layout.Bulbsize;

			GraphicsPath gp;
			List<int> keys = paths.Keys.ToList();
			for (int wreathRing = 0; wreathRing < wreathBulbs; wreathRing++)
			{
				for (int i = 0; i < bulbs; i++)
				{
					PointF start_p = PointOnCircle(radius, center, i * angle);
					// Channel assignment restarts from the first key on every ring.
					paths.TryGetValue(keys[i % keys.Count], out gp);
					gp.AddEllipse(start_p.X - layout.Bulbsize / 2, start_p.Y - layout.Bulbsize / 2, layout.Bulbsize, layout.Bulbsize);
				}
				// Each inner ring sits one bulb size closer to the centre, and its bulb count and
				// spacing are recalculated from the smaller circumference.
				radius -= layout.Bulbsize;
				bulbs = (int)((2 * radius * Math.PI) / layout.Bulbsize);
				angle = 360d / bulbs;

			}
		}

		///<inheritdoc/>
		public bool HitTest(PointF start, PointF end, Point p, IShapeLayout layout, ShapeCacheState cacheState)
		{
			RectangleF sq = ShapesCommon.GetSquare(start, end, false);
			return sq.Contains(p);
		}

		///<inheritdoc/>
		public void Save(XmlNode node)
		{
			Vixen.Xml.SetAttribute(node, "Width", m_wreathWidth.ToString());
			Vixen.Xml.SetAttribute(node, "Name", Name);
		}

		private PointF PointOnCircle(float radius, PointF origin, double angle)
		{
			float x = (float)(radius * Math.Cos(angle * Math.PI / 180) + origin.X);
			float y = (float)(radius * Math.Sin(angle * Math.PI / 180) + origin.Y);
			return new PointF(x, y);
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

		#endregion		
	}
}
