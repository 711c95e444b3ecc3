/*
 * Checks the plug-in through the calls the host makes: Initialize on a setup node fills the
 * settings and shapes, the filtering binding narrows a channel list, and Startup, Event and
 * Shutdown put a preview on screen whose red pixels are counted. RedPixelsAfter registers a
 * HostSystem under ISystem before Startup, so the preview form the plug-in creates is recorded in
 * LastForm and can be drawn to a bitmap after one Event.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BlitzenPreview.Common.SearchableBindingList;
using BlitzenPreview.Shapes;
using BlitzenPreview.Shapes.Renderers;
using BlitzenPreview.UI;
using Vixen;
using Xunit;
using static BlitzenPreview.Tests.Host;

namespace BlitzenPreview.Tests
{
    public class PlugInTests
    {
        [Fact]
        public void InitializeOnAnEmptySetupNodeGivesTheDefaults()
        {
            // An empty node gives brightness 10, bulb size 4, an identity dimming curve that maps
            // each value from 0 to 255 to itself, and no background image.
            var settings = SettingsOf(Initialize(SetupNode()));

            Assert.Equal(10, settings.Brightness);
            Assert.Equal(4, settings.BulbSize);
            Assert.Equal(Enumerable.Range(0, 256).Select(i => (byte)i), settings.DimmingCurve);
            Assert.Null(settings.OriginalImage);
        }

        [Fact]
        public void SavedShapeIsReadBackByInitialize()
        {
            var node = SetupNode();
            // The shape is saved under a Shapes child of the node, and a new Initialize on the
            // same node must rebuild it with its renderer type, name, strand count, channels and
            // both points.
            var shape = new GenericShape(new MegaTreeRenderer { Name = "Tree", StrandCount = 8 }, new PointF(0.1f, 0.2f), new PointF(0.3f, 0.9f));
            shape.AssignChannels(new List<int> { 3, 2 });
            shape.Save(Xml.GetNodeAlways(node, "Shapes"));

            var read = Assert.Single(ShapesOf(Initialize(node)));
            var renderer = Assert.IsType<MegaTreeRenderer>(read.Renderer);
            Assert.Equal("Tree", read.Name);
            Assert.Equal(8, renderer.StrandCount);
            // The channels come back as 3, 2, in the order they were assigned, not sorted.
            Assert.Equal(new[] { 3, 2 }, read.AssignedChannels);
            Assert.Equal(new PointF(0.1f, 0.2f), read.StartPoint);
            Assert.Equal(new PointF(0.3f, 0.9f), read.EndPoint);
        }

        [Fact]
        public void ChannelFilterKeepsTheNamesThatContainTheTextInAnyCase()
        {
            var channels = new List<Channel> { new Channel { Name = "Roof Red" }, new Channel { Name = "Tree" }, new Channel { Name = "roof blue" } };
            // Filtering matches a substring without regard to case: ROOF keeps Roof Red and roof
            // blue but not Tree, and an empty filter brings back all three.
            var binding = new CollectionBinding<Channel>(channels);

            binding.Filter("ROOF");
            Assert.Equal(new[] { "Roof Red", "roof blue" }, binding.Cast<Channel>().Select(c => c.Name));
            binding.Filter("");
            Assert.Equal(3, binding.Count);
        }

        [Fact]
        public void PlugInNamesItselfToTheHost()
        {
            // The host reads these three strings through IPlugIn.
            IPlugIn plugIn = new VixenInit();
            Assert.Equal("Blitzen Preview", plugIn.Name);
            Assert.Equal("Alex Sample", plugIn.Author);
            Assert.Equal("An updated preview for Vixen 2.x", plugIn.Description);
        }

        /// <summary>
        /// One line across the middle of the canvas, from x 0.1 to 0.9 at y 0.5, on a single
        /// channel, by default 0, which is Roof Red in Color.Red, drawn at the given bulb size.
        /// </summary>
        static string RedLine(int bulbSize = 6, int channel = 0) =>
            "<Bulbsize>" + bulbSize + "</Bulbsize><Shapes><GenericShape><Start X=\"0.1\" Y=\"0.5\" /><End X=\"0.9\" Y=\"0.5\" />" +
            "<Renderer>LineRenderer</Renderer><Channels><Channel>" + channel + "</Channel></Channels></GenericShape></Shapes>";

        /// <summary>Starts the preview through the host's ISystem, sends one event, and counts the canvas's red pixels.</summary>
        static int RedPixelsAfter(VixenInit plugIn, byte[] channelValues)
        {
            var system = new HostSystem();
            Interfaces.Available["ISystem"] = system;
            plugIn.Startup();
            // Startup must have built an ExecuteForm through HostSystem.InstantiateForm, which
            // keeps it in LastForm.
            var form = Assert.IsType<ExecuteForm>(system.LastForm);
            try {
                plugIn.Event(channelValues);
                var canvas = Find<PictureBox>(form, "pictureBoxCanvas");
                var bitmap = new Bitmap(canvas.Width, canvas.Height);
                // Draws the canvas control into a bitmap so its pixels can be read back one by
                // one.
                canvas.DrawToBitmap(bitmap, new Rectangle(Point.Empty, canvas.Size));
                int red = 0;
                for (int x = 0; x < bitmap.Width; x++) {
                    for (int y = 0; y < bitmap.Height; y++) {
                        Color c = bitmap.GetPixel(x, y);
                        // A pixel counts as red when R is above 200 and G and B are below 60, so
                        // lime and blue bulbs never count.
                        if (c.R > 200 && c.G < 60 && c.B < 60) red++;
                    }
                }
                return red;
            } finally {
                // Shutdown runs even when the count throws, and must leave the preview form
                // disposed.
                plugIn.Shutdown();
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void PreviewLightsAChannelsBulbsInItsColourAtTheBulbSizeThroughTheDimmingCurve()
        {
            // A full value on channel 0 draws red; full values on the other three with 0 on
            // channel 0 draw none, since those channels are lime, red but not assigned to the
            // line, and blue.
            Assert.True(RedPixelsAfter(Initialize(SetupNode(RedLine())), new byte[] { 255, 0, 0, 0 }) > 100);
            Assert.Equal(0, RedPixelsAfter(Initialize(SetupNode(RedLine())), new byte[] { 0, 255, 255, 255 }));

            // Bulb size 10 must give more than twice the red pixels of bulb size 3.
            Assert.True(RedPixelsAfter(Initialize(SetupNode(RedLine(10))), new byte[] { 255, 0, 0, 0 }) > 2 * RedPixelsAfter(Initialize(SetupNode(RedLine(3))), new byte[] { 255, 0, 0, 0 }));

            // a profile whose plug-in starts at the second channel lights its channels in their own colours
            var fromSecond = SetupNode(RedLine(channel: 2));
            fromSecond.Attributes["from"].Value = "2";
            // The line uses channel 2 and only the third value is 255; channel 2 is Tree Red, so
            // red appears only when value and colour are both taken for that channel.
            Assert.True(RedPixelsAfter(Initialize(fromSecond), new byte[] { 0, 0, 255, 0 }) > 100);

            // A curve of 256 zeros maps every input to 0, so even a value of 255 lights nothing.
            string darkCurve = string.Join(",", Enumerable.Repeat(0, 256));
            Assert.Equal(0, RedPixelsAfter(Initialize(SetupNode(RedLine() + "<DimmingCurve>" + darkCurve + "</DimmingCurve>")), new byte[] { 255, 0, 0, 0 }));
        }
    }
}
