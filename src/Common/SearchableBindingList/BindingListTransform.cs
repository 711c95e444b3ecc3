/*
 * A plain holder describing one list transform: its TransformType, the property it applies to, and
 * optionally a sort direction and filter text. Each constructor sets only its own arguments and
 * leaves the rest at their defaults.
 */
using System.ComponentModel;

namespace BlitzenPreview.Common.SearchableBindingList
{
    public class BindingListTransform
    {
        public BindingListTransform(TransformType transformType, string propertyName,
            ListSortDirection direction, string filterText)
        {
            TransformType = transformType;
            PropertyName = propertyName;
            Direction = direction;
            FilterText = filterText;
        }

        /// <summary>
        /// Direction is left at its default value, ListSortDirection.Ascending.
        /// </summary>
        public BindingListTransform(TransformType transformType, string propertyName,
            string filterText)
        {
            TransformType = transformType;
            PropertyName = propertyName;
            FilterText = filterText;
        }

        /// <summary>
        /// Direction stays Ascending and FilterText stays null.
        /// </summary>
        public BindingListTransform(TransformType transformType, string propertyName)
        {
            TransformType = transformType;
            PropertyName = propertyName;
        }

        public TransformType TransformType { get; set; }
        public string PropertyName { get; set; }
        public ListSortDirection Direction { get; set; }
        public string FilterText { get; set; }
    }
}
