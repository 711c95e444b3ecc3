/*
 * Declares filter, sort and group-by-color operations over a bound collection; CollectionBinding
 * implements it, and its explicit Source getter throws NotSupportedException.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace BlitzenPreview.Common.SearchableBindingList
{
    public interface ICollectionBinding<T>
    {
        void SetSource(ICollection<T> source);

        ICollection<T> Source { get; }

        void Filter(string text);

        void Sort(ListSortDirection direction);

        void GroupByColor();

        void ClearFilter();

        void ClearSort();

        void ClearGroupByColor();
    }
}
