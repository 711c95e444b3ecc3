/*
 * Draws a shooting post as a straight line and spreads its bulbs evenly along it, with one segment
 * per group of channels. Within a segment, the bulbs cycle through that group's channels.
 * ChannelsPerSegment is saved to and loaded from XML, and the instance property editor can change
 * it. The static DefaultChannelsPerSegment seeds each new renderer and is edited through the tool
 * property data. A real change to ChannelsPerSegment invokes the callback registered with
 * NotifyOnPropertyChanged.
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
	public class ShootingPostRenderer : IShapeRenderer
	{
		public ShootingPostRenderer()
		{
			// The static default is copied at construction, so a later change to the default
			// leaves existing renderers unchanged.
			m_channelsPerSegment = DefaultChannelsPerSegment;
		}

		public ShootingPostRenderer(XmlNode node)
		{
			if (node.Attributes["Name"] != null)
			{
				Name = node.Attributes["Name"].Value;
			}
			if (node.Attributes["ChannelsPerSegment"] != null)
			{
				// Convert.ToInt32 throws on a non-numeric attribute, so a malformed value stops
				// the load.
				m_channelsPerSegment = Convert.ToInt32(node.Attributes["ChannelsPerSegment"].Value);
			}
			else
			{
				m_channelsPerSegment = DefaultChannelsPerSegment;
			}
		}

		public string Name { get; set; } = "Shooting Post";

		public int ChannelsPerSegment
		{
			get => m_channelsPerSegment;
			set
			{
				// The callback fires only when the value actually changes, so setting the same
				// number does not trigger a refresh.
				if (value != m_channelsPerSegment)
				{
					m_channelsPerSegment = value;
					m_notifyOnPropertyChanged?.Invoke();
				}
			}
		}

		#region Implementation of IShapeRenderer

		public void NotifyOnPropertyChanged(Action notifyOnPropertyChanged)
		{
			m_notifyOnPropertyChanged = notifyOnPropertyChanged;
		}

		public void Draw(Graphics g, PointF start, PointF end, Color color, IShapeLayout layout, ShapeCacheState cacheState)
		{
			Pen p = new Pen(color, layout.Weight);
			g.DrawLine(p, start, end);
			p.Dispose();
		}

		public void GetScaledBulbs(PointF start, PointF end, Dictionary<int, GraphicsPath> paths, IShapeLayout layout, ShapeCacheState cacheState)
		{
			double lineLength = end.DistanceFrom(start);
			// Get the maximum amount of channels to use, to prevent overlaps since its constant length and not equal spacing
			int bulbsThatFit = (int)(lineLength / layout.Bulbsize);
			// a segment can't use more channels than are assigned
			int channelsPerSegment = Math.Min(ChannelsPerSegment, paths.Count);
			// Example: 6 channels with ChannelsPerSegment 2 give channelsPerSegment 2 and 3
			// segments; on a 100-unit line with bulb size 10, bulbsThatFit is 10 and numPerSegment
			// is 3.
			int segments = paths.Count / channelsPerSegment;
			int[] orderedChannels = paths.Keys.ToArray();
			int numPerSegment = bulbsThatFit / segments;
			if (numPerSegment < 1)
			{
				numPerSegment = 1;
			}
			// Rounds the bulb total down to a whole number per segment, which is 9 in the example,
			// so the spacing below spreads the leftover length. With 100 - 90 = 10 left over
			// across 8 gaps, the separation is 1.25.
			bulbsThatFit = numPerSegment * segments;

			// Get the extra space between each bulb
			double separation = (lineLength - layout.Bulbsize * bulbsThatFit) / (bulbsThatFit - 1);

			// skip over the first half to account for the points along the beginning and end of the line.
			double location = layout.Bulbsize / 2f;
			PointF p;
			int index = 0;

			for (int segment = 0; segment < segments; segment++)
			{
				for (int i = 0; i < numPerSegment; i++)
				{
					p = BMath.PointFOnLineAt(start, end, location);
					// The modulo binds before the addition, so each segment cycles its own channel
					// block. In the example, segment 1 uses the channels at indexes 2, 3, 2.
					index = segment * channelsPerSegment + i % channelsPerSegment;
					paths[orderedChannels[index]].AddEllipse(p.X - layout.Bulbsize / 2, p.Y - layout.Bulbsize / 2, layout.Bulbsize, layout.Bulbsize);
					// offset to the next position by both the gap width and the full size of a bulb
					location += layout.Bulbsize + separation;
				}
			}


		}

		public bool HitTest(PointF start, PointF end, Point p, IShapeLayout layout, ShapeCacheState cacheState)
		{
			GraphicsPath path = new GraphicsPath();
			path.AddLine(start, end);
			// A pen twice the bulb size makes a point count as a hit within one bulb size of
			// either side of the line.
			Pen hitpen = new Pen(Color.White, layout.Bulbsize * 2);
			bool hit = path.IsOutlineVisible(p, hitpen);
			path.Dispose();
			hitpen.Dispose();
			return hit;
		}

		public void Save(XmlNode node)
		{
			Vixen.Xml.SetAttribute(node, "ChannelsPerSegment", m_channelsPerSegment.ToString());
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
					GetValue = ()=> Name,
					SetValue = x => Name = x
				};
				
				results.Add(name);
				IntPropertyData perSegment = new IntPropertyData()
				{
					DisplayText = "Channels per segment",
					SetValue = x => ChannelsPerSegment = x,
					GetValue = () => ChannelsPerSegment,
					Minimum = 1,
					Maximum = 8
				};
				results.Add(perSegment);

				return results.ToArray();
			}
		}

			#endregion


		#region static properties

		/// <inheritdoc />
		public static IPropertyData[] ShapeToolPropertyData
		{
			get
			{
				List<IPropertyData> results = new List<IPropertyData>();

				IntPropertyData perSegment = new IntPropertyData()
				{
					DisplayText = "Channels per segment",
					SetValue = x => DefaultChannelsPerSegment = x,
					GetValue = () => DefaultChannelsPerSegment,
					Minimum = 1,
					Maximum = 8
				};
				results.Add(perSegment);

				return results.ToArray();
			}
		}

		/// <summary>
		/// This field is static, so it is shared by all shooting post renderers and by the tool
		/// property editor.
		/// </summary>
		public static int DefaultChannelsPerSegment = 1;



		#endregion

		#region Private property

		private Action m_notifyOnPropertyChanged;
		private int m_channelsPerSegment;
		#endregion

	}
}
