namespace Timeline
{
    /// <summary>
    /// Size of one point of the timeline, handed to BuildContainerItem.
    /// </summary>
    public class BuildParam
    {
        public BuildParam(double averageColumnWidth, double averageRowHeight)
        {
            AverageColumnWidth = averageColumnWidth;
            AverageRowHeight = averageRowHeight;
        }

        public double AverageColumnWidth { get; private set; }

        public double AverageRowHeight { get; private set; }
    }
}
