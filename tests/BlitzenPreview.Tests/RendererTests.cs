/*
 * Exercises the renderers through GenericShape: a shape between two fractional points is scaled to
 * a pixel size, and GetScaledBulbs returns the bulbs as one path per channel, keyed by channel.
 * The tests check where those paths fall, which channel each bulb takes, and how HitTest treats
 * points near and away from a straight shape.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BlitzenPreview.Shapes;
using BlitzenPreview.Shapes.Renderers;
using Xunit;

namespace BlitzenPreview.Tests
{
    public class RendererTests
    {
        /// <summary>
        /// Nine names are turned into full type names in the Renderers namespace, BethlehemStar is
        /// added by its own full name, and each becomes one theory case.
        /// </summary>
        public static IEnumerable<object[]> Renderers() =>
            new[] { "Line", "Rectangle", "Arch", "CandyCane", "MegaTree", "StarBurst", "Triangle", "Wreath", "ShootingPost" }
                .Select(n => "BlitzenPreview.Shapes.Renderers." + n + "Renderer")
                .Concat(new[] { typeof(BethlehemStar).FullName })
                .Select(n => new object[] { n });

        [Theory]
        [MemberData(nameof(Renderers))]
        public void BulbsLieInTheAssignedChannelsPathsInsideTheShape(string rendererTypeName)
        {
            // Assembly.GetType gives null for a misspelt name and CreateInstance then throws, and
            // each listed renderer needs a public parameterless constructor.
            var renderer = (IShapeRenderer)Activator.CreateInstance(typeof(GenericShape).Assembly.GetType(rendererTypeName));
            // On a 500 by 500 canvas the points (0.2, 0.2) and (0.6, 0.6) become (100, 100) and
            // (300, 300), the box checked below.
            var shape = new GenericShape(renderer, new PointF(0.2f, 0.2f), new PointF(0.6f, 0.6f));
            shape.AssignChannels(new List<int> { 0, 1, 2 });

            var paths = shape.GetScaledBulbs(4, 0, new Size(500, 500));

            // Every key returned must be one of the assigned channels, though a channel may have
            // no entry.
            Assert.Subset(new HashSet<int> { 0, 1, 2 }, new HashSet<int>(paths.Keys));
            var lit = paths.Values.Where(p => p.PointCount > 0).ToList();
            Assert.NotEmpty(lit);
            var bounds = new RectangleF(100, 100, 200, 200);
            // Inflating by 8 on each side allows 92 to 308 on both axes, room for bulbs drawn
            // around points on the box's edge.
            bounds.Inflate(8, 8);
            Assert.All(lit, p => Assert.True(bounds.Contains(p.GetBounds()), rendererTypeName + " " + p.GetBounds()));
        }

        [Theory]
        [InlineData(typeof(LineRenderer))]
        [InlineData(typeof(ShootingPostRenderer))]
        public void StraightShapesAreHitNearTheirLineOnly(Type rendererType)
        {
            // At 640 by 480 the line runs from (64, 240) to (320, 96); at x 194, about half way
            // along, it is near y 167, so (194, 168) lies about a pixel off it and (194, 190)
            // about 23 below.
            var shape = new GenericShape((IShapeRenderer)Activator.CreateInstance(rendererType), new PointF(0.1f, 0.5f), new PointF(0.5f, 0.2f));
            var size = new Size(640, 480);
            shape.GetScaledBulbs(4, 0, size);

            Assert.True(shape.HitTest(new Point(194, 168), size));
            Assert.False(shape.HitTest(new Point(194, 190), size));
        }

        [Theory]
        [InlineData(typeof(ArchRenderer))]
        [InlineData(typeof(ShootingPostRenderer))]
        public void SegmentsWiderThanTheAssignedChannelsStillLightEachChannel(Type rendererType)
        {
            var renderer = (IShapeRenderer)Activator.CreateInstance(rendererType);
            // Set by reflection on the concrete renderer type; four channels per segment is more
            // than the three assigned.
            rendererType.GetProperty("ChannelsPerSegment").SetValue(renderer, 4);
            var shape = new GenericShape(renderer, new PointF(0.2f, 0.6f), new PointF(0.6f, 0.2f));
            shape.AssignChannels(new List<int> { 0, 1, 2 });

            var paths = shape.GetScaledBulbs(4, 0, new Size(500, 500));

            // paths[c] throws if a channel has no entry at all, and an empty path fails the count.
            Assert.All(new[] { 0, 1, 2 }, c => Assert.True(paths[c].PointCount > 0, rendererType.Name + " channel " + c));
        }

        [Fact]
        public void WreathDraggedUpAndLeftLiesInTheSquareBetweenItsStartAndEnd()
        {
            // In pixels the start is (300, 300) and the end (150, 100), so the drag spans 150
            // across and 200 up.
            var shape = new GenericShape(new WreathRenderer(), new PointF(0.6f, 0.6f), new PointF(0.3f, 0.2f));
            shape.AssignChannels(new List<int> { 0 });

            var bulbs = shape.GetScaledBulbs(4, 0, new Size(500, 500))[0];

            Assert.True(bulbs.PointCount > 0);
            // The expected square has side 150, the smaller span, running from the start corner up
            // and left to (150, 150); inflating by 1 allows for rounding.
            var square = new RectangleF(150, 150, 150, 150);
            square.Inflate(1, 1);
            Assert.True(square.Contains(bulbs.GetBounds()), bulbs.GetBounds().ToString());
        }

        [Fact]
        public void RectangleColumnsGoOnWithTheChannelAfterTheColumnBefore()
        {
            // The box is 100 to 300 on each axis, so the points checked below sit near its
            // top-left corner, 4 pixels apart across.
            var shape = new GenericShape(new RectangleRenderer(), new PointF(0.2f, 0.2f), new PointF(0.6f, 0.6f));
            shape.AssignChannels(new List<int> { 0, 1, 2 });

            var paths = shape.GetScaledBulbs(4, 0, new Size(500, 500));

            // 49 bulbs fit a column, so the second column's top bulb takes the channel after the first's
            Assert.Equal(0, paths.Single(p => p.Value.IsVisible(102, 102)).Key);
            Assert.Equal(1, paths.Single(p => p.Value.IsVisible(106, 102)).Key);
        }
    }
}
