/*
 * Names the kinds of transform that CollectionBinding applies to its index list, in the order they
 * were added.
 */
namespace BlitzenPreview.Common.SearchableBindingList
{
    public enum TransformType
    {
        Group,
        Sort,
        Filter
    }
}
