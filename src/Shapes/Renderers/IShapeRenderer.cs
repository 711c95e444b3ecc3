/*
 * Draws, hit tests and builds bulb paths for a shape between a start and an end point, reading
 * sizes from an IShapeLayout and a ShapeCacheState on each call.
 */
using BlitzenPreview.PropertyEditor;
using BlitzenPreview.Shapes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

namespace BlitzenPreview.Shapes.Renderers
{
    public interface IShapeRenderer
    {
        void Draw(Graphics g, PointF start, PointF end, Color color, IShapeLayout layout, ShapeCacheState cacheState);

        /// <summary>
        /// Fills the caller's dictionary rather than returning a new one.
        /// </summary>
        void GetScaledBulbs(PointF start, PointF end, Dictionary<int, GraphicsPath> paths, IShapeLayout layout, ShapeCacheState cacheState);

        bool HitTest(PointF start, PointF end, Point p, IShapeLayout layout, ShapeCacheState cacheState);

        string Name { get; set; }

        void NotifyOnPropertyChanged(Action notifyOnPropertyChanged);

        void Save(XmlNode node);

        IPropertyData[] ShapePropertyData { get; }
    }
}
