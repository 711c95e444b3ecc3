/*
 * Describes an integer property for the property editor, read and written through the GetValue and
 * SetValue delegates; assigning either bound also switches HasMinMax on.
 */
using System;

namespace BlitzenPreview.PropertyEditor
{
	public class IntPropertyData : IPropertyData
	{
		private int m_minimum, m_maximum;

		/// <inheritdoc />
		public Type DataType => typeof(int);

		/// <inheritdoc />
		public string DisplayText { get; set; }

		/// <inheritdoc />
		public PropertyEditorType EditorType { get; set; }

		/// <inheritdoc />
		public Func<int> GetValue { get; set; }

		/// <inheritdoc />
		public bool HasMinMax { get; set; }

		/// <inheritdoc />
		public bool IsTitle { get; set; }

		/// <inheritdoc />
		public int Maximum
		{
			get => m_maximum;
			set
			{
				m_maximum = value;
				// HasMinMax is never cleared here, so assigning either bound, even the value 0,
				// marks the range as present.
				HasMinMax = true;
			}
		}

		/// <inheritdoc />
		public int Minimum
		{
			get => m_minimum;
			set
			{
				m_minimum = value;
				HasMinMax = true;
			}
		}

		/// <inheritdoc />
		public Action<int> SetValue { get; set; }

		/// <inheritdoc />
		public string Title { get; set; }
	}
}
