/*
 * The plug-in's setup dialog: the user lays shapes over the background photo with the tools,
 * assigns the channels to them, edits their properties and sets the preview's background,
 * brightness, bulb size and dimming curve. The dialog works on the lists and settings that it is
 * given; Save writes them into the setup node under the names that VixenInit reads back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using Vixen;
using BlitzenPreview.Common;
using BlitzenPreview.Common.SearchableBindingList;
using BlitzenPreview.Controls;
using BlitzenPreview.PropertyEditor;
using BlitzenPreview.Shapes;
using BlitzenPreview.Shapes.Renderers;
using BlitzenPreview.Tools;

namespace BlitzenPreview.UI {
	public partial class SetupForm : Form {
		#region Member Variables

		/// <summary>
		/// The bulb keys read in Paint and the indices from SelectedChannelIndices both point into
		/// this list, so its order must stay fixed while shapes refer to it.
		/// </summary>
		private List<Channel> m_channels;
		/// <summary>
		/// This is the caller's own list, edited in place, so additions and deletions reach the
		/// caller whether or not Save is called.
		/// </summary>
		private List<IShape> m_shapes;
		private GlobalSettings m_settings;
		private CollectionBinding<Channel> m_channelBinding;
		/// <summary>
		/// Null means select-and-move mode. Otherwise mouse drags draw a new shape with this tool.
		/// </summary>
		private ITool m_tool;
		private IShape m_selectedShape;
		/// <summary>
		/// The paste source, kept as a separate copy so edits made after Ctrl+C do not change what
		/// gets pasted.
		/// </summary>
		private IShape m_copiedShape;
		/// <summary>
		/// Decides what MouseMove and MouseUp do: None, IsDrawing or IsMoving.
		/// </summary>
		private ShapeActionState m_state = ShapeActionState.None;
		/// <summary>
		/// The last mouse position. Moves are measured from it, and pasted shapes are placed at it.
		/// </summary>
		private Point m_mouseLocation;
		/// <summary>
		/// Working values that are written back to m_settings only in Save.
		/// </summary>
		private Image m_image;
		private byte[] m_dimmingCurve;

		#endregion

		public SetupForm(List<Channel> channels, List<IShape> shapes, GlobalSettings settings, XmlNode setupNode) {
			InitializeComponent();
			m_channels = channels;
			m_shapes = shapes;
			m_settings = settings;
			m_image = settings.OriginalImage;
			m_dimmingCurve = settings.DimmingCurve;
			pictureBoxCanvas.BackgroundImage = m_image;
			// Brightness must lie in 0–20 and BulbSize in 1–50, the designer's ranges, or setting
			// Value throws ArgumentOutOfRangeException.
			numericUpDownBrightness.Value = settings.Brightness;
			numericUpDownBulbSize.Value = settings.BulbSize;

			listBoxTools.Items.AddRange(new object[] {
				new GenericTool("Line", typeof(LineRenderer)),
				new GenericTool("Rectangle", typeof(RectangleRenderer)),
				new GenericTool("Arch", typeof(ArchRenderer)),
				new GenericTool("Candy Cane", typeof(CandyCaneRenderer)),
				new GenericTool("MegaTree", typeof(MegaTreeRenderer)),
				new GenericTool("StarBurst", typeof(StarBurstRenderer)),
				new GenericTool("Triangle", typeof(TriangleRenderer)),
				new GenericTool("Wreath", typeof(WreathRenderer)),
				new GenericTool("Shooting Post", typeof(ShootingPostRenderer)),
				new GenericTool("Bethlehem Star", typeof(BethlehemStar))
			});

			m_channelBinding = new CollectionBinding<Channel>(channels);
			listBoxChannels.DataSource = m_channelBinding;
			// This raises SelectedIndexChanged, which clears any sort so the list starts in
			// profile order.
			comboBoxChannelOrder.SelectedIndex = 0;
			// Existing shapes are subscribed here. Shapes made later are subscribed in AddShape.
			foreach (IShape shape in shapes) {
				shape.ShapePropertyChanged += RedrawCanvas;
			}
		}

		/// <summary>
		/// Writes the canvas size, settings and shapes into the setup node, under the names that
		/// VixenInit reads.
		/// </summary>
		public void Save(XmlNode node) {
			// Every shape call in this form is given the canvas size, so that size is stored with
			// the shapes.
			m_settings.CanvasWidth = pictureBoxCanvas.Width;
			m_settings.CanvasHeight = pictureBoxCanvas.Height;
			m_settings.Brightness = (int)numericUpDownBrightness.Value;
			m_settings.BulbSize = (int)numericUpDownBulbSize.Value;
			m_settings.OriginalImage = m_image;
			m_settings.DimmingCurve = m_dimmingCurve;

			Xml.GetEmptyNodeAlways(node, "CanvasWidth").InnerText = m_settings.CanvasWidth.ToString();
			Xml.GetEmptyNodeAlways(node, "CanvasHeight").InnerText = m_settings.CanvasHeight.ToString();
			Xml.GetEmptyNodeAlways(node, "Brightness").InnerText = m_settings.Brightness.ToString();
			Xml.GetEmptyNodeAlways(node, "Bulbsize").InnerText = m_settings.BulbSize.ToString();

			// An empty string stands for no image. Otherwise the image is stored as base64 PNG.
			string image = string.Empty;
			if (m_image != null) {
				using (MemoryStream strm = new MemoryStream()) {
					m_image.Save(strm, ImageFormat.Png);
					image = Convert.ToBase64String(strm.ToArray());
				}
			}
			Xml.GetEmptyNodeAlways(node, "BackgroundImage").InnerText = image;
			// Joined as decimal bytes, e.g. {0, 128, 255} becomes "0,128,255". A null curve throws
			// here.
			Xml.GetEmptyNodeAlways(node, "DimmingCurve").InnerText = string.Join(",", m_dimmingCurve);

			XmlNode shapesNode = Xml.GetEmptyNodeAlways(node, "Shapes");
			// Shapes are written in list order, which is also the order they are drawn and
			// hit-tested in.
			foreach (IShape shape in m_shapes) {
				shape.Save(shapesNode);
			}
		}

		#region Canvas

		private void pictureBoxCanvas_Paint(object sender, PaintEventArgs e) {
			foreach (IShape shape in m_shapes) {
				// the bulbs in their channels' colours; getting them also gives the shape the bulb size its hit test uses
				foreach (var pair in shape.GetScaledBulbs((int)numericUpDownBulbSize.Value, 0, pictureBoxCanvas.Size)) {
					// pair.Key is an index into m_channels, so each bulb takes its channel's
					// colour.
					using (SolidBrush brush = new SolidBrush(m_channels[pair.Key].Color)) {
						e.Graphics.FillPath(brush, pair.Value);
					}
				}
				// The selected shape is outlined in translucent red and the others in faint white.
				shape.Draw(e.Graphics, pictureBoxCanvas.Size, shape == m_selectedShape ? Color.FromArgb(160, Color.Red) : Color.FromArgb(96, Color.White), 2);
			}
			// The tool's unfinished shape is drawn on top of everything while a drag is in
			// progress.
			if (m_state == ShapeActionState.IsDrawing) {
				m_tool.Draw(e.Graphics, pictureBoxCanvas.Size, Color.FromArgb(192, Color.Yellow), 2);
			}
		}

		private void pictureBoxCanvas_MouseDown(object sender, MouseEventArgs e) {
			// the canvas takes the focus, so that the keys below act on its shapes
			pictureBoxCanvas.Focus();
			// Other buttons only take the focus.
			if (e.Button != MouseButtons.Left) return;
			m_mouseLocation = e.Location;
			if (m_tool != null) {
				// The start and end points begin as the same point, and the new shape gets the
				// channels selected at this moment.
				m_tool.StartShape(e.Location, e.Location, pictureBoxCanvas.Size, SelectedChannelIndices());
				m_state = ShapeActionState.IsDrawing;
			} else {
				// LastOrDefault picks the topmost hit, matching the paint order. A miss clears the
				// selection.
				SelectShape(m_shapes.LastOrDefault(s => s.HitTest(e.Location, pictureBoxCanvas.Size)));
				if (m_selectedShape != null) m_state = ShapeActionState.IsMoving;
			}
			pictureBoxCanvas.Invalidate();
		}

		private void pictureBoxCanvas_MouseMove(object sender, MouseEventArgs e) {
			if (m_state == ShapeActionState.IsDrawing) {
				m_tool.MoveEndPoint(e.Location, pictureBoxCanvas.Size);
			} else if (m_state == ShapeActionState.IsMoving) {
				// The offset is taken from the previous event, not from mouse-down: moving from
				// (100,50) to (104,47) shifts the shape by (4,-3).
				m_selectedShape.Move(e.X - m_mouseLocation.X, e.Y - m_mouseLocation.Y, pictureBoxCanvas.Size);
			}
			// This is updated even when idle, so Ctrl+V pastes at the last cursor position.
			m_mouseLocation = e.Location;
			if (m_state != ShapeActionState.None) pictureBoxCanvas.Invalidate();
		}

		private void pictureBoxCanvas_MouseUp(object sender, MouseEventArgs e) {
			if (m_state == ShapeActionState.IsDrawing) {
				AddShape(m_tool.EndShape(e.Location, pictureBoxCanvas.Size));
			}
			m_state = ShapeActionState.None;
			pictureBoxCanvas.Invalidate();
		}

		private void SetupForm_KeyDown(object sender, KeyEventArgs e) {
			// KeyPreview sends keys to the form first. This check keeps Delete or Ctrl+C typed in
			// a property editor from acting on shapes.
			if (!pictureBoxCanvas.Focused) return;
			if (e.KeyCode == Keys.Escape && m_state == ShapeActionState.IsDrawing) {
				m_tool.Cancel();
				m_state = ShapeActionState.None;
			} else if (e.KeyCode == Keys.Delete && m_selectedShape != null) {
				m_shapes.Remove(m_selectedShape);
				// Clearing the selection also disposes the removed shape's property editors.
				SelectShape(null);
			} else if (e.Control && e.KeyCode == Keys.C && m_selectedShape != null) {
				m_copiedShape = m_selectedShape.Copy();
			} else if (e.Control && e.KeyCode == Keys.V && m_copiedShape != null) {
				// The clipboard instance itself is moved and added, then replaced by a fresh copy
				// so the next paste is a separate shape.
				m_copiedShape.MoveTo(m_mouseLocation, pictureBoxCanvas.Size);
				AddShape(m_copiedShape);
				m_copiedShape = m_copiedShape.Copy();
			}
			pictureBoxCanvas.Invalidate();
		}

		private void AddShape(IShape shape) {
			m_shapes.Add(shape);
			shape.ShapePropertyChanged += RedrawCanvas;
		}

		/// <summary>
		/// Shared by shape changes, property editors and the bulb size spinner.
		/// </summary>
		private void RedrawCanvas(object sender, EventArgs e) {
			pictureBoxCanvas.Invalidate();
		}

		#endregion

		#region Tools and properties

		private void listBoxTools_SelectedIndexChanged(object sender, EventArgs e) {
			// The cast gives null when the selection is cleared. Reselecting then shows the new
			// tool's properties, or none.
			m_tool = listBoxTools.SelectedItem as ITool;
			SelectShape(null);
		}

		private void buttonNoTool_Click(object sender, EventArgs e) {
			// Clearing raises SelectedIndexChanged, which sets m_tool to null.
			listBoxTools.ClearSelected();
		}

		private void SelectShape(IShape shape) {
			m_selectedShape = shape;
			// The controls are snapshotted because disposing a control removes it from the
			// collection being walked.
			foreach (Control editor in flowLayoutPanelProperties.Controls.Cast<Control>().ToList()) {
				editor.Dispose();
			}
			// A selected shape's properties come first, then the tool's. With neither, the panel
			// stays empty.
			IPropertyData[] properties = ((IEditablePropertyOwner)m_selectedShape ?? m_tool)?.EditableProperties;
			if (properties == null) return;
			foreach (IPropertyData data in properties) {
				NotifyingEditor editor = new NotifyingEditor(data);
				editor.PropertyChanged += RedrawCanvas;
				flowLayoutPanelProperties.Controls.Add(editor);
			}
		}

		#endregion

		#region Channels

		/// <summary>
		/// The selected channels' indices in the channel list that the dialog was given.
		/// </summary>
		private List<int> SelectedChannelIndices() {
			// The indices refer to the full list whatever the box's filter or sort. IndexOf
			// returns the first equal channel.
			return listBoxChannels.SelectedItems.Cast<Channel>().Select(c => m_channels.IndexOf(c)).ToList();
		}

		private void textBoxFilter_TextChanged(object sender, EventArgs e) {
			m_channelBinding.Filter(textBoxFilter.Text);
		}

		private void comboBoxChannelOrder_SelectedIndexChanged(object sender, EventArgs e) {
			// Index 0 is profile order, 1 is A-Z and 2 is Z-A.
			if (comboBoxChannelOrder.SelectedIndex == 0) m_channelBinding.ClearSort();
			else m_channelBinding.Sort(comboBoxChannelOrder.SelectedIndex == 1 ? ListSortDirection.Ascending : ListSortDirection.Descending);
			// the last transform added orders the list, so grouping goes after the new sort to stay outermost
			if (checkBoxGroupByColor.Checked) m_channelBinding.GroupByColor();
		}

		private void checkBoxGroupByColor_CheckedChanged(object sender, EventArgs e) {
			if (checkBoxGroupByColor.Checked) m_channelBinding.GroupByColor();
			else m_channelBinding.ClearGroupByColor();
		}

		private void buttonAssign_Click(object sender, EventArgs e) {
			// With no shape selected, these buttons only redraw.
			m_selectedShape?.AssignChannels(SelectedChannelIndices());
			pictureBoxCanvas.Invalidate();
		}

		private void buttonRemove_Click(object sender, EventArgs e) {
			m_selectedShape?.RemoveChannels(SelectedChannelIndices());
			pictureBoxCanvas.Invalidate();
		}

		private void buttonClear_Click(object sender, EventArgs e) {
			m_selectedShape?.ClearChannels();
			pictureBoxCanvas.Invalidate();
		}

		#endregion

		#region Settings

		private void buttonBackground_Click(object sender, EventArgs e) {
			using (OpenFileDialog fd = new OpenFileDialog()) {
				fd.Filter = "Images (*.png;*.jpg;*.jpeg;*.bmp;*.gif)|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
				if (fd.ShowDialog() == DialogResult.OK) {
					// Only the working image changes. The settings take it when Save is called.
					m_image = new Bitmap(fd.FileName);
					pictureBoxCanvas.BackgroundImage = m_image;
				}
			}
		}

		private void buttonDimmingCurve_Click(object sender, EventArgs e) {
			using (DimmingCurveForm dcf = new DimmingCurveForm(m_dimmingCurve)) {
				// Cancelling the curve dialog keeps the previous curve.
				if (dcf.ShowDialog() == DialogResult.OK) m_dimmingCurve = dcf.CurveArray;
			}
		}

		#endregion
	}
}
