namespace TimelineGrid
{
    /// <summary>
    /// 日付表示のレイアウト
    /// </summary>
    public enum GridDatesLayout
    {
        /// <summary>
        /// GridDatesVerticalPanelLine,GridDatesHorizontalPanelLineの中
        /// </summary>
        In,
        /// <summary>
        /// GridDatesVerticalPanelに配置
        /// </summary>
        Out

    }

    /// <summary>
    /// 日付表示行の上下を表す列挙値
    /// </summary>
    public enum HorizontalPanelAlignment
    {
        /// <summary>
        /// GridDatesHorizontalPanelLineの上
        /// </summary>
        Top,
        /// <summary>
        /// GridDatesHorizontalPanelLineの下
        /// </summary>
        Bottom
    }
}
