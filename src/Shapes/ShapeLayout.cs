/*
 * Plain container for the per-shape values renderers read: assigned channel indices, bulb size and
 * separation, view scale and line weight. Setters only store values; GenericShape does its own
 * comparing and cache dirtying.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace BlitzenPreview.Shapes
{
	[Serializable]
	public class ShapeLayout : IShapeLayout
	{
		[NonSerialized]
		private List<int> m_assignedChannels;
		private int m_bulbSeparation;
		private int m_bulbsize;
		[NonSerialized]
		private Size m_scaleDimensions;
		private int m_weight;

		public List<int> AssignedChannels
		{
			get { return m_assignedChannels; }
			set { m_assignedChannels = value; }
		}

		public int BulbSeparation
		{
			get { return m_bulbSeparation; }
			set { m_bulbSeparation = value; }
		}

		public int Bulbsize
		{
			get { return m_bulbsize; }
			set { m_bulbsize = value; }
		}

		public Size ScaleDimensions
		{
			get { return m_scaleDimensions; }
			set { m_scaleDimensions = value; }
		}

		public int Weight
		{
			get { return m_weight; }
			set { m_weight = value; }
		}
	}
}
