namespace TORBETOR.Player.WPF.WeakEvents
{
    public class MediaChangedEventManager : WeakEventManagerBase<MediaChangedEventManager, ISoftwarePlayerCommandsCallbackHelper>
    {
        protected override void StartListeningTo(ISoftwarePlayerCommandsCallbackHelper source)
        {
            source.MediaChanged += DeliverEvent;
        }

        protected override void StopListeningTo(ISoftwarePlayerCommandsCallbackHelper source)
        {
            source.MediaChanged -= DeliverEvent;
        }
    }
}
