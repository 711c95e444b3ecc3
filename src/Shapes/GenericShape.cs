/*
 * Keeps a preview shape as two corner points normalized to 0..1 and hands drawing, hit testing and
 * bulb layout to a pluggable IShapeRenderer, scaling the points to the current view size on each
 * call. A ShapeLayout carries the assigned channels, bulb size, separation, scale and weight the
 * renderer reads. A shared ShapeCacheState is dirtied by any change to points, channels, layout
 * values or renderer properties. GetScaledBulbs keeps one GraphicsPath per channel and asks the
 * renderer to refill them only while that state is dirty. Save writes what the XmlNode constructor
 * reads back.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Linq;
using BlitzenPreview.Common;
using BlitzenPreview.Shapes.Renderers;
using BlitzenPreview.PropertyEditor;

namespace BlitzenPreview.Shapes
{
	[Serializable]
	public sealed class GenericShape : IShape, IChannelAssignable, IEditablePropertyOwner
	{
		#region Events

		public event EventHandler<EventArgs> ShapePropertyChanged;
		/// <summary>
		/// Raised after a renderer property change, once the cache is already dirty, so handlers
		/// that redraw see fresh geometry.
		/// </summary>
		public void OnShapePropertyChanged()
		{
			ShapePropertyChanged?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region Constructors

		public GenericShape()
		{
			m_cacheState = new ShapeCacheState();
		}

		/// <summary>
		/// Start, End and Renderer are fetched as required nodes, Channels with GetNodeAlways, and
		/// channel values are read as integers in document order.
		/// </summary>
		public GenericShape(XmlNode node)
		{
			m_cacheState = new ShapeCacheState();
			StartPoint = Vixen.Xml.GetRequiredNode(node, "Start").DeserializePointF();
			EndPoint = Vixen.Xml.GetRequiredNode(node, "End").DeserializePointF();

			var rendererNode = Vixen.Xml.GetRequiredNode(node, "Renderer");
			// The node text holds only the class name, so the Renderers namespace is prefixed for
			// Type.GetType, and the renderer's XmlNode constructor receives the same node to
			// restore its own settings.
			string rendererTypeName = $"BlitzenPreview.Shapes.Renderers.{rendererNode.InnerText}";
			m_renderer = (IShapeRenderer)Activator.CreateInstance(Type.GetType(rendererTypeName), rendererNode);
			// Renderer edits call back into this shape so caches are invalidated and listeners
			// notified.
			m_renderer.NotifyOnPropertyChanged(NotifiedShapePropertyChanged);

			var assignedNode = Vixen.Xml.GetNodeAlways(node, "Channels");
			m_bulbPaths = new Dictionary<int, GraphicsPath>();
			m_layout = new ShapeLayout();
			m_layout.AssignedChannels = new List<int>();
			foreach (XmlNode childNode in assignedNode.ChildNodes) {
				m_layout.AssignedChannels.Add(childNode.GetIntValue());
			}

			// Creates one empty path per loaded channel; the cache is dirty from construction, so
			// the first GetScaledBulbs fills them.
			RemakeBulbPaths();
		}

		/// <summary>
		/// Start and end must already be normalized to 0..1; the shape starts with no channels.
		/// </summary>
		public GenericShape(IShapeRenderer renderer, PointF normalizedStart, PointF normalizedEnd)
		{
			m_cacheState = new ShapeCacheState();
			StartPoint = normalizedStart;
			EndPoint = normalizedEnd;
			m_renderer = renderer;
			m_renderer.NotifyOnPropertyChanged(NotifiedShapePropertyChanged);

			m_bulbPaths = new Dictionary<int, GraphicsPath>();
			m_layout = new ShapeLayout();
			m_layout.AssignedChannels = new List<int>();
		}

		#endregion

		#region Properties

		public string Name => m_renderer.Name;

		public NotifyingEditor[] PropertyEditors => null;

		public IShapeRenderer Renderer => m_renderer;
		public PointF StartPoint {
			get => m_start;
			set {
				if (m_start != value) {
					m_start = value;
					m_cacheState.SetDirty();
				}
			}
		}
		public PointF EndPoint {
			get => m_end;
			set {
				if (m_end != value) {
					m_end = value;
					m_cacheState.SetDirty();
				}
			}
		}
		public int Weight {
			get => m_layout.Weight;
			set {
				if (value != m_layout.Weight) {
					m_layout.Weight = value;
				}
			}
		}
		public List<int> AssignedChannels => m_layout.AssignedChannels;

		#endregion

		#region Property Editor

		/// <summary>
		/// Edits go straight to the renderer's data, so renaming here also changes Name, which
		/// reads from the renderer.
		/// </summary>
		public IPropertyData[] EditableProperties => m_renderer.ShapePropertyData;

		#endregion

		/// <summary>
		/// Duplicates are ignored. Paths are rebuilt empty for every channel, and the dirty flag
		/// makes GetScaledBulbs refill them instead of returning the empty cache.
		/// </summary>
		public void AssignChannel(int channelIndex)
		{
			if (m_layout.AssignedChannels == null)
				m_layout.AssignedChannels = new List<int>();
			if (!m_layout.AssignedChannels.Contains(channelIndex))
				m_layout.AssignedChannels.Add(channelIndex);

			RemakeBulbPaths();
			m_cacheState.SetDirty();
		}

		public void AssignChannels(List<int> channelIndices)
		{
			foreach (var channelIndex in channelIndices) {
				AssignChannel(channelIndex);
			}
		}

		public void ClearChannels()
		{
			m_layout.AssignedChannels.Clear();
			m_cacheState.SetDirty();
			RemakeBulbPaths();
		}

		/// <summary>
		/// The copy gets a fresh renderer of the same type with only its Name carried over, the
		/// same normalized points, and no channels.
		/// </summary>
		public IShape Copy()
		{
			var renderer = Activator.CreateInstance(m_renderer.GetType()) as IShapeRenderer;
			renderer.Name = m_renderer.Name;
			return new GenericShape(renderer, StartPoint, EndPoint);
		}

		public void Draw(Graphics g, Size scaleDimensions, Color color, int weight)
		{
			Weight = weight;
			// scale each point to a range of 0..width, 0..height
			m_renderer.Draw(g, m_start.ScaleToPointF(scaleDimensions), m_end.ScaleToPointF(scaleDimensions), color, m_layout, m_cacheState);
		}

		/// <summary>
		/// Returns the shape's own dictionary keyed by channel; its paths are disposed and replaced
		/// whenever channels change, so callers should not hold them across such edits.
		/// </summary>
		public Dictionary<int, GraphicsPath> GetScaledBulbs(int bulbSize, int separation, Size scaleDimensions)
		{
			CheckCache(scaleDimensions, bulbSize, separation);

			// With no channels there is nothing to fill, so the renderer is skipped and an empty
			// dictionary is returned.
			if (AssignedChannels.Count == 0) {
				RemakeBulbPaths();
				return m_bulbPaths;
			}

			if (!m_cacheState.BulbsCacheIsDirty && m_bulbPaths != null)
				return m_bulbPaths;

			// Paths are reset rather than recreated so the channel keys stay while the renderer
			// appends fresh bulbs.
			ClearBulbPaths();

			m_renderer.GetScaledBulbs(m_start.ScaleToPointF(scaleDimensions), m_end.ScaleToPointF(scaleDimensions), m_bulbPaths, m_layout, m_cacheState);

			m_cacheState.BulbsCacheIsDirty = false;
			return m_bulbPaths;
		}

		public bool HitTest(Point p, Size scaleDimensions)
		{
			return m_renderer.HitTest(m_start.ScaleToPointF(scaleDimensions), m_end.ScaleToPointF(scaleDimensions), p, m_layout, m_cacheState);
		}

		/// <summary>
		/// Deltas arrive in view pixels and are divided by the view size; for example 10 pixels on
		/// a 200-pixel width moves both X values by 0.05.
		/// </summary>
		public void Move(int deltaX, int deltaY, Size scaleDimensions)
		{
			var start = StartPoint;
			var end = EndPoint;

			float adjustedX = (float)deltaX / scaleDimensions.Width;
			float adjustedY = (float)deltaY / scaleDimensions.Height;

			start.X += adjustedX;
			start.Y += adjustedY;
			end.X += adjustedX;
			end.Y += adjustedY;
			StartPoint = start;
			EndPoint = end;

			m_layout.ScaleDimensions = scaleDimensions;
			m_cacheState.SetDirty();
		}

		/// <summary>
		/// Keeps the signed width and height: with start (0.2, 0.2) and end (0.1, 0.5) the size is
		/// (-0.1, 0.3), so a destination normalizing to (0.4, 0.4) gives end (0.3, 0.7).
		/// </summary>
		public void MoveTo(PointF destination, Size scaleDimensions)
		{
			var r = ShapesCommon.GetRectF(StartPoint, EndPoint);
			StartPoint = destination.Normalize(scaleDimensions);
			EndPoint = new PointF(StartPoint.X + r.Width, StartPoint.Y + r.Height);
		}

		/// <summary>
		/// Removing an unassigned channel leaves the list unchanged, but the paths are still
		/// rebuilt and the cache dirtied.
		/// </summary>
		public void RemoveChannel(int channelIndex)
		{
			m_layout.AssignedChannels.Remove(channelIndex);
			m_cacheState.SetDirty();
			RemakeBulbPaths();
		}

		public void RemoveChannels(List<int> channelIndices)
		{
			channelIndices.ForEach(x => RemoveChannel(x));
		}

		public void Save(XmlNode node)
		{
			// Writes a child named after this class, then the points, renderer and channels inside
			// it.
			var genericNode = Vixen.Xml.SetNewValue(node, GetType().Name, string.Empty);
			genericNode.SerializePointF("Start", StartPoint);
			genericNode.SerializePointF("End", EndPoint);

			var rendererNode = Vixen.Xml.GetNodeAlways(genericNode, "Renderer", m_renderer.GetType().Name);
			m_renderer.Save(rendererNode);

			var assignedNode = Vixen.Xml.GetEmptyNodeAlways(genericNode, "Channels");
			foreach (var channel in AssignedChannels) {
				Vixen.Xml.SetNewValue(assignedNode, "Channel", channel.ToString());
			}
		}

		#region Private Methods

		[NonSerialized]
		private Dictionary<int, GraphicsPath> m_bulbPaths;
		private IShapeLayout m_layout;
		private IShapeRenderer m_renderer;
		private PointF m_start, m_end;
		private ShapeCacheState m_cacheState;
		[NonSerialized]
		private UserControl m_propertiesControl;

		private void NotifiedShapePropertyChanged()
		{
			m_cacheState.SetDirty();
			OnShapePropertyChanged();
		}

		/// <summary>
		/// Any difference between a stored layout value and the requested one dirties every cache,
		/// so a resize or new bulb settings forces a refill.
		/// </summary>
		private void CheckCache(Size scale, int bulbsize, int separation)
		{
			if (m_layout.ScaleDimensions != scale) {
				m_layout.ScaleDimensions = scale;
				m_cacheState.SetDirty();
			}
			if (m_layout.Bulbsize != bulbsize) {
				m_layout.Bulbsize = bulbsize;
				m_cacheState.SetDirty();
			}
			if (m_layout.BulbSeparation != separation) {
				m_layout.BulbSeparation = separation;
				m_cacheState.SetDirty();
			}
		}

		private void ClearBulbPaths()
		{
			foreach (var path in m_bulbPaths) {
				path.Value.Reset();
			}
		}

		/// <summary>
		/// Disposes the old paths before replacing the dictionary, giving each assigned channel a
		/// new empty path.
		/// </summary>
		private void RemakeBulbPaths()
		{
			if (m_bulbPaths != null) {
				foreach (var path in m_bulbPaths.Values) {
					path.Dispose();
				}
			}
			m_bulbPaths = new Dictionary<int, GraphicsPath>();
			foreach (var channel in AssignedChannels) {
				m_bulbPaths.Add(channel, new GraphicsPath());
			}
		}

		#endregion
	}
}
