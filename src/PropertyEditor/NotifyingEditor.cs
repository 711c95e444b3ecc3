/*
 * Builds the labelled editor control for one property record and routes every user edit back
 * through that record's setter before notifying listeners. SetupForm creates one editor per
 * editable property and redraws its canvas on each notification.
 */
using System;
using System.Windows.Forms;

namespace BlitzenPreview.PropertyEditor
{
	/// <summary>
	/// Edits one IPropertyData: shows its DisplayText above an editor chosen by its EditorType (Default goes by
	/// DataType), writes each change through the data's SetValue and then raises PropertyChanged.
	/// </summary>
	public class NotifyingEditor : UserControl
	{
		private readonly IPropertyData m_propertyData;

		public event EventHandler<EventArgs> PropertyChanged;

		public NotifyingEditor(IPropertyData propertyData)
		{
			m_propertyData = propertyData;
			Size = new System.Drawing.Size(150, 44);

			// The label is added after the editor, and WinForms docks from the end of the control
			// collection, so the label ends up above the editor.
			Control editor = CreateEditor();
			editor.Dock = DockStyle.Top;
			Controls.Add(editor);
			Controls.Add(new Label() { Text = propertyData.DisplayText, Dock = DockStyle.Top, Height = 18 });
		}

		private Control CreateEditor()
		{
			PropertyEditorType editorType = m_propertyData.EditorType;
			if (editorType == PropertyEditorType.Default) {
				// Only int data gets a spinner. Every other type, string included, falls back to a
				// text box.
				editorType = m_propertyData.DataType == typeof(int) ? PropertyEditorType.NumericUpDown : PropertyEditorType.Textbox;
			}

			switch (editorType) {
				case PropertyEditorType.NumericUpDown:
					// An explicit NumericUpDown on data that is not IntPropertyData throws
					// InvalidCastException here.
					var intData = (IntPropertyData)m_propertyData;
					var upDown = new NumericUpDown() {
						Minimum = intData.HasMinMax ? intData.Minimum : int.MinValue,
						Maximum = intData.HasMinMax ? intData.Maximum : int.MaxValue
					};
					// Value is set after Minimum and Maximum so the range check uses the record's
					// bounds. It is set before the handler is attached, so loading the value does
					// not call SetValue.
					upDown.Value = intData.GetValue();
					upDown.ValueChanged += (s, e) => OnPropertyChanged(() => intData.SetValue((int)upDown.Value));
					return upDown;
				case PropertyEditorType.Label:
					var value = m_propertyData is IntPropertyData i ? i.GetValue().ToString() : ((StringPropertyData)m_propertyData).GetValue();
					return new Label() { Text = value };
				default:
					var stringData = (StringPropertyData)m_propertyData;
					var textBox = new TextBox() { Text = stringData.GetValue() };
					// As with the spinner, the handler is attached after the initial text, so only
					// user edits are written back.
					textBox.TextChanged += (s, e) => OnPropertyChanged(() => stringData.SetValue(textBox.Text));
					return textBox;
			}
		}

		private void OnPropertyChanged(Action setValue)
		{
			// The value is written before the event, so listeners that redraw already see the new
			// value.
			setValue();
			PropertyChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
