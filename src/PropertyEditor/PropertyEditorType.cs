namespace BlitzenPreview.PropertyEditor
{
    /// <summary>
    /// This represents a possible PropertyEditor that will be displayed.  This will be referenced by class implementing
    /// IPropertyData, which will communicate to the controlling class that will determine what editor will be displayed (if selectable - default will have the editor chosen by the type of property passed).
    /// </summary>
    public enum PropertyEditorType
    {
        /// <summary>
        /// This will be chosen by the type alone from a look-up table.  For instance, if there is a type of INT, then the NumericUpDown control will be chosen, if a type of string is passed, then a textbox will be chosen.  This is expected to work with new types with little work (look-up of the required textbox or other control may be updated)
        /// </summary>
        Default,
        /// <summary>
        /// This forces the implementation of a Textbox control (name misnomer - allows for multi-line and multi-lingual entry as well).
        /// </summary>
        Textbox,
        /// <summary>
        /// This forces a NumericUpDown control to be used (requires a value type in a string to be passed to the IPropertyData implementation)
        /// </summary>
        NumericUpDown,
        /// <summary>
        /// This allows for display of an objects's ToString() result.  (Note: IPropertyData's DisplayText will override returning any results in ToString()).
        /// </summary>
        Label
    }
}
