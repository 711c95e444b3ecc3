/*
 * Draws a star from fixed outline data in normalized 0..1 coordinates, fitted into the shape's
 * rectangle after trimming it to a 4:5 width-to-height ratio. Drawing and hit testing build one
 * combined path of the inner outline, the three-point figures and the single-segment burst lines;
 * bulb layout builds each part separately and spreads them over up to three channel paths.
 * BethlehemStarMesh supplies flat x, y pairs. Only Name is saved and restored, as an XML
 * attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Drawing2D;
using BlitzenPreview.Shapes;
using System.Drawing;
using System.Xml;
using BlitzenPreview.PropertyEditor;

namespace BlitzenPreview.Shapes.Renderers
{
	[Serializable]
	public class BethlehemStar : IShapeRenderer
	{
		public string Name { get; set; } = "Bethlehem Star";
		public BethlehemStar()
		{

		}

		public BethlehemStar(XmlNode node)
		{
			if (node.Attributes["Name"] != null)
				Name = node.Attributes["Name"].Value;
		}

		public void NotifyOnPropertyChanged(Action notifyOnPropertyChanged)
		{
			m_notifyOnPropertyChanged = notifyOnPropertyChanged;
		}

		#region IShapeRenderer

		/// <summary>
		/// Start and end arrive already scaled to view pixels; the ordered rectangle is trimmed to
		/// the star's ratio before the mesh is scaled into it.
		/// </summary>
		public void Draw(Graphics g, PointF start, PointF end, Color color, IShapeLayout layout, ShapeCacheState cacheState)
		{
			var pen = new Pen(color);
			var rect = ShapesCommon.GetRectF(start, end, true);
			
			rect = SetRatio(rect);

			var path = GetFullPath(rect);
			g.DrawPath(pen, path);
			path.Dispose();
			pen.Dispose();
		}

		/// <summary>
		/// Channel paths are used in key order: inner outline to the first, figures to the second,
		/// burst lines to the third; with fewer channels the index stays on the last one, so a
		/// single channel receives every bulb. GenericShape calls this only when at least one
		/// channel is assigned.
		/// </summary>
		public void GetScaledBulbs(PointF start, PointF end, Dictionary<int, GraphicsPath> paths, IShapeLayout layout, ShapeCacheState cacheState)
		{
			var rect = ShapesCommon.GetRectF(start, end, true);

			rect = SetRatio(rect);

			var inner = GetInner();
			Transform(inner, rect);
			var innerPoints = inner.PathPoints;
			inner.Dispose();
			var pathIndices = paths.Keys.ToArray();
			int pIndex = 0;

			paths[pathIndices[pIndex]].StartFigure();
			// Bulbs follow each consecutive pair of outline points, so n points yield n - 1
			// segments.
			for (int i = 0; i < innerPoints.Length - 1; i++) {
				ShapesCommon.RenderLineBulbs(paths[pathIndices[pIndex]], innerPoints[i], innerPoints[i + 1], layout.Bulbsize, layout.BulbSeparation);
			}

			var points = GetPoints();
			Transform(points, rect);
			var pPoints = points.PathPoints;
			points.Dispose();
			if (pIndex + 1 < pathIndices.Length)
				pIndex++;

			// Points are taken in threes to match the two-line figures GetPoints builds, with
			// bulbs along both lines of each.
			for (int i = 0; i < pPoints.Length - 1; i += 3) {
				paths[pathIndices[pIndex]].StartFigure();
				ShapesCommon.RenderLineBulbs(paths[pathIndices[pIndex]], pPoints[i], pPoints[i + 1], layout.Bulbsize, layout.BulbSeparation);
				ShapesCommon.RenderLineBulbs(paths[pathIndices[pIndex]], pPoints[i + 1], pPoints[i + 2], layout.Bulbsize, layout.BulbSeparation);
			}

			var burst = GetBursts();
			Transform(burst, rect);
			var bPoints = burst.PathPoints;
			burst.Dispose();
			if (pIndex + 1 < pathIndices.Length)
				pIndex++;

			// Burst points come in pairs, one pair per single-line figure.
			for (int i = 0; i < bPoints.Length; i += 2) {
				paths[pathIndices[pIndex]].StartFigure();
				ShapesCommon.RenderLineBulbs(paths[pathIndices[pIndex]], bPoints[i], bPoints[i + 1], layout.Bulbsize, layout.BulbSeparation);
			}
		}

		public bool HitTest(PointF start, PointF end, Point p, IShapeLayout layout, ShapeCacheState cacheState)
		{
			var rect = ShapesCommon.GetRectF(start, end, true);
			rect = SetRatio(rect);
			var path = GetFullPath(rect);
			// IsVisible tests the point against the path's interior rather than its stroke.
			bool hit = path.IsVisible(p);
			path.Dispose();
			return hit;
		}

		public void Save(XmlNode node)
		{
			Vixen.Xml.SetAttribute(node, "Name", Name);
		}

		#endregion

		#region Private Helpers

		private GraphicsPath GetFullPath(RectangleF rect)
		{
			GraphicsPath path = new GraphicsPath();
			var inner = BethlehemStarMesh.Inner;
			var points = BethlehemStarMesh.Points;
			var burst = BethlehemStarMesh.Burst;
			path.StartFigure();
			// Steps two floats at a time, joining each point to the next; the bound stops before
			// the final pair so i + 3 stays in range.
			for (int i = 0; i < inner.Length - 2; i += 2) {
				path.AddLine(new PointF(inner[i], inner[i + 1]), new PointF(inner[i + 2], inner[i + 3]));
			}
			// Each group of six floats is three points joined by two lines in their own figure; in
			// the burst loop each group of four is one line.
			for (int i = 0; i < points.Length; i += 6) {
				path.StartFigure();
				path.AddLine(new PointF(points[i], points[i + 1]), new PointF(points[i + 2], points[i + 3]));
				path.AddLine(new PointF(points[i + 2], points[i + 3]), new PointF(points[i + 4], points[i + 5]));
			}
			for (int i = 0; i < burst.Length; i += 4) {
				path.StartFigure();
				path.AddLine(new PointF(burst[i], burst[i + 1]), new PointF(burst[i + 2], burst[i + 3]));
			}

			Transform(path, rect);
			return path;
		}

		private GraphicsPath GetInner()
		{
			var path = new GraphicsPath();
			var inner = BethlehemStarMesh.Inner;
			path.StartFigure();
			for (int i = 0; i < inner.Length - 2; i += 2) {
				path.AddLine(new PointF(inner[i], inner[i + 1]), new PointF(inner[i + 2], inner[i + 3]));
			}
			return path;
		}

		private GraphicsPath GetPoints()
		{
			var path = new GraphicsPath();
			var points = BethlehemStarMesh.Points;
			for (int i = 0; i < points.Length; i += 6) {
				path.StartFigure();
				path.AddLine(new PointF(points[i], points[i + 1]), new PointF(points[i + 2], points[i + 3]));
				path.AddLine(new PointF(points[i + 2], points[i + 3]), new PointF(points[i + 4], points[i + 5]));
			}
			return path;
		}

		private GraphicsPath GetBursts()
		{
			var path = new GraphicsPath();
			var burst = BethlehemStarMesh.Burst;
			for (int i = 0; i < burst.Length; i += 4) {
				path.StartFigure();
				path.AddLine(new PointF(burst[i], burst[i + 1]), new PointF(burst[i + 2], burst[i + 3]));
			}
			return path;
		}

		/// <summary>
		/// Scales the unit-square mesh to the rectangle's size, then moves it to the rectangle's
		/// corner: for a rectangle at (10, 20) sized 80 by 100, mesh point (0.5, 0.5) lands at (50,
		/// 70). Translating first would scale the offset too.
		/// </summary>
		private void Transform(GraphicsPath gp, RectangleF rect)
		{
			var m = new Matrix();
			m.Scale(rect.Size.Width, rect.Size.Height);
			var tm = new Matrix();
			tm.Translate(rect.X, rect.Y);
			gp.Transform(m);
			gp.Transform(tm);
			m.Dispose();
			tm.Dispose();
		}

		/// <summary>
		/// Shrinks whichever side is too long for 4:5, keeping X and Y. For 100 by 100, width / 4 =
		/// 25 and height / 5 = 20, so the width becomes 20 * 4 = 80.
		/// </summary>
		private RectangleF SetRatio(RectangleF rect)
		{
			//What is the smaller of the width and height?
			var ratioWidth = (rect.Width / m_ratioW);
			var ratioHeight = (rect.Height / m_ratioH);
			if (ratioWidth < ratioHeight) {
				rect.Height = (ratioWidth * m_ratioH);
			}
			else {
				rect.Width = (ratioHeight * m_ratioW);
			}
			return rect;
		}

		#endregion

		#region IEditablePropertyOwner

		/// <summary>
		/// Exposes the name as the title entry of the property editor; setting it changes this
		/// renderer's Name directly.
		/// </summary>
		public IPropertyData[] ShapePropertyData {
			get {
				List<IPropertyData> d = new List<IPropertyData>();

				var name = new StringPropertyData {
					DisplayText = "Name",
					IsTitle = true,
					GetValue = () => Name,
					SetValue = x => Name = x
				};
				d.Add(name);
				
				return d.ToArray();
			}
		}

		#endregion

		#region private members

		private const int m_ratioW = 4;
		private const int m_ratioH = 5;
		private Action m_notifyOnPropertyChanged;

		#endregion
	}

	/// <summary>
	/// Each property builds a new array on every access, so changing a returned array does not
	/// affect later reads.
	/// </summary>
	public static class BethlehemStarMesh {
		public static float[] Inner => new float[] {
			0.625F, 0.4F, 0.765165F, 0.612132F, 0.5F, 0.5F, 0.234835F, 0.612132F, 0.375F, 0.4F, 0.234835F, 0.187868F,
			0.5F, 0.3F, 0.765165F, 0.187868F, 0.625F, 0.4F
		};

		public static float[] Points => new float[] {
			0.6732274F, 0.4574025F, 1F, 0.4F,   0.6732274F, 0.3425975F, 0.3267726F, 0.3425975F, 0F, 0.4F,
			0.3267726F, 0.4574025F, 0.5717531F, 0.2614181F, 0.5F, 0F,   0.4282469F, 0.2614181F, 0.4282469F, 0.5385819F,
			0.5F, 1F, 0.5717531F, 0.5385819F
		};

		public static float[] Burst => new float[] {
			0.7020986F, 0.4669696F, 0.9041973F, 0.5339392F,   0.583712F, 0.5616789F, 0.667424F, 0.7233579F,
			0.416288F, 0.5616789F,   0.332576F, 0.7233579F, 0.2979013F, 0.4669696F, 0.09580271F, 0.5339392F,
			0.2979013F, 0.3330304F, 0.09580271F, 0.2660608F, 0.416288F, 0.2383211F, 0.332576F, 0.07664216F,
			0.583712F, 0.2383211F, 0.667424F, 0.07664216F, 0.7020986F, 0.3330304F, 0.9041973F, 0.2660608F
		};
	}
}
