/*
 * Describes a property to edit by its name and its Type.
 */
using System;

namespace BlitzenPreview.Common
{
    public interface IEditableProperty
    {
        string PropertyName { get; }

        Type Type { get; }
    }
}
