using System.ComponentModel;
using Timeline.Props;

namespace MCRTimeline
{
    /// <summary>
    /// A point on the timeline (marker, clip in/out): the TimelineControl places it at the column of
    /// HorizontalStartItem (a TimeCode); ZIndex orders points that fall together.
    /// </summary>
    public class ItemPointInfo : INotifyPropertyChanged, IItemPoint
    {
        private object _horizontalStartItem;

        public ItemPointInfo(int zIndex)
        {
            ZIndex = zIndex;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int ZIndex { get; private set; }

        public object HorizontalStartItem
        {
            get { return _horizontalStartItem; }
            set
            {
                _horizontalStartItem = value;
                OnPropertyChanged("HorizontalStartItem");
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
