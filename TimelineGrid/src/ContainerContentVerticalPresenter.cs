/*
 * Mirrors the horizontal presenter for the vertical date area: SetHost stores the Panel as
 * ContainerVerticalHost, which receives row date labels when GridDatesLayout is Out, and
 * ContentTemplatePropertyName returns the ContainerVerticalPanel property's name.
 */
using System.Windows.Controls;

namespace TimelineGrid
{
    /// <summary>
    /// 垂直アイテム格納場所の表示を行うコンテントプレゼンター
    /// </summary>
    public sealed class ContainerContentVerticalPresenter : Timeline.ContainerContentPresenter<TimelineGridControlDate>
    {
        protected override void SetHost( TimelineGridControlDate timelineGridControlDate, Panel panel )
        {
            timelineGridControlDate.SetContainerVerticalHost( panel );
        }

        protected override string ContentTemplatePropertyName
        {
            get { return TimelineGridControlDate.ContainerVerticalPanelProperty.Name; }
        }
    }
}
