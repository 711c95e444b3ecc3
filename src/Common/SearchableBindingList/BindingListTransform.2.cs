using System;
using System.Reflection;
using System.ComponentModel;

namespace BlitzenPreview.Common.SearchableBindingList
{
    public class BindingListTransform
    {
        /// <summary>
        /// The property to transform on (in this case it is Color or Name)
        /// </summary>
        private PropertyInfo m_linqOrderBy;

        /// <summary>
        /// This actually just inverts the m_linqOrderBy value (since OrderBy has no direction, but OrderByDescending does not matter in the LINQ structure (not positive on this, but it seems declarative only and not realized until WLOG))
        /// </summary>
        private ListSortDirection m_direction;

        private string m_filterText;

        public BindingListTransform(TransformType transformType_, string transformProperty_, ListSortDirection sort_, string filterText_)
        {
            m_filterText = filterText_;

            //Put this in now if ever needed later
            TransformpropertyName = transformProperty_;

            Direction = sort_;

            TransformType = transformType_;
        }

        public string FilterText
        {
            get { return m_filterText; }
            set { m_filterText = value; }
        }

        public BindingListTransform(TransformType transformType_, string transformProperty_, string filterText_)
        {
            m_filterText = filterText_;

            //Put this in now if ever needed later
            TransformpropertyName = transformProperty_;

            TransformType = transformType_;
        }

        public BindingListTransform(TransformType transformType_, string transformProperty_)
        {
            //Put this in now if ever needed later
            TransformpropertyName = transformProperty_;

            TransformType = transformType_;

            m_filterText = "";
        }

        public TransformType TransformType { get; set; }

        /// <summary>
        /// The property to transform with (in this case it is Color or Name)
        /// </summary>
        public string TransformpropertyName
        {
            get
            {
                return m_linqOrderBy.Name;
            }
            set
            {
                //Have to use this to lookup some properties (apparently properties are not looked up automatically in the search)
                Type type = typeof(BindingListTransform);

                //This looks up the supplied value and sets the Transform property to the right value (or no property, which means no sorting)
                if (value == "Color")
                {
                    m_linqOrderBy = type.GetProperty("Color");
                }
                else if (value == "Name")
                {
                    m_linqOrderBy = type.GetProperty("Name");
                }
                else if (value == "Filter")
                {
                    m_linqOrderBy = type.GetProperty("Filter");
                }
                else
                {
                    m_linqOrderBy = null;
                }
            }
        }

        /// <summary>
        /// This actually just inverts the m_linqOrderBy value (since OrderBy has no direction, but OrderByDescending does not matter in the LINQ structure (not positive on this, but it seems declarative only and not realized until WLOG))
        /// </summary>
        public ListSortDirection Direction
        {
            get
            {
                return m_direction;
            }
            set
            {
                //Used to set the direction to begin with
                m_direction = value;
            }
        }

        public string Name { get; private set; }
    }
}
