/*
 * Shows a read-only explanation of the dimming lookup, then lets the user replace the curve array
 * with values parsed from a CSV file or with the identity table. The caller passes the current
 * array in, shows the dialog, and reads CurveArray afterwards. Until an import or reset succeeds,
 * CurveArray returns the array that was passed in, and OK stays disabled.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Drawing;

namespace BlitzenPreview.Controls {
	public partial class DimmingCurveForm : Form {
		#region Member Variables

		/// <summary>
		/// Holds the constructor's array until an import or reset replaces it with a new array; the
		/// array passed in is never written to.
		/// </summary>
		private byte[] m_curves;
		#endregion

		public DimmingCurveForm(byte[] curves) {
			InitializeComponent();
			m_curves= curves;
			StringBuilder sb = new StringBuilder();
			sb.Append("Dimming curves are implemented as a simple lookup array.  ");
			sb.Append("The first value item in the array corresponds to Vixen output value 0 and the last value corresponds to output value 255.  ");
			sb.AppendLine("So, if, for a specific channel, Vixen sends a value of 0, Blitzen preview will look at the cooresponding value in the array and change the output to its value.  ");
			sb.AppendLine();
			sb.AppendLine("A different dimming curve can be entered by importing a comma delimited file with each value in the curve.");
			sb.AppendLine();
			sb.AppendLine("The file must include 256 byte values(0 - 255).  ");
			sb.AppendLine();
			sb.AppendLine("Resetting to the default returns the array to the default values which simply returns the value that Vixen sent.");
			textBoxMessage.Text = sb.ToString();

		}
		public byte[] CurveArray {
			get { return m_curves; }
		}

		private void buttonImport_Click(object sender, EventArgs e) {
			OpenFileDialog fd = new OpenFileDialog();
			fd.DefaultExt = ".csv";
			fd.Filter = "csv files (*.csv) | *.csv";
			if (fd.ShowDialog() == DialogResult.OK) {
				try {
					using (StreamReader file = new StreamReader(fd.FileName)) {
						// Only the first line is read; an empty file makes ReadLine return null,
						// and the resulting exception lands in the catch below.
						string[] line = file.ReadLine().Split(',');
						List<byte> values = new List<byte>();
						// Exactly 256 fields are required, one per output value 0–255; a trailing
						// comma adds an empty field and fails this check.
						if (line.Length == 256) {
							foreach (string val in line) {
								// Convert.ToByte throws on text that is not a number or lies
								// outside 0–255, such as "256", while surrounding spaces are
								// accepted; any throw skips the assignment below, so the previous
								// curve stays in place.
								values.Add(Convert.ToByte(val));
							}
							m_curves = values.ToArray();
							labelStatus.ForeColor = Color.Green;
							labelStatus.Text = "Import successful.";
							labelStatus.Visible = true;
							buttonOk.Enabled = true;
						} else {
							labelStatus.ForeColor = Color.Red;
							labelStatus.Text = "File did not contain 256 entries.";
							labelStatus.Visible = true;
							// The curve and the OK button keep whatever state they had before this
							// import.
							return;
						}

					}
				} catch {
					// A read error, a missing first line and a bad value all end up here with the
					// same message.
					labelStatus.ForeColor = Color.Red;
					labelStatus.Text = "Error opening file";
					labelStatus.Visible = true;
				}
			}
		}

		private void buttonReset_Click(object sender, EventArgs e) {
			List<byte> values = new List<byte>();
			// Builds the identity table, where entry i holds i, so an output of 128 stays 128.
			for (int i=0; i<256; i++) {
				values.Add((byte)i);
			}
			buttonOk.Enabled = true;
			labelStatus.ForeColor = Color.Green;
			labelStatus.Text = "Curve reset to default.";
			labelStatus.Visible = true;
			m_curves = values.ToArray();
		}
	}
}
