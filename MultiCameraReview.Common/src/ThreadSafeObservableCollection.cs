namespace MultiCameraReview.Common
{
    using System.Collections.Generic;
    using MultiCameraReview.Common.StoryBoardModel;

    /// <summary>
    /// Observable collection whose change notices reach each subscriber on its own dispatcher
    /// (see ObservableCollectionEx), filled from a sequence.
    /// </summary>
    public class ThreadSafeObservableCollection<T> : ObservableCollectionEx<T>
    {
        public ThreadSafeObservableCollection()
        {
        }

        public ThreadSafeObservableCollection(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                this.Add(item);
            }
        }
    }
}
