namespace Timeline.Props
{
    /// <summary>
    /// An item that the TimelineControl places on its columns at HorizontalStartItem.
    /// </summary>
    public interface IItemPoint
    {
        object HorizontalStartItem { get; }
    }
}
