/*
 * A string property whose value lives wherever the supplied GetValue and SetValue delegates read
 * and write. DataType is fixed to string, so an EditorType of Default gets a text box.
 */
using System;

namespace BlitzenPreview.PropertyEditor
{
	public class StringPropertyData : IPropertyData
	{
		/// <inheritdoc />
		public Type DataType => typeof(string);

		/// <inheritdoc />
		public string DisplayText { get; set; }

		/// <inheritdoc />
		public PropertyEditorType EditorType { get; set; }

		/// <inheritdoc />
		public Func<string> GetValue { get; set; }

		/// <inheritdoc />
		public bool IsTitle { get; set; }

		/// <inheritdoc />
		public Action<string> SetValue { get; set; }

		/// <inheritdoc />
		public string Title { get; set; }
	}
}
