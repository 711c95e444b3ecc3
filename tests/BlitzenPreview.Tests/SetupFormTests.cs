/*
 * Drives the setup dialog as a user would, through Host, and checks what the plug-in wrote to the
 * setup node. Each test builds a node, runs Setup with a set of actions and closes the dialog with
 * OK or Cancel; a second Initialize on the same node then reads back what was saved. The four
 * channels from Host are Roof Red, Roof Green, Tree Red and Tree Blue at positions 0 to 3, and
 * drags are given as fractions of the canvas.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BlitzenPreview.Shapes.Renderers;
using Xunit;
using static BlitzenPreview.Tests.Host;

namespace BlitzenPreview.Tests
{
    public class SetupFormTests
    {
        /// <summary>
        /// One saved line named Gutter from (0.2, 0.2) to (0.6, 0.2) on channel 0; its middle,
        /// (0.4, 0.2), is where the tests press to select or move it.
        /// </summary>
        const string SavedLine =
            "<Shapes><GenericShape><Start X=\"0.2\" Y=\"0.2\" /><End X=\"0.6\" Y=\"0.2\" />" +
            "<Renderer Name=\"Gutter\">LineRenderer</Renderer><Channels><Channel>0</Channel></Channels></GenericShape></Shapes>";

        [Fact]
        public void ShapeDrawnWithAToolIsSavedWithItsChannelsAndReadBack()
        {
            var node = SetupNode();
            Setup(Initialize(node), form => {
                SelectTool(form, "Candy Cane");
                // Roof Green and Tree Blue are positions 1 and 3, the channel list expected below.
                SelectChannels(form, "Roof Green", "Tree Blue");
                Drag(form, new PointF(0.25f, 0.25f), new PointF(0.5f, 0.75f));
            }, DialogResult.OK);

            var shape = Assert.Single(ShapesOf(Initialize(node)));
            Assert.Equal("CandyCaneRenderer", shape.Renderer.GetType().Name);
            Assert.Equal(new[] { 1, 3 }, shape.AssignedChannels);
            // Two decimal places allow for Drag truncating fractions to whole pixels.
            Assert.Equal(0.25f, shape.StartPoint.X, 2);
            Assert.Equal(0.75f, shape.EndPoint.Y, 2);
        }

        [Fact]
        public void MovedShapeKeepsItsNewPlace()
        {
            var node = SetupNode(SavedLine);
            // Pressing at the line's middle and releasing at (0.5, 0.5) moves it by (0.1, 0.3):
            // the start goes from (0.2, 0.2) to (0.3, 0.5) and the end x from 0.6 to 0.7.
            Setup(Initialize(node), form => Drag(form, new PointF(0.4f, 0.2f), new PointF(0.5f, 0.5f)), DialogResult.OK);

            var shape = Assert.Single(ShapesOf(Initialize(node)));
            Assert.Equal(0.3f, shape.StartPoint.X, 2);
            Assert.Equal(0.5f, shape.StartPoint.Y, 2);
            Assert.Equal(0.7f, shape.EndPoint.X, 2);
        }

        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            // A 4 by 3 PNG with one orange pixel at (1, 2), stored as base64, lets the test check
            // that the image survives the round trip pixel for pixel.
            var image = new Bitmap(4, 3);
            image.SetPixel(1, 2, Color.Orange);
            var strm = new MemoryStream();
            image.Save(strm, ImageFormat.Png);
            // A reversed curve, 255 down to 0, differs from the identity default, so reading it
            // back shows it was kept rather than reset.
            string curve = string.Join(",", Enumerable.Range(0, 256).Select(i => 255 - i));
            var node = SetupNode("<BackgroundImage>" + System.Convert.ToBase64String(strm.ToArray()) + "</BackgroundImage><DimmingCurve>" + curve + "</DimmingCurve>");

            Setup(Initialize(node), form => {
                // Only brightness and bulb size change in the dialog; the image and curve come
                // from the node and must be written back unchanged.
                Find<NumericUpDown>(form, "numericUpDownBrightness").Value = 15;
                Find<NumericUpDown>(form, "numericUpDownBulbSize").Value = 7;
            }, DialogResult.OK);

            var settings = SettingsOf(Initialize(node));
            Assert.Equal(15, settings.Brightness);
            Assert.Equal(7, settings.BulbSize);
            Assert.Equal(Color.Orange.ToArgb(), ((Bitmap)settings.OriginalImage).GetPixel(1, 2).ToArgb());
            Assert.Equal(curve, string.Join(",", settings.DimmingCurve));
            // The node held no canvas size, yet after OK and a new Initialize both dimensions must
            // be positive.
            Assert.True(settings.CanvasWidth > 0 && settings.CanvasHeight > 0);
        }

        [Fact]
        public void CancelLeavesTheNodeAsItWas()
        {
            var node = SetupNode(SavedLine);
            var plugIn = Initialize(node);
            // The node's whole text before Setup; a new shape and a brightness change followed by
            // Cancel must leave it exactly the same.
            string before = node.OuterXml;
            Setup(plugIn, form => {
                SelectTool(form, "Wreath");
                Drag(form, new PointF(0.5f, 0.5f), new PointF(0.7f, 0.7f));
                Find<NumericUpDown>(form, "numericUpDownBrightness").Value = 3;
            }, DialogResult.Cancel);

            Assert.Equal(before, node.OuterXml);
        }

        [Fact]
        public void EditsMadeThroughNotifyingEditorsReachTheRendererAndAreSaved()
        {
            var node = SetupNode();
            // DefaultStrandCount is static and the strand count set on the tool's editor may reach
            // it, so it is restored in finally to keep other tests on the usual default.
            int defaultStrands = MegaTreeRenderer.DefaultStrandCount;
            try {
                Setup(Initialize(node), form => {
                    SelectTool(form, "MegaTree");
                    var editors = Find<FlowLayoutPanel>(form, "flowLayoutPanelProperties").Controls;
                    // With the MegaTree tool chosen, the first editor holds a strand count, set to
                    // 6 before drawing.
                    editors[0].Controls.OfType<NumericUpDown>().Single().Value = 6;
                    Drag(form, new PointF(0.1f, 0.1f), new PointF(0.4f, 0.8f));
                    // No tool, then a press and release at one point inside the tree's box (0.1 to
                    // 0.4 across, 0.1 to 0.8 down), selects the drawn tree.
                    Find<Button>(form, "buttonNoTool").PerformClick();
                    Drag(form, new PointF(0.25f, 0.5f), new PointF(0.25f, 0.5f));
                    // The selected tree's strand editor shows 6, the count set on the tool before
                    // it was drawn.
                    Assert.Equal(6, editors[1].Controls.OfType<NumericUpDown>().Single().Value);
                    // These edits to name and strand count must reach the renderer with no further
                    // action, as the saved values below show.
                    editors[0].Controls.OfType<TextBox>().Single().Text = "Big tree";
                    editors[1].Controls.OfType<NumericUpDown>().Single().Value = 12;
                }, DialogResult.OK);
            } finally {
                MegaTreeRenderer.DefaultStrandCount = defaultStrands;
            }

            var renderer = Assert.IsType<MegaTreeRenderer>(Assert.Single(ShapesOf(Initialize(node))).Renderer);
            Assert.Equal("Big tree", renderer.Name);
            Assert.Equal(12, renderer.StrandCount);
        }
    
        [Fact]
        public void KeysCopyPasteAndDeleteTheSelectedShapeAndEscapeCancelsADrawing()
        {
            var node = SetupNode(SavedLine);
            Setup(Initialize(node), form => {
                // A press and release on the Gutter line's middle selects it, and Ctrl+C copies
                // it.
                Drag(form, new PointF(0.4f, 0.2f), new PointF(0.4f, 0.2f));
                Key(form, Keys.Control | Keys.C);
                // A click on empty canvas at (0.1, 0.7) gives the place where Ctrl+V puts the
                // copy.
                Drag(form, new PointF(0.1f, 0.7f), new PointF(0.1f, 0.7f));
                Key(form, Keys.Control | Keys.V);
                // The original is selected again and deleted.
                Drag(form, new PointF(0.4f, 0.2f), new PointF(0.4f, 0.2f));
                Key(form, Keys.Delete);
                SelectTool(form, "Arch");
                // Escape comes while the button is still down, so the arch being drawn is dropped
                // and not saved.
                Drag(form, new PointF(0.5f, 0.5f), new PointF(0.8f, 0.8f), () => Key(form, Keys.Escape));
            }, DialogResult.OK);

            var pasted = Assert.Single(ShapesOf(Initialize(node)));
            Assert.Equal("Gutter", pasted.Name);
            // The copy starts at the click, (0.1, 0.7), and keeps the original's 0.4 width, so its
            // end x is 0.1 + 0.4 = 0.5.
            Assert.Equal(0.1f, pasted.StartPoint.X, 2);
            Assert.Equal(0.7f, pasted.StartPoint.Y, 2);
            Assert.Equal(0.5f, pasted.EndPoint.X, 2);
        }

        [Fact]
        public void ChannelButtonsActOnTheFilteredSelectionByItsPlaceInTheWholeList()
        {
            var node = SetupNode(SavedLine);
            var plugIn = Initialize(node);
            Setup(plugIn, form => {
                var channels = Find<ListBox>(form, "listBoxChannels");
                Drag(form, new PointF(0.4f, 0.2f), new PointF(0.4f, 0.2f));
                // TREE shows only Tree Red and Tree Blue, matched regardless of case.
                Find<TextBox>(form, "textBoxFilter").Text = "TREE";
                Assert.Equal(2, channels.Items.Count);
                SelectChannels(form, "Tree Red", "Tree Blue");
                // Assigning adds positions 2 and 3 beside the shape's channel 0, their places in
                // the whole list, not 0 and 1 in the filtered list.
                Find<Button>(form, "buttonAssign").PerformClick();
                SelectChannels(form, "Tree Red");
                Find<Button>(form, "buttonRemove").PerformClick();
                // Removing Tree Red takes out position 2, leaving 0 and 3.
                Assert.Equal(new[] { 0, 3 }, ShapesOf(plugIn)[0].AssignedChannels);
                Find<TextBox>(form, "textBoxFilter").Text = "";
                Assert.Equal(4, channels.Items.Count);
                // Clear empties the shape's channels, and that is what OK saves.
                Find<Button>(form, "buttonClear").PerformClick();
            }, DialogResult.OK);

            Assert.Empty(Assert.Single(ShapesOf(Initialize(node))).AssignedChannels);
        }

        [Fact]
        public void ChannelListSortsByNameGroupsByColourKeepsThatOrderUnderAFilterAndReturnsToTheProfilesOrder()
        {
            // Closed with Cancel, since only the order the list shows is checked.
            Setup(Initialize(SetupNode()), form => {
                var channels = Find<ListBox>(form, "listBoxChannels");
                string[] Shown() => channels.Items.Cast<Vixen.Channel>().Select(c => c.Name).ToArray();
                // Index 2 lists the names in descending order.
                Find<ComboBox>(form, "comboBoxChannelOrder").SelectedIndex = 2;
                Assert.Equal(new[] { "Tree Red", "Tree Blue", "Roof Red", "Roof Green" }, Shown());
                Find<CheckBox>(form, "checkBoxGroupByColor").Checked = true;
                // Grouping by colour puts Tree Blue and Roof Green first and the two red channels
                // together, keeping the descending order inside the red group.
                Assert.Equal(new[] { "Tree Blue", "Roof Green", "Tree Red", "Roof Red" }, Shown());
                Find<TextBox>(form, "textBoxFilter").Text = "roof";
                // The filter keeps the grouped, sorted order for the channels it still shows.
                Assert.Equal(new[] { "Roof Green", "Roof Red" }, Shown());
                Find<ComboBox>(form, "comboBoxChannelOrder").SelectedIndex = 0;
                Find<CheckBox>(form, "checkBoxGroupByColor").Checked = false;
                Find<TextBox>(form, "textBoxFilter").Text = "";
                // With order 0, no grouping and no filter, the list is back in the profile's own
                // order.
                Assert.Equal(new[] { "Roof Red", "Roof Green", "Tree Red", "Tree Blue" }, Shown());
            }, DialogResult.Cancel);
        }
    }
}
