/*
 * A request pairing a clip with its storyboard and a target channel type, which defaults to
 * McrChannelType.PRV. The constructor sets all three properties once.
 */
using ObroRen;
using MultiCameraReview.Core.Core;

namespace MultiCameraReview.Common
{
    public class LoadToChannel
    {
        public StoryBoard StoryBoard
        {
            get;
            private set;
        } 

        public ClipInfo Clip
        {
            get;
            private set;
        }

        public McrChannelType ChannelType
        {
            get;
            private set;
        }


    public LoadToChannel(StoryBoard storyboard, ClipInfo clip, McrChannelType channelType = McrChannelType.PRV)
    {
        StoryBoard = storyboard;
        Clip = clip;
        ChannelType = channelType;
    }
}

}
