namespace TimelineCurve
{
    /// <summary>
    /// The timeline of MCRTimelineControl: a TimelineControl with its items (markers, clip points)
    /// on the time code columns.
    /// </summary>
    public class TimelineCurveControl : Timeline.TimelineControl
    {
    }
}
