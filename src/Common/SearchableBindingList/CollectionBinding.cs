using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;

namespace BlitzenPreview.Common.SearchableBindingList
{
    /// <summary>
    /// This sets up a two-way binding list that allows either adding items from an interface into the back-end list or allows for the modifications of items on the backend list from another
    /// interface.  This uses LINQ to Objects to filter, sort, and group items which have 'visible' properties.  Since this binds from an ObservableCollection, it allows alterations to be made here and also found notified outside this class.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CollectionBinding<T> : IBindingList, ICollectionBinding<T>
    {


        /// <summary>
        /// If true, then this object has initialized properly.
        /// </summary>
        private bool m_initialized = false;

        /// <summary>
        /// This is the top-level collection (the one that stores all of the values in this collection.  If this was not supposed to use filtering, then this would be '_sourceCollection'.  Any changes made to m_currentItems are mirrored in this collection (and the other way around as well, the m_currentItems are only altered by changes to this collection).
        /// </summary>
        private ObservableCollection<T> m_source;

        /// <summary>
        /// This represents the current metadata for the list to refresh items (used for filtering, grouping, sorting, etc.).  These MetaData objects are applied in the order they are in the list, so that the last transform performed is the one that shows up.
        /// </summary>
        private List<BindingListTransform> m_transforms = new List<BindingListTransform>();

        /// <summary>
        /// This represents the LINQ object used to stored the indices of modified items from the source to be stored here.  This is the same for sorts, groups, and filters.  This is applied with all of those and duplicates will always be ignored.
        /// </summary>
        private List<int> m_sortIndexes = new List<int>();

        /// <summary>
        /// This will hold the actual list view and be enumerated to go through all modifications to the items (sorted indices applied).  This stores the actual items, so that modifications will only have to be done once (as opposed to looking up the linq-encoded sort indices).
        /// </summary>
        private List<T> m_currentItems;

        /// <summary>
        /// This constructor can be used if the source must change over time (in which no events are being passed).  The source will need to be set with SetSource() upon each change to the 
        /// </summary>
        /// <param name="source">This is used to initialize a CollectionBinding object with a starting list.</param>
        public CollectionBinding(ICollection<T> source)
        {
            //Initialize, but do not emit any events
            m_source = new ObservableCollection<T>();
            //Sets up necessary events for binding
            Source = m_source;

            //Initialize the holder
            m_currentItems = new List<T>();

            //Init collection (no events here)
            InitCollection(source);

            //Init the bindinglist last
            m_initialized = true;
        }

        /// <summary>
        /// This converts a c# ICollection into a two-way data-bound list so modifications made here are applied in the backend and vice-versa.
        /// </summary>
        /// <param name="source">The ICollection being used to initialize this object</param>
        private void InitCollection(ICollection<T> source)
        {
            //Clear the existing collection
            m_source.Clear();

            //Go through the passed in collection and add all of the items
            foreach (T item in source)
            {
                m_source.Add(item);
            }
        }

        /// <summary>
        /// This constructor allows the user to pass in the collection at the start and then the source does not need to be changed constantly.  One catch is that SourceChanged will not be triggered upon the first call to SetSource if this is nulled out at initialization.
        /// </summary>
        /// <param name="source"></param>
        public CollectionBinding(ObservableCollection<T> source)
        {
            m_initialized = false;

            //initialize source
            SetSource(source);

            m_initialized = true;
        }

        public bool AllowNew { get { return false; } }

        public bool AllowEdit { get { return false; } }

        public bool AllowRemove { get { return false; } }

        public ObservableCollection<T> Source
        {
            get { return m_source; }

            private set
            {
                //Set the initial value's collection changed event (not the current object)
                if (m_source != null)
                {
                    m_source.CollectionChanged -= SourceCollectionChanged;
                }

                //Assign the new source
                m_source = value;

                //A null source is allowed: there is nothing to listen to or to list until SetSource is called again
                if (m_source == null)
                {
                    return;
                }

                //Set the new source's collection changed value (not the current object)
                m_source.CollectionChanged += SourceCollectionChanged;

                //Now have new data, so recreate list
                SourceChanged();
            }
        }

        public bool SupportsChangeNotification { get { return true; } }

        public bool SupportsSearching { get { return false; } }

        public bool SupportsSorting { get { return false; } }

        public bool IsSorted { get; set; }

        public PropertyDescriptor SortProperty { get; set; }

        public ListSortDirection SortDirection { get; set; }

        public bool IsReadOnly
        {
            get { throw new NotSupportedException(); }
        }

        public bool IsFixedSize
        {
            get { throw new NotSupportedException(); }
        }

        public int Count
        {
            get { return m_currentItems.Count(); }
        }

        public object SyncRoot
        {
            get { throw new NotSupportedException(); }
        }

        public bool IsSynchronized
        {
            get { throw new NotSupportedException(); }
        }

        ICollection<T> ICollectionBinding<T>.Source
        {
            get { throw new NotSupportedException(); }
        }

        public object this[int index]
        {
            get { return m_currentItems[index]; }
            set { m_source[m_sortIndexes[index]] = (T)value; }
        }

        /// <summary>
        /// This removes all filtering alterations, but keeps sorting and grouping alterations
        /// </summary>
        public void ClearFilter()
        {
            //Remove all metadata corresponding to filter transformations
            m_transforms.RemoveAll(s => s.TransformType == TransformType.Filter);

            //Update the inderlying object to refresh the list
            CreateCurrentList();
        }

        /// <summary>
        /// This removes all grouping by color transformations
        /// </summary>
        public void ClearGroupByColor()
        {
            //Remove all metadata corresponding to grouping transformations
            m_transforms.RemoveAll(s => s.TransformType == TransformType.Group);

            //Update the inderlying object to refresh the list
            CreateCurrentList();
        }

        /// <summary>
        /// Removes all sorting
        /// </summary>
        public void ClearSort()
        {
            //Remove all metadata corresponding to sort transformations
            m_transforms.RemoveAll(s => s.TransformType == TransformType.Sort);

            //Update the inderlying object to refresh the list
            CreateCurrentList();
        }

        /// <summary>
        /// Sets the internal metadata to filter by text (a 'contains' filter).  Note, that a filtered list will not be able to have added items, but will be able to be modified (added to, removed, etc.).
        /// </summary>
        /// <param name="text">This is the text to filter based on (in this case a 'contains' check will occur)</param>
        public void Filter(string text)
        {
            //If this is not empty, only THEN should a filter update be made.
            if (string.IsNullOrEmpty(text))
            {
                ClearFilter();
            }
            else
            {
                //Remove any old filter metadata
                m_transforms.RemoveAll(s => s.TransformType == TransformType.Filter);

                //Add new filter metadata
                m_transforms.Add(new BindingListTransform(TransformType.Filter, "Name", text));
            }

            //Update the inderlying object to refresh the list
            CreateCurrentList();
        }

        /// <summary>
        /// Sets the internal LINQ behavior to group by color (so the listview will show a hexidecimal header with associated colored items under it)
        /// </summary>
        public void GroupByColor()
        {
            //Remove all the old grouping metadata
            m_transforms.RemoveAll(s => s.TransformType == TransformType.Group);

            //Add new grouping metadata
            m_transforms.Add(new BindingListTransform(TransformType.Group, "Color"));

            //Update the inderlying object to refresh the list
            CreateCurrentList();
        }

        /// <summary>
        /// This takes in a new collection for the internal list (if it implements INotifyCollectionChanged - this will be subscribed to and allow the object to autoupdate upon changes).  If this is for a one-time startup, see the overriden method below.
        /// </summary>
        /// <param name="source">This is the new collection to be bound to</param>
        public void SetSource(ObservableCollection<T> source)
        {
            //Set off alterations in source
            Source = source;
        }

        /// <summary>
        /// This overload does not change the backing collection.
        /// </summary>
        /// <param name="source">This is the collection passed in</param>
        public void SetSource(List<T> source)
        {
        }

        /// <summary>
        /// This applies a sort to the current front-end
        /// </summary>
        /// <param name="direction"></param>
        public void Sort(ListSortDirection direction)
        {
            //Remove all the old sorting metadata
            m_transforms.RemoveAll(s => s.TransformType == TransformType.Sort);

            //Add new sorting metadata
            m_transforms.Add(new BindingListTransform(TransformType.Sort, "Name", direction, ""));

            //Update the inderlying object to refresh the list
            CreateCurrentList();
        }

        public event ListChangedEventHandler ListChanged;

        /// <summary>
        /// This is used to bundle all calls to ListChanged (listchanged does not bubble up unless initialization has occurred)
        /// </summary>
        /// <param name="listChangedEventArgs"></param>
        private void OnListChanged(ListChangedEventArgs listChangedEventArgs)
        {
            ListChangedEventHandler handler = ListChanged;
            if (m_initialized && handler != null)
            {
                handler(this, listChangedEventArgs);
            }
        }

        /// <summary>
        /// When the SOURCE propert changes, regenerate sort indices, but do not try to save them as metadata - they will need to be reapplied via some event that dispatches them to the source's onchanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SourceChanged();
        }

        /// <summary>
        /// Applies a 'contains' filter to the Name property of the items that m_sortIndexes holds and keeps those that match, in their order
        /// </summary>
        /// <param name="text">Actual text to apply to filter properties.</param>
        private void ApplyFilter(string text)
        {
            //Keeps the current indices of the items whose 'Name' property contains the text (case-insensitive)
            m_sortIndexes = m_sortIndexes.Where(i => ((PropertyValue(i, "Name") as string).ToLower().Contains(text.ToLower()))).ToList();
        }

        /// <summary>
        /// Applies a groupby color: orders m_sortIndexes by the Color property of their items, keeping their order within a color
        /// </summary>
        private void ApplyGroupByColor()
        {
            m_sortIndexes = m_sortIndexes.OrderBy(i => ((Color)PropertyValue(i, "Color")).ToArgb()).ToList();
        }

        /// <summary>
        /// Applies a sort in the given direction: orders m_sortIndexes by the Name property of their items
        /// </summary>
        /// <param name="direction"></param>
        private void ApplySort(ListSortDirection direction)
        {
            Func<int, string> name = i => PropertyValue(i, "Name") as string;
            m_sortIndexes = (direction == ListSortDirection.Ascending ? m_sortIndexes.OrderBy(name) : m_sortIndexes.OrderByDescending(name)).ToList();
        }

        /// <summary>
        /// Reads the named property of the source item at the index by reflection
        /// </summary>
        private object PropertyValue(int index, string propertyName)
        {
            return m_source[index].GetType().GetProperty(propertyName).GetValue(m_source[index], null);
        }

        /// <summary>
        /// Updates callers of List view (as indicated by the gui thread).  This currently just updates on requests and does not try to find which items should be updated, etc.
        /// </summary>
        private void CreateCurrentList()
        {
            //This recreates the internal list of sorting indices upon applying all transforms
            RefreshSortIndexes();

            //This implements the sorting by finding all indices located in the backing list and moving them from the backing to the front-end list
            m_currentItems = CreateListFromSorts();

            //This signals a refresh needs to occur for any object using this IBindingList interface.  Otherwise, no events get to the front-end.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// This goes through LINQ-modified m_sortIndexes and then adds all items from the backing m_source into m_currentItems
        /// </summary>
        /// <returns></returns>
        private List<T> CreateListFromSorts()
        {
            List<T> ret = new List<T>();

            //Go through sorting indexes, and change order on indices directly (outside of the backing list - since that is two-way binded (would cause changes to propogate upwards) - however, since m_currentItems is never notified of changes (one-way)) this is safe.
            foreach (var index in m_sortIndexes)
            {
                //Add each item to the front-end
                ret.Add(m_source[index]);
            }

            return ret;
        }

        /// <summary>
        /// This attempts to reapply metadata onto the backing list from the inderlying one via LINQ 
        /// </summary>
        private void RefreshSortIndexes()
        {
            //Clear the old indexes (this will remove sorting off of the entire target list "this")
            m_sortIndexes.Clear();

            //Initialize the default sort order (this occurs when clearing "yet to be applied" metadata from the list)
            for (int ii = 0; ii < Source.Count; ii++)
            {
                m_sortIndexes.Add(ii);
            }

            //Apply all metadata to the LINQ-comaptible indexes
            foreach (var transform in m_transforms)
            {
                //check the transformation to apply
                if (transform.TransformType == TransformType.Filter)
                {
                    ApplyFilter(transform.FilterText);
                }
                else if (transform.TransformType == TransformType.Group)
                {
                    ApplyGroupByColor();
                }
                else if (transform.TransformType == TransformType.Sort)
                {
                    ApplySort(transform.Direction);
                }
            }
        }

        /// <summary>
        /// Refresh the underlying object.
        /// </summary>
        private void SourceChanged()
        {
            CreateCurrentList();
        }

        public object AddNew()
        {
            throw new NotSupportedException();
        }

        public void AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        public int Find(PropertyDescriptor property, object key)
        {
            return -1;
        }

        protected int FindCore(PropertyDescriptor prop, object key)
        {
            return -1;
        }

        public void RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        public void RemoveSort()
        {
            IsSorted = false;
            ClearSort();
        }

        public int Add(object value)
        {
            m_source.Add((T)value);
            return m_sortIndexes.IndexOf(m_source.Count - 1);
        }

        public bool Contains(object value)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            m_source.Clear();
            m_currentItems.Clear();
        }

        public int IndexOf(object value)
        {
            return m_currentItems.IndexOf((T)value);
        }

        public void Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        public void Remove(object value)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        public void CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return m_currentItems.GetEnumerator();
        }


        public void SetSource(ICollection<T> source)
        {
            //Load the collection
            InitCollection(source);
        }
    }
}
