/*
 * Creates shapes interactively for one renderer type. StartShape builds a GenericShape from
 * normalized mouse points and optional channels, MoveEndPoint and Draw track the drag, EndShape
 * fixes the end point and hands the shape over, and Cancel drops it. The other methods expect
 * StartShape to have run first. Tool-level property data is looked up once on the renderer type by
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BlitzenPreview.Common;
using BlitzenPreview.PropertyEditor;
using BlitzenPreview.Shapes;
using BlitzenPreview.Shapes.Renderers;

namespace BlitzenPreview.Tools
{
	public class GenericTool : ITool, IEditablePropertyOwner
	{
		#region Member Variables

		private IShape m_shape;
		private readonly Type m_rendererType;
		private UserControl m_rendererPropertyControl;
		private IPropertyData[] m_shapeToolPropertyData;
		private bool m_propertyDataInitialized;

		#endregion

		#region Constructor

		public GenericTool(string displayName, Type rendererType)
		{
			m_rendererType = rendererType;
			DisplayName = displayName;
		}

		#endregion

		#region ITool implementation

		public void Cancel()
		{
			m_shape = null;
		}

		public string DisplayName { get; set; }

		public void MoveEndPoint(Point moveTo, Size scaleDimensions)
		{
			m_shape.EndPoint = moveTo.Normalize(scaleDimensions);
		}

		public IShape EndShape(Point endPoint, Size scaleDimensions)
		{
			m_shape.EndPoint = endPoint.Normalize(scaleDimensions);
			return m_shape;
		}

		/// <summary>
		/// The renderer type needs a public parameterless constructor, since
		/// Activator.CreateInstance is called without arguments.
		/// </summary>
		public void StartShape(Point startAt, Point endAt, Size scaleDimensions, List<int> assignChannels = null)
		{
			var renderer = Activator.CreateInstance(m_rendererType) as IShapeRenderer;
			m_shape = new GenericShape(renderer, startAt.Normalize(scaleDimensions), endAt.Normalize(scaleDimensions));
			if (assignChannels != null) {
				m_shape.AssignChannels(assignChannels);
			}
		}

		public void Draw(Graphics g, Size scaleDimensions, Color color, int weight)
		{
			m_shape.Draw(g, scaleDimensions, color, weight);
		}

		#endregion

		#region Tool Property editor

		/// <summary>
		/// Reads a public static property named ShapeToolPropertyData from the renderer type,
		/// calling its getter with no target. The result is cached, and a type without the property
		/// leaves it null without searching again.
		/// </summary>
		public IPropertyData[] ShapeToolPropertyData {
			get {
				if (!m_propertyDataInitialized) {
					var prop = m_rendererType.GetProperty("ShapeToolPropertyData");
					if (prop != null) {
						var method = prop.GetGetMethod(false);
						m_shapeToolPropertyData = method.Invoke(null, null) as IPropertyData[];
					}
					m_propertyDataInitialized = true;
				}
				return m_shapeToolPropertyData;
			}
		}

		public IPropertyData[] EditableProperties => ShapeToolPropertyData;

		#endregion
	}
}
