using System.Collections.Generic;
using System.Drawing;
using BlitzenPreview.Shapes;
using BlitzenPreview.Shapes.Renderers;
using Xunit;

namespace BlitzenPreview.Tests
{
    public class RendererTests
    {
        [Fact]
        public void LineHitTest()
        {
            var shape = new GenericShape(new LineRenderer(), new PointF(0.1f, 0.5f), new PointF(0.5f, 0.2f));
            var size = new Size(640, 480);
            shape.GetScaledBulbs(4, 0, size);
            Assert.True(shape.HitTest(new Point(192, 168), size));
        }
    }
}
