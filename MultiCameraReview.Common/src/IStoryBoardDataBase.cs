namespace MultiCameraReview.Common
{
    /// <summary>
    /// StoryBoard data base (interface for Core-side business logic processing class)
    /// </summary>
    public interface IStoryBoardDataBase
    {
        /// <summary>
        /// Takes no key; the implementation alone decides which storyboard is current.
        /// </summary>
        StoryBoard GetCurrentDealStoryBoardM();
    }
}
