/*
 * Helpers that stand in for the host in the tests: they build a setup node, initialize a VixenInit
 * plug-in over four fixed channels, read its private shape list and settings by reflection, and
 * drive the setup dialog by raising the protected mouse and key handlers of its controls. Setup
 * hooks an Application.Idle handler before it calls the plug-in's Setup, so the handler can run
 * while the dialog is open; it waits until the canvas has painted, runs the caller's actions, then
 * sets DialogResult. The assembly-wide attribute turns off parallel test runs, since these helpers
 * share static state such as Application.Idle and Interfaces.Available.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using BlitzenPreview.Common;
using BlitzenPreview.Shapes;
using BlitzenPreview.UI;
using Vixen;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BlitzenPreview.Tests
{
    /// <summary>Joins the plug-in as the host does, and drives its windows as a user would.</summary>
    static class Host
    {
        /// <summary>
        /// Four channels at output positions 0 to 3; the tests refer to them by name and by these
        /// positions, and two of them share Color.Red, so grouping by colour has a group of two.
        /// </summary>
        class Executable : IExecutable
        {
            public List<Channel> Channels { get; } = new List<Channel> {
                new Channel { Name = "Roof Red", Color = Color.Red, OutputChannel = 0 },
                new Channel { Name = "Roof Green", Color = Color.Lime, OutputChannel = 1 },
                new Channel { Name = "Tree Red", Color = Color.Red, OutputChannel = 2 },
                new Channel { Name = "Tree Blue", Color = Color.Blue, OutputChannel = 3 }
            };
        }

        /// <summary>
        /// Each call makes a new document whose from and to attributes span the four channels of
        /// Executable; the inner text becomes the node's children, so a test can preload saved
        /// settings or shapes.
        /// </summary>
        public static XmlNode SetupNode(string inner = "")
        {
            var doc = new XmlDocument();
            doc.LoadXml("<PlugIn from=\"1\" to=\"4\">" + inner + "</PlugIn>");
            return doc.DocumentElement;
        }

        /// <summary>
        /// A fresh plug-in each time; calling this again on a node that Setup wrote is how the
        /// tests check what was saved.
        /// </summary>
        public static VixenInit Initialize(XmlNode setupNode)
        {
            var plugIn = new VixenInit();
            plugIn.Initialize(new Executable(), new SetupData(), setupNode);
            return plugIn;
        }

        public static List<IShape> ShapesOf(VixenInit plugIn) => Field<List<IShape>>(plugIn, "m_shapes");

        public static GlobalSettings SettingsOf(VixenInit plugIn) => Field<GlobalSettings>(plugIn, "m_settings");

        /// <summary>
        /// Reads a private instance field by name; if the field is renamed, GetField gives null and
        /// the call throws NullReferenceException.
        /// </summary>
        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>Runs the plug-in's Setup, drives its dialog once it is up, then closes it with the result.</summary>
        public static void Setup(VixenInit plugIn, Action<SetupForm> drive, DialogResult result)
        {
            Exception error = null;
            bool painted = false;
            PictureBox canvas = null;
            EventHandler idle = null;
            // Runs at every idle moment until the dialog is ready, and returns early while no
            // SetupForm is open yet.
            idle = (s, e) => {
                var form = Application.OpenForms.OfType<SetupForm>().FirstOrDefault();
                if (form == null) return;
                if (canvas == null) {
                    // a user sees the canvas drawn before using it
                    canvas = Find<PictureBox>(form, "pictureBoxCanvas");
                    // The Paint handler sets painted; Invalidate queues a repaint, so the wait
                    // ends even if the canvas had already drawn once before the handler was
                    // attached.
                    canvas.Paint += (o, p) => painted = true;
                    canvas.Invalidate();
                }
                if (!painted) return;
                // Unhooked before drive runs, so later idle moments, including any while drive is
                // pumping messages, never run drive a second time.
                Application.Idle -= idle;
                // An exception from drive is kept and rethrown after Setup returns, so the dialog
                // still closes and the failure is not lost inside the message loop.
                try { drive(form); } catch (Exception ex) { error = ex; }
                // Setting DialogResult closes a form shown modally with that result; OK or Cancel
                // decides whether the plug-in keeps the edits.
                form.DialogResult = result;
            };
            Application.Idle += idle;
            plugIn.Setup();
            if (error != null) throw new Exception("driving the setup dialog failed", error);
        }

        /// <summary>
        /// Searches all nested controls; Single throws if no control, or more than one, has the
        /// name.
        /// </summary>
        public static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>
        /// Invokes a protected On... method of Control by reflection, so the control's own handlers
        /// run as they would for real input, without window messages.
        /// </summary>
        static void Raise(Control control, string method, EventArgs e) =>
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });

        /// <summary>Presses at one point of the canvas, given as fractions of its size, drags to another and releases.</summary>
        public static void Drag(SetupForm form, PointF from, PointF to, Action whileHeld = null)
        {
            var canvas = Find<PictureBox>(form, "pictureBoxCanvas");
            // Fractions scale by the canvas size and truncate; on a 400 by 300 canvas, (0.25, 0.5)
            // becomes (100, 150).
            Point At(PointF p) => new Point((int)(p.X * canvas.Width), (int)(p.Y * canvas.Height));
            Raise(canvas, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, At(from).X, At(from).Y, 0));
            // Lets messages queued by the press run before the move.
            Application.DoEvents();
            Raise(canvas, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, At(to).X, At(to).Y, 0));
            // Runs with the button still down, between the move and the release, such as pressing
            // Escape in mid-drawing.
            whileHeld?.Invoke();
            Raise(canvas, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, At(to).X, At(to).Y, 0));
        }

        public static void Key(SetupForm form, Keys keys) => Raise(form, "OnKeyDown", new KeyEventArgs(keys));

        public static void SelectTool(SetupForm form, string displayName)
        {
            var tools = Find<ListBox>(form, "listBoxTools");
            // FindIndex gives -1 when no tool has that display name, which leaves the list with no
            // tool selected.
            tools.SelectedIndex = tools.Items.Cast<Tools.ITool>().ToList().FindIndex(t => t.DisplayName == displayName);
        }

        /// <summary>Selects the channels with these names among those the channel list shows.</summary>
        public static void SelectChannels(SetupForm form, params string[] names)
        {
            var list = Find<ListBox>(form, "listBoxChannels");
            // Clears first, so only the named channels end up selected; names the current filter
            // hides are not in Items and are skipped.
            list.ClearSelected();
            for (int i = 0; i < list.Items.Count; i++) {
                if (names.Contains(((Channel)list.Items[i]).Name)) list.SetSelected(i, true);
            }
        }
    }
}
