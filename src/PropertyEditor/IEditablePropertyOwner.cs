namespace BlitzenPreview.PropertyEditor
{
    /// <summary>
    /// This is used to allow an object to set up a propert structure for editing to be displayed on the gui via PropertyLayoutForm.  This is a property container referenced by IShape and iTool implementations only.  (A display only object will not use this).
    /// </summary>
    public interface IEditablePropertyOwner
    {
        IPropertyData[] EditableProperties { get; }
    }
}
