/*
 * Event data carrying the selected channel indices; the caller's list is stored by reference, not
 * copied.
 */
using System;
using System.Collections.Generic;

namespace BlitzenPreview.Controls
{
    public class SelectionChangedEventArgs:EventArgs
    {
        public SelectionChangedEventArgs(List<int> selectedChannelIndices)
        {
            SelectedChannelIndices = selectedChannelIndices;
        }
        public List<int> SelectedChannelIndices { get; }
    }
}
