/*
 * Five shape renderers implement IShapeRenderer: a mega tree of spokes, an arch, a candy cane, a
 * straight line and a filled rectangle. Each one turns a start and end point into an outline for
 * Draw, adds bulb ellipses to a caller-supplied dictionary of per-channel GraphicsPath objects in
 * GetScaledBulbs, and answers HitTest for a point. Settings round-trip through XML attributes,
 * read by the XmlNode constructor and written by Save. Settings are exposed as IPropertyData
 * getter/setter pairs. The strand-count and channels-per-segment setters call the callback
 * registered through NotifyOnPropertyChanged when the value changes, and static Default fields
 * seed new mega trees and arches.
 */
using BlitzenPreview.Common;
using BlitzenPreview.PropertyEditor;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using System.Xml;

namespace BlitzenPreview.Shapes.Renderers
{
    /// <summary>
    /// Draws a mega tree as spokes running from a ring of base points up to an apex at the top
    /// center of the bounding rectangle. The base ring is a circle tilted about the X axis, so on
    /// screen it becomes a flat ellipse near the bottom edge.
    /// </summary>
    [Serializable]
    public class MegaTreeRenderer : IShapeRenderer
    {
        /// <summary>
        /// Shared by every instance, and read by both constructors only at construction time.
        /// Changing it through ShapeToolPropertyData affects trees created afterwards, not existing
        /// ones.
        /// </summary>
        public static int DefaultStrandCount = 16;

        /// <summary>
        /// Degrees the base circle is rotated about the X axis in GetTreeBasePoints. With Z
        /// starting at 0, vertical offsets from the bottom edge are scaled by cos 80°, about 0.17,
        /// which squashes the circle into a thin ellipse.
        /// </summary>
        float m_baseAngle = 80;
        /// <summary>
        /// Degrees added to every spoke angle after the 180° start, so the first spoke sits
        /// slightly past the leftmost point of the circle.
        /// </summary>
        int m_angleOffset = 1;
        /// <summary>
        /// Number of spokes, and the divisor for both the spoke angle step and the bulbs-per-strand
        /// split. The property editor limits it to the range 2 to 36.
        /// </summary>
        int m_spokeCount;

        /// <summary>
        /// Triangle used only by HitTest, rebuilt from the current start and end points only when
        /// the cache state reports it dirty.
        /// </summary>
        [NonSerialized]
        ScaledTriangle m_triangle;

        /// <summary>
        /// Callback stored by NotifyOnPropertyChanged. The StrandCount setter invokes it only when
        /// the count actually changes.
        /// </summary>
        Action m_notifyOnPropertyChanged;
        [NonSerialized]
        UserControl m_propertyControl;

        public string Name { get; set; } = "MegaTree";

        public MegaTreeRenderer()
        {
            m_spokeCount = DefaultStrandCount;
        }

        /// <summary>
        /// Rebuilds a tree from saved attributes. A missing StrandCount falls back to the current
        /// static default, and a missing Name keeps "MegaTree". Non-numeric StrandCount text makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public MegaTreeRenderer(XmlNode node)
        {
            if (node.Attributes["StrandCount"] != null)
                m_spokeCount = Convert.ToInt32(node.Attributes["StrandCount"].Value);
            else
                m_spokeCount = DefaultStrandCount;
            if (node.Attributes["Name"] != null)
                Name = node.Attributes["Name"].Value;
        }

        public int StrandCount
        {
            get { return m_spokeCount; }
            set
            {
                // Assigning the same count does not invoke the callback.
                if (m_spokeCount != value)
                {
                    m_spokeCount = value;
                    if (m_notifyOnPropertyChanged != null)
                        m_notifyOnPropertyChanged();
                }
            }
        }

        public void NotifyOnPropertyChanged(Action notifyOnPropertyChanged)
        {
            m_notifyOnPropertyChanged = notifyOnPropertyChanged;
        }

        /// <summary>
        /// Each base point is joined to the apex with a one-pixel pen, which is disposed once all
        /// spokes are drawn.
        /// </summary>
        public void Draw(Graphics g, PointF start, PointF end, Color color, IShapeLayout layout, ShapeCacheState cacheState)
        {
            RectangleF rect = ShapesCommon.GetRectF(start, end, true);
            PointF center = new PointF(rect.X + rect.Width / 2, rect.Top);
            PointF[] basePoints = GetTreeBasePoints(rect);
            Pen pen = new Pen(color);
            for (int i = 0; i < basePoints.Length; i++)
            {
                g.DrawLine(pen, basePoints[i], center);
            }
            pen.Dispose();
        }

        /// <summary>
        /// Splits the assigned channels evenly across strands by integer division, then renders
        /// each strand's share from its base point to the apex. For example, 50 channels on 16
        /// strands gives 3 per strand: strand 0 uses keys 0 to 2, strand 15 uses keys 45 to 47, and
        /// keys 48 and 49 get no bulbs. With 8 channels on 16 strands, the share is raised to 1 and
        /// the modulo wraps, so strand 9 reuses key 1. This assumes paths holds one key per
        /// assigned channel.
        /// </summary>
        public void GetScaledBulbs(PointF start, PointF end, Dictionary<int, GraphicsPath> paths, IShapeLayout layout, ShapeCacheState cacheState)
        {
            RectangleF rect = ShapesCommon.GetRectF(start, end, true);
            PointF center = new PointF(rect.X + rect.Width / 2, rect.Top);
            PointF[] basePoints = GetTreeBasePoints(rect);

            int bulbsPerStrand = layout.AssignedChannels.Count / m_spokeCount;
            if (bulbsPerStrand < 1)
                bulbsPerStrand = 1;
            int[] indexKeys = paths.Keys.ToArray();
            // Holds the same GraphicsPath references as paths, so each strand's bulbs land in the
            // caller's objects. It is cleared after every strand so the next strand sees only its
            // own channels.
            Dictionary<int, GraphicsPath> tempGraphicsPaths = new Dictionary<int, GraphicsPath>();
            for (int i = 0; i < basePoints.Length; i++)
            {
                // The modulo wraps the starting key when there are fewer keys than strands times
                // bulbs per strand.
                int pathIndex = i * bulbsPerStrand % indexKeys.Count();
                for (int j = 0; j < bulbsPerStrand; j++)
                {
                    tempGraphicsPaths.Add(indexKeys[pathIndex + j], paths[indexKeys[pathIndex + j]]);
                }
                ShapesCommon.RenderLineBulbs(tempGraphicsPaths, basePoints[i], center, layout.Bulbsize, layout.BulbSeparation, 0);
                tempGraphicsPaths.Clear();
            }
        }

        /// <summary>
        /// Tests against a triangle made of the top center and the two bottom corners, not against
        /// the spokes themselves. When the cache is not dirty, the triangle from the previous dirty
        /// call is reused.
        /// </summary>
        public bool HitTest(PointF start, PointF end, Point p, IShapeLayout layout, ShapeCacheState cacheState)
        {
            if (cacheState.HitTestCacheIsDirty)
                UpdateTrianglePoints(start, end);
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(m_triangle.ToArray());
            path.CloseFigure();
            bool hit = path.IsVisible(p);
            path.Dispose();
            return hit;
        }

        /// <summary>
        /// Writes the same two attributes that the XML constructor reads back.
        /// </summary>
        public void Save(XmlNode node)
        {
            Vixen.Xml.SetAttribute(node, "StrandCount", m_spokeCount.ToString());
            Vixen.Xml.SetAttribute(node, "Name", Name);
        }

        /// <summary>
        /// Drops the Z coordinate, which the tilt makes nonzero. This projects the rotated base
        /// points straight onto the screen plane.
        /// </summary>
        PointF Point3DToPointF(Point3D point3d)
        {
            return new PointF() { X = (float)point3d.X, Y = (float)point3d.Y };
        }

        /// <summary>
        /// Places m_spokeCount points on a circle of radius width/2 centered on the rectangle, at
        /// angles 180 + offset + i × step. It then rotates them about the X axis through the
        /// bottom-center point. With 16 spokes the step is 22.5°, so the first spoke is at 181°.
        /// For a rectangle 100 high, the circle's center, 50 above the bottom, ends up about 8.7
        /// above it.
        /// </summary>
        PointF[] GetTreeBasePoints(RectangleF rect)
        {
            Point3D originPoint = new Point3D(rect.X + rect.Width / 2, rect.Bottom, 0);
            RotateTransform3D outerBaseRotation = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(1, 0, 0), m_baseAngle), originPoint);
        
            PointF[] tempbasePoints = new PointF[m_spokeCount];
            var radius = rect.Width / 2;
            var origin = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            float angleStep = 360f / m_spokeCount;
            for (int i = 0; i < m_spokeCount; i++)
            {
                PointF start = ShapesCommon.PointOnCircle(radius, origin, (angleStep * i) + 180 + m_angleOffset);
                Point3D pp = new Point3D(start.X, start.Y, 0);
                tempbasePoints[i] = Point3DToPointF(outerBaseRotation.Transform(pp));
            }
            return tempbasePoints;
        }

        /// <summary>
        /// Truncates to whole pixels and normalizes the corners. For example, start (10,100) and
        /// end (110,20) give Top (60,20), Left (10,100) and Right (110,100).
        /// </summary>
        void UpdateTrianglePoints(PointF start, PointF end)
        {
            int centerX = (int)((end.X - start.X) / 2 + start.X);
            int top = (int)Math.Min(start.Y, end.Y);
            int bottomY = (int)Math.Max(start.Y, end.Y);
            m_triangle.Top = new Point(centerX, top);
            m_triangle.Left = new Point((int)Math.Min(start.X, end.X), bottomY);
            m_triangle.Right = new Point((int)Math.Max(start.X, end.X), bottomY);
        }

        #region IPropertyEditorControl Implementation

        /// <summary>
        /// The lambdas capture this instance, so editing the strand count goes through StrandCount
        /// and fires the change callback. The range offered is 2 to 36.
        /// </summary>
        public IPropertyData[] ShapePropertyData
        {
            get {
                var list = new List<IPropertyData>();
                list.Add(new StringPropertyData 
                {
                    DisplayText = "Name", 
                    IsTitle = true, 
                    GetValue = () => Name, 
                    SetValue = (x) => Name = x
                });

                list.Add(new IntPropertyData
                {
                    DisplayText = "Number of Strands",
                    SetValue = (x) => StrandCount = x,
                    GetValue = () => StrandCount,
                    Minimum = 2,
                    Maximum = 36
                });
                return list.ToArray();
            }
        }

        /// <summary>
        /// Edits the static default rather than any instance, so it shapes trees created
        /// afterwards.
        /// </summary>
        public static IPropertyData[] ShapeToolPropertyData
        {
            get
            {
                var list = new List<IPropertyData>();

                list.Add(new IntPropertyData
                {
                    DisplayText = "Number of Strands",
                    SetValue = (x) => MegaTreeRenderer.DefaultStrandCount = x,
                    GetValue = () => MegaTreeRenderer.DefaultStrandCount,
                    Minimum = 2,
                    Maximum = 36
                });
                return list.ToArray();
            }
        }

        #endregion

        /// <summary>
        /// Because this is a mutable struct stored in a field, UpdateTrianglePoints changes
        /// m_triangle in place.
        /// </summary>
        struct ScaledTriangle
        {
            public Point Top;
            public Point Left;
            public Point Right;
            /// <summary>
            /// Combines the apex X with the base Y, giving the midpoint of the base.
            /// </summary>
            public Point BaseCenter { get { return new Point(Top.X, Left.Y); } }
            /// <summary>
            /// Each Point converts implicitly to PointF, and the order Left, Right, Top traces the
            /// triangle's outline.
            /// </summary>
            public PointF[] ToArray()
            {
                return new PointF[] { Left, Right, Top };
            }
        }
    }

    /// <summary>
    /// Draws a half circle inside the square from GetSquare. Which way the arch bows depends on
    /// whether the start point is above or below the end point.
    /// </summary>
    [Serializable]
    public class ArchRenderer : IShapeRenderer
    {
        /// <summary>
        /// Static default copied into new arches, edited through ShapeToolPropertyData.
        /// </summary>
        public static int DefaultChannelsPerSegment = 1;

        Action m_notifyOnPropertyChanged;
        /// <summary>
        /// Number of distinct channels that repeat along each segment's bulbs. The property editor
        /// limits it to the range 1 to 8.
        /// </summary>
        int m_channelsPerSegment;
        /// <summary>
        /// Recomputed at the start of every GetScaledBulbs call and read only within that call.
        /// </summary>
        bool m_isLeftToRight;

        public string Name { get; set; } = "Arch";

        public ArchRenderer()
        {
            m_channelsPerSegment = DefaultChannelsPerSegment;
        }

        public ArchRenderer(XmlNode node)
        {
            if (node.Attributes["Name"] != null)
                Name = node.Attributes["Name"].Value;
            if (node.Attributes["ChannelsPerSegment"] != null)
                m_channelsPerSegment = Convert.ToInt32(node.Attributes["ChannelsPerSegment"].Value);
            else
                m_channelsPerSegment = DefaultChannelsPerSegment;
        }

        public int ChannelsPerSegment
        {
            get { return m_channelsPerSegment; }
            set
            {
                if (value != m_channelsPerSegment)
                {
                    m_channelsPerSegment = value;
                    if (m_notifyOnPropertyChanged != null)
                        m_notifyOnPropertyChanged();
                }
            }
        }

        public void NotifyOnPropertyChanged(Action notifyOnPropertyChanged)
        {
            m_notifyOnPropertyChanged = notifyOnPropertyChanged;
        }

        /// <summary>
        /// GDI+ measures angles clockwise with Y pointing down. A sweep of -180 from 0 traces the
        /// upper half, and +180, chosen when start is below end, traces the lower half.
        /// </summary>
        public void Draw(Graphics g, PointF start, PointF end, Color color, IShapeLayout layout, ShapeCacheState cacheState)
        {
            Pen pen = new Pen(color, layout.Weight);
            int angle = -180;
            RectangleF rect = ShapesCommon.GetSquare(start, end, true);
            // Clamping width and height to 1 keeps a drag of under a pixel from giving an empty
            // rectangle.
            if (rect.Width < 1)
                rect.Width = 1;
            if (rect.Height < 1)
                rect.Height = 1;
            if (start.Y > end.Y)
            {
                angle = 180;
            }
            g.DrawArc(pen, rect, 0, angle);
            pen.Dispose();
        }

        /// <summary>
        /// For example, a square 200 wide gives radius 100 and an arc length of about 314. With
        /// 10-pixel bulbs, 31 fit. Eight channels at 2 per segment give 4 groups of 7 bulbs, 28 in
        /// all. Each group cycles its own channels: group 1 uses 2,3,2,3,2,3,2, or 5,4,5,4… when
        /// running left to right with 8 paths. Channels beyond groups × channelsPerSegment get no
        /// bulbs.
        /// </summary>
        public void GetScaledBulbs(PointF start, PointF end, Dictionary<int, GraphicsPath> paths, IShapeLayout layout, ShapeCacheState cacheState)
        {
            //determine if we are drawing left to right or right to left by looking at the start and end X positions
            m_isLeftToRight = start.X < end.X;
            RectangleF rect = ShapesCommon.GetSquare(start, end, true);
            float radius = rect.Width / 2;
            // Despite the name, this is half the circumference (π r), the length of the arch.
            float circumference = (float)(2 * radius * Math.PI / 2);
            int totalBulbsThatFit = (int)(circumference / (layout.Bulbsize));
            int channelsPerSegment = Math.Min(ChannelsPerSegment, paths.Count); //a segment can't use more channels than are assigned
            int groups = paths.Count / channelsPerSegment; //Number of bulb groups (line segments) that are assigned channels to them
            int bulbsInGroup = totalBulbsThatFit / groups;
            if (bulbsInGroup < 1)
                bulbsInGroup = 1;
            // Rounds the total down to a multiple of the group count so every group gets the same
            // number of bulbs. When bulbsInGroup was raised to 1, this can exceed what fits.
            totalBulbsThatFit = bulbsInGroup * groups;
            double angleStep = 180.0 / (totalBulbsThatFit - 1);


            // With 28 bulbs, angleStep is 180/27 ≈ 6.67 and this step is about 6.42. Adding half a
            // step to each index places bulbs from about 3.2° to 176.5°, leaving a similar gap at
            // both ends.
            double angleStepFloat = (180 - angleStep) / (totalBulbsThatFit - 1);

            
            // This mirrors Draw, which picks the opposite sweep under the same start/end
            // comparison.
            if (start.Y < end.Y) //if bottom of arch is at start point angleStep will be a negative number
                angleStepFloat *= -1;


            PointF origin = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

            
            int[] keys = paths.Keys.ToArray();

            PointF point;
            int pathIndex = 0;
            int channelIndex = 0;

            for (int i = 0; i < groups; i++)
            {
                channelIndex = 0;
                for(; channelIndex < bulbsInGroup; channelIndex++)
                {
                    int index = i * bulbsInGroup + channelIndex;
                    point = ShapesCommon.PointOnCircle(radius, origin, (index * angleStepFloat) + (angleStepFloat / 2));
                    if (m_isLeftToRight) //reverse direction
                        pathIndex = paths.Count - ((i * channelsPerSegment) + (channelIndex % channelsPerSegment)) - 1;
                    else
                        pathIndex = (i * channelsPerSegment) + (channelIndex % channelsPerSegment);
                    // Centers each bulb on its point by offsetting the bounding box by half the
                    // bulb size.
                    paths[keys[pathIndex]].AddEllipse(point.X - layout.Bulbsize / 2, point.Y - layout.Bulbsize / 2,
                                                        layout.Bulbsize, layout.Bulbsize);
                }
            }

            
        }

        /// <summary>
        /// Rebuilds the same arc as Draw and tests it with a pen as wide as a bulb. Points within
        /// about half a bulb of the arc therefore count as hits.
        /// </summary>
        public bool HitTest(PointF start, PointF end, Point p, IShapeLayout layout, ShapeCacheState cacheState)
        {
            GraphicsPath gp = new GraphicsPath();
            Pen pen = new Pen(Color.White, layout.Bulbsize);
            int angle = -180;
            RectangleF rect = ShapesCommon.GetSquare(start, end, true);
            if (rect.Width < 1)
                rect.Width = 1;
            if (rect.Height < 1)
                rect.Height = 1;
            if (start.Y > end.Y)
            {
                angle = 180;
            }
            gp.AddArc(rect, 0, angle);
            bool hit = false;
            if (gp.IsOutlineVisible(p, pen))
                hit = true;
            pen.Dispose();
            gp.Dispose();
            return hit;
        }

        /// <summary>
        /// Writes the attributes the XML constructor reads back.
        /// </summary>
        public void Save(XmlNode node)
        {
            Vixen.Xml.SetAttribute(node, "ChannelsPerSegment", m_channelsPerSegment.ToString());
            Vixen.Xml.SetAttribute(node, "Name", Name);
        }

        #region IPropertyEditorControl Implementation

        public IPropertyData[] ShapePropertyData
        {
            get
            {
                var list = new List<IPropertyData>();
                list.Add(new StringPropertyData
                {
                    DisplayText = "Name",
                    IsTitle = true,
                    GetValue = () => Name,
                    SetValue = (x) => Name = x
                });

                // This goes through the ChannelsPerSegment setter, so a change fires the
                // registered callback.
                list.Add(new IntPropertyData
                {
                    DisplayText = "Channels per segment",
                    SetValue = (x) => ChannelsPerSegment = x,
                    GetValue = () => ChannelsPerSegment,
                    Minimum = 1,
                    Maximum = 8
                });
                return list.ToArray();
            }
        }

        /// <summary>
        /// Edits the static default, so only arches created afterwards pick up the value.
        /// </summary>
        public static IPropertyData[] ShapeToolPropertyData
        {
            get
            {
                var list = new List<IPropertyData>();

                list.Add(new IntPropertyData
                {
                    DisplayText = "Channels per segment",
                    SetValue = (x) => ArchRenderer.DefaultChannelsPerSegment = x,
                    GetValue = () => ArchRenderer.DefaultChannelsPerSegment,
                    Minimum = 1,
                    Maximum = 8
                });
                return list.ToArray();
            }
        }
        #endregion
    }

    /// <summary>
    /// Draws a candy cane: an upward half circle spanning the width, with a vertical shaft dropping
    /// from the arch's mid-height to the bottom at the start point's X.
    /// </summary>
    [Serializable]
    sealed class CandyCaneRenderer : IShapeRenderer
    {
        /// <summary>
        /// Not serialized. Every path that reads it (Draw and HitTest through GetGraphicsPath, and
        /// GetScaledBulbs directly) calls UpdateShapeParts first.
        /// </summary>
        [NonSerialized]
        ShapeParts m_shapeParts;
        Action m_notifyOnPropertyChanged;

        public string Name { get; set; } = "Candy Cane"; 

        public CandyCaneRenderer()
        {
            m_shapeParts = new ShapeParts();
        }

        public CandyCaneRenderer(XmlNode node)
        {
            m_shapeParts = new ShapeParts();
            if (node.Attributes["Name"] != null)
                Name = node.Attributes["Name"].Value;
        }

        public void NotifyOnPropertyChanged(Action notifyOnPropertyChanged)
        {
            m_notifyOnPropertyChanged = notifyOnPropertyChanged;
        }

        public void Draw(Graphics g, PointF start, PointF end, Color color, IShapeLayout layout, ShapeCacheState cacheState)
        {
            Pen pen = new Pen(color);
            GraphicsPath path = GetGraphicsPath(start, end);
            g.DrawPath(pen, path);
            path.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// Places bulbs down the shaft, then around the hook. The channel index carries over
        /// between the two parts and wraps to 0, so channels cycle across the whole cane.
        /// </summary>
        public void GetScaledBulbs(PointF start, PointF end, Dictionary<int, GraphicsPath> paths, IShapeLayout layout, ShapeCacheState cacheState)
        {
            UpdateShapeParts(start, end);
            double d = layout.Bulbsize / 2d;

            double lineMagnitude = m_shapeParts.LineStart.DistanceFrom(m_shapeParts.LineEnd);
            // Integer division. For example, a shaft of 100 with 10-pixel bulbs and a gap of 5
            // fits 6 bulbs. The extra space is then (100 − 60)/6 ≈ 6.67, so bulbs sit at 5, 21.7,
            // 38.3, 55, 71.7 and 88.3.
            int totalLineBulbs = (int)lineMagnitude / (layout.Bulbsize + layout.BulbSeparation);
            double extraSpace = (lineMagnitude - (totalLineBulbs * layout.Bulbsize)) / totalLineBulbs;
            PointF point;
            int[] keys = paths.Keys.ToArray();
            int pathIndex = 0;
            while (d < lineMagnitude)
            {
                point = BMath.PointFOnLineAt(m_shapeParts.LineStart, m_shapeParts.LineEnd, d);
                paths[keys[pathIndex]].AddEllipse(point.X - layout.Bulbsize / 2, point.Y - layout.Bulbsize / 2, layout.Bulbsize, layout.Bulbsize);

                d += layout.Bulbsize + extraSpace;
                pathIndex++;
                if (pathIndex == keys.Count())
                    pathIndex = 0;
            }
            // Arc length of the hook, π r.
            lineMagnitude = 2 * m_shapeParts.ArchRadius * Math.PI / 2;
            totalLineBulbs = (int)lineMagnitude / (layout.Bulbsize + layout.BulbSeparation);
            extraSpace = (lineMagnitude - (totalLineBulbs * layout.Bulbsize)) / totalLineBulbs;

            double angleStep = 180.0 / (totalLineBulbs - 1);
            // The same spacing as the arch. For radius 50 with the same bulbs, 10 fit, and the
            // step is (180 − 20)/9 ≈ 17.8°.
            angleStep = (180 - angleStep) / (totalLineBulbs - 1);
            d = layout.Bulbsize / 2d;

            for (int i = 0; i < totalLineBulbs; i++)
            {
                // Negative angles put points above the origin in this class's PointOnCircle, so
                // bulbs run from near 0° on the right, over the top, to about −169° on the left.
                point = PointOnCircle(m_shapeParts.ArchRadius, m_shapeParts.ArchOrigin, (i * -angleStep) - (angleStep / 2));
                paths[keys[pathIndex]].AddEllipse(point.X - layout.Bulbsize / 2, point.Y - layout.Bulbsize / 2, layout.Bulbsize, layout.Bulbsize);
                pathIndex++;
                if (pathIndex == keys.Count())
                    pathIndex = 0;
            }
        }

        public bool HitTest(PointF start, PointF end, Point p, IShapeLayout layout, ShapeCacheState cacheState)
        {
            Pen pen = new Pen(Color.White, layout.Bulbsize);
            GraphicsPath path = GetGraphicsPath(start, end);
            // The path is widened by a bulb-wide pen before the outline test, so hits register
            // across roughly a bulb's width around both the arc and the shaft.
            path.Widen(pen);
            bool hit = path.IsOutlineVisible(p, pen);
            path.Dispose();
            pen.Dispose();
            return hit;
        }

        public void Save(XmlNode node)
        {
            Vixen.Xml.SetAttribute(node, "Name", Name);
        }

        /// <summary>
        /// Starts a new figure before each part so the arc and the line are not joined by a
        /// connecting segment. The caller disposes the returned path.
        /// </summary>
        GraphicsPath GetGraphicsPath(PointF start, PointF end)
        {
            GraphicsPath gp = new GraphicsPath();
            UpdateShapeParts(start, end);
            gp.StartFigure();
            // Start 180 with a sweep of 180 goes clockwise from the left edge through the top,
            // which draws the upper half.
            gp.AddArc(m_shapeParts.ArchRectangle, 180, 180);
            gp.StartFigure();
            gp.AddLine(m_shapeParts.LineStart, m_shapeParts.LineEnd);
            return gp;
        }

        /// <summary>
        /// If the bounds come back as left 20, top 50, width 80 and bottom 250, the radius is 40
        /// and the arch square is (20,50,80,80). With start X at 100, the shaft then runs from
        /// (100,90) to (100,250) down the right side.
        /// </summary>
        void UpdateShapeParts(PointF start, PointF end)
        {
            RectangleF rect = BMath.GetBoundsRectangleF(start, end, true);
            float radius = rect.Width / 2;
            // A zero-width drag would give an empty arch square, so the radius falls back to 1.
            if (radius == 0)
                radius = 1;
            m_shapeParts.ArchRectangle = new RectangleF(rect.Left, rect.Top, radius * 2, radius * 2);

            m_shapeParts.LineStart = new PointF(start.X, rect.Top + radius);
            m_shapeParts.LineEnd = new PointF(start.X, rect.Bottom);
        }

        /// <summary>
        /// Takes degrees. Because screen Y points down, positive angles turn clockwise. Radius 10
        /// about (0,0) at 90° gives (0,10), directly below the origin.
        /// </summary>
        public static PointF PointOnCircle(float radius, PointF origin, double angle)
        {
            float pOnCircleX = (float)(radius * Math.Cos(angle * Math.PI / 180) + origin.X);
            float pOnCircleY = (float)(radius * Math.Sin(angle * Math.PI / 180) + origin.Y);
            return new PointF(pOnCircleX, pOnCircleY);
        }

        #region IPropertyEditorControl interface

        public IPropertyData[] ShapePropertyData
        {
            get
            {
                var list = new List<IPropertyData>();
                list.Add(new StringPropertyData
                {
                    DisplayText = "Name",
                    IsTitle = true,
                    GetValue = () => Name,
                    SetValue = (x) => Name = x
                });

                return list.ToArray();
            }
        }
        #endregion

        /// <summary>
        /// Only the line ends and the arch square are stored; the origin and radius are derived
        /// from the square each time they are read.
        /// </summary>
        struct ShapeParts
        {
            PointF lineStart;
            public PointF LineStart
            {
                get { return lineStart; }
                set { lineStart = value; }
            }
            PointF lineEnd;
            public PointF LineEnd
            {
                get { return lineEnd; }
                set { lineEnd = value; }
            }
            RectangleF archRectangle;
            public RectangleF ArchRectangle
            {
                get { return archRectangle; }
                set { archRectangle = value; }
            }
            public PointF ArchOrigin { get { return new PointF(ArchRectangle.X + ArchRectangle.Width / 2, ArchRectangle.Y + ArchRectangle.Height / 2); } }
            public float ArchRadius { get { return ArchRectangle.Width / 2; } }
            
            public override string ToString()
            {
                return $"LineStart: {LineStart}\n LineEnd: {LineEnd}\n ArchRectangle: {ArchRectangle}\n ArchOrigin: {ArchOrigin}";
            }
        }
    }

    /// <summary>
    /// Draws a straight line between the two points, with bulbs spaced along it.
    /// </summary>
    [Serializable]
    public class LineRenderer : IShapeRenderer
    {
        Action m_notifyOnPropertyChanged;
        public string Name { get; set; } = "Line";

        public LineRenderer()
        {
        }

        public LineRenderer(XmlNode node)
        {
            if (node.Attributes["Name"] != null)
                Name = node.Attributes["Name"].Value;
        }

        public void NotifyOnPropertyChanged(Action notifyOnPropertyChanged)
        {
            m_notifyOnPropertyChanged = notifyOnPropertyChanged;
        }

        public void Draw(Graphics g, PointF start, PointF end, Color color, IShapeLayout layout, ShapeCacheState cacheState)
        {
            Pen pen = new Pen(color, layout.Weight);
            g.DrawLine(pen, start, end);
            pen.Dispose();
        }

        public void GetScaledBulbs(PointF start, PointF end, Dictionary<int, GraphicsPath> paths, IShapeLayout layout, ShapeCacheState cacheState)
        {
            // Point.Round snaps both endpoints to whole pixels before bulbs are laid along the
            // line.
            ShapesCommon.RenderLineBulbs(paths, Point.Round(start), Point.Round(end), layout.Bulbsize, layout.BulbSeparation, 0);
        }

        public bool HitTest(PointF start, PointF end, Point p, IShapeLayout layout, ShapeCacheState cacheState)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddLine(start, end);
            // The pen is twice the bulb size wide, so points within about one bulb of the line
            // count as hits.
            Pen pen = new Pen(Color.White, layout.Bulbsize * 2);
            bool hit = path.IsOutlineVisible(p, pen);
            path.Dispose();
            pen.Dispose();
            return hit;
        }

        public void Save(XmlNode node)
        {
            Vixen.Xml.SetAttribute(node, "Name", Name);
        }

        #region IPropertyEditorControl Implementation

        public IPropertyData[] ShapePropertyData
        {
            get
            {
                var list = new List<IPropertyData>();
                list.Add(new StringPropertyData
                {
                    DisplayText = "Name",
                    IsTitle = true,
                    GetValue = () => Name,
                    SetValue = (x) => Name = x
                });
                return list.ToArray();
            }
        }
        #endregion
    }

    /// <summary>
    /// Draws a filled rectangle, with bulbs laid out as vertical columns across its width.
    /// </summary>
    [Serializable]
    public class RectangleRenderer : IShapeRenderer
    {
        Action m_notifyOnPropertyChanged;
        public string Name { get; set; } = "Rectangle";

        public RectangleRenderer()
        {
        }

        public RectangleRenderer(XmlNode node)
        {
            if (node.Attributes["Name"] != null)
                Name = node.Attributes["Name"].Value;
        }
        public void NotifyOnPropertyChanged(Action notifyOnPropertyChanged)
        {
            m_notifyOnPropertyChanged = notifyOnPropertyChanged;
        }

        public void Draw(Graphics g, PointF start, PointF end, Color color, IShapeLayout layout, ShapeCacheState cacheState)
        {
            SolidBrush brush = new SolidBrush(color);
            g.FillRectangle(brush, ShapesCommon.GetRectF(start, end, true));
            brush.Dispose();
        }

        /// <summary>
        /// Lays out one column per bulb-plus-gap of width, each running from top to bottom. For a
        /// width of 100 with 10-pixel bulbs and a gap of 5, that is 6 columns, the first centered 5
        /// pixels in. The value each RenderLineBulbs call returns is passed as the starting
        /// argument of the next column and reset to 0 whenever it equals the assigned channel
        /// count.
        /// </summary>
        public void GetScaledBulbs(PointF start, PointF end, Dictionary<int, GraphicsPath> paths, IShapeLayout layout, ShapeCacheState cacheState)
        {
            RectangleF rect = ShapesCommon.GetRectF(start, end, true);
            // A rectangle under a pixel wide or high empties the caller's whole dictionary instead
            // of adding any bulbs.
            if (rect.Width < 1 || rect.Height < 1)
            {
                paths.Clear();
                return;
            }
            int totalBulbsThatFit = (int)(rect.Width / (layout.Bulbsize + layout.BulbSeparation));
            PointF start2 = new PointF(rect.Left + layout.Bulbsize / 2f, rect.Top);
            PointF end2 = new PointF(rect.Left + layout.Bulbsize / 2f, rect.Bottom);
            SizeF incrementSize = new SizeF(layout.Bulbsize + layout.BulbSeparation, 0);
            int remainingKeysCount = layout.AssignedChannels.Count();
            for (int i = 0; i < totalBulbsThatFit; i++)
            {
                if (remainingKeysCount == layout.AssignedChannels.Count())
                    remainingKeysCount = 0;
                remainingKeysCount = ShapesCommon.RenderLineBulbs(paths, start2, end2, layout.Bulbsize, layout.BulbSeparation, remainingKeysCount);
                start2 += incrementSize;
                end2 += incrementSize;
            }
        }

        /// <summary>
        /// This test uses GetRectF with false, unlike Draw, and counts any point inside the
        /// rectangle as a hit.
        /// </summary>
        public bool HitTest(PointF start, PointF end, Point p, IShapeLayout layout, ShapeCacheState cacheState)
        {
            return ShapesCommon.GetRectF(start, end, false).Contains(p);
        }

        public void Save(XmlNode node)
        {
            Vixen.Xml.SetAttribute(node, "Name", Name);
        }

        #region IPropertyEditorControl Implementation

        public IPropertyData[] ShapePropertyData
        {
            get
            {
                var list = new List<IPropertyData>();
                list.Add(new StringPropertyData
                {
                    DisplayText = "Name",
                    IsTitle = true,
                    GetValue = () => Name,
                    SetValue = (x) => Name = x
                });
                return list.ToArray();
            }
        }
        #endregion
    }
}
