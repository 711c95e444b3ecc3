/*
 * Describes a drawable, movable shape that also carries channel assignments and editable
 * properties, since it extends IChannelAssignable and IEditablePropertyOwner. Drawing, hit
 * testing, moving and bulb scaling all take the scale dimensions, and Save writes the shape into
 * an XmlNode.
 */
using BlitzenPreview.Common;
using BlitzenPreview.PropertyEditor;
using BlitzenPreview.Shapes.Renderers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

namespace BlitzenPreview.Shapes
{
    public interface IShape : IChannelAssignable, IEditablePropertyOwner
    {
        List<int> AssignedChannels { get; }

        IShape Copy();

        void Draw(Graphics g, Size scaleDimensions, Color color, int weight);

        /// <summary>
        /// Returns bulb outlines keyed by an int, built from the bulb size and separation.
        /// </summary>
        Dictionary<int, GraphicsPath> GetScaledBulbs(int bulbSize, int separation, Size scaleDimensions);

        bool HitTest(Point p, Size scaleDimensions);

        void Move(int deltaX, int deltaY, Size scaleDimensions);

        void MoveTo(PointF destination, Size scaleDimensions);

        string Name { get; }

        IShapeRenderer Renderer { get; }

        void Save(XmlNode node);

        PointF StartPoint { get; set; }

        PointF EndPoint { get; set; }

        int Weight { get; set; }

        event EventHandler<EventArgs> ShapePropertyChanged;
    }
}
