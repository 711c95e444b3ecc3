/*
 * Lets an object gain, lose or clear channel indices, one at a time or as lists.
 */
using System.Collections.Generic;

namespace BlitzenPreview.Common
{
    public interface IChannelAssignable
    {
        void AssignChannel(int channelIndex);

        void AssignChannels(List<int> channelIndices);

        void RemoveChannel(int channelIndex);

        void RemoveChannels(List<int> channelIndices);

        void ClearChannels();
    }
}
