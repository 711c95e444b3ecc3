/*
 * Builds a shape from screen points: StartShape takes the start and end points and optional
 * channels, MoveEndPoint takes a new end point, and EndShape takes a final end point and returns
 * an IShape.
 */
using BlitzenPreview.PropertyEditor;
using BlitzenPreview.Shapes;
using System.Collections.Generic;
using System.Drawing;

namespace BlitzenPreview.Tools
{
    public interface ITool : IEditablePropertyOwner
    {
        string DisplayName { get; set; }

        void Draw(Graphics g, Size scaleDimensions, Color color, int weight);

        void StartShape(Point startAt, Point endAt, Size scaleDimensions, List<int> assignChannels = null);

        void MoveEndPoint(Point moveTo, Size scaleDimensions);

        IShape EndShape(Point endPoint, Size scaleDimensions);

        IPropertyData[] ShapeToolPropertyData { get; }

        void Cancel();
    }
}
