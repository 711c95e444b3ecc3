using System;

namespace BlitzenPreview.PropertyEditor
{
    /// <summary>
    /// This is a class meant to describe a property's editing options - type, control to display, etc.  This contains all metadata about property's expected input.
    /// </summary>
    public interface IPropertyData
    {
        /// <summary>
        /// This is used to describe the default control to display.  This will go through a match and check the type and be able to display the most resonable control based off of a predefined LUT.
        /// </summary>
        Type DataType { get; }

        /// <summary>
        /// This is used to display exact text in a field.  This overrides in usage to the ToString() property of the contianing class (PropertyEditorType.Default takes precedence as well over DisplayText).
        /// </summary>
        String DisplayText { get; set; }
        /// <summary>
        /// Predefines contol to display to the user.  (If set to PropertyEditorType.Default, then the control will be displayed according to the data passed in via DataType).
        /// </summary>
        PropertyEditorType EditorType { get; set; }
        /// <summary>
        /// This will cause the "Title" value to be displayed instead of the "PropertyName" value.
        /// </summary>
        bool IsTitle { get; set; }
        /// <summary>
        /// This is the name to be displayed as above the editor as the field name.
        /// </summary>
        String Title { get; set; }
    }
}
