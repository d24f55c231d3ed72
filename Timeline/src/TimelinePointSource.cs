namespace Timeline
{
    /// <summary>
    /// One axis of a timeline: AllLength points from StartItem to EndItem, and the conversion
    /// between an item (e.g. a time code) and its point.
    /// </summary>
    public abstract class TimelinePointSource
    {
        protected TimelinePointSource(double allLength, bool isReverse)
        {
            AllLength = allLength;
            IsReverse = isReverse;
        }

        public double AllLength { get; private set; }

        /// <summary>
        /// Points run from the end of the axis back to its start.
        /// </summary>
        public bool IsReverse { get; private set; }

        /// <summary>
        /// Part of a point by which the axis starts before its first whole point.
        /// </summary>
        public virtual double StartPointOffset
        {
            get { return 0; }
        }

        public abstract object StartItem { get; }

        public abstract object EndItem { get; }

        /// <summary>
        /// The label of the point.
        /// </summary>
        public abstract object GetPointInfo(double currentIndex);

        public abstract double ConvertPointFromItem(object currentItem);

        public abstract object ConvertItemFromPoint(double currentIndex);
    }
}
