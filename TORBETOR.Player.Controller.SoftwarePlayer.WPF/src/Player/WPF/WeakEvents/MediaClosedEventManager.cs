namespace TORBETOR.Player.WPF.WeakEvents
{
    public class MediaClosedEventManager : WeakEventManagerBase<MediaClosedEventManager, ISoftwarePlayerCommandsCallbackHelper>
    {
        protected override void StartListeningTo(ISoftwarePlayerCommandsCallbackHelper source)
        {
            source.MediaClosed += DeliverEvent;
        }

        protected override void StopListeningTo(ISoftwarePlayerCommandsCallbackHelper source)
        {
            source.MediaClosed -= DeliverEvent;
        }
    }
}
