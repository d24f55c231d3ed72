namespace TORBETOR.Player.WPF.WeakEvents
{
    public class MediaLimitsChangedEventManager : WeakEventManagerBase<MediaLimitsChangedEventManager, ISoftwarePlayerCommandsCallbackHelper>
    {
        protected override void StartListeningTo(ISoftwarePlayerCommandsCallbackHelper source)
        {
            source.MediaLimitsChanged += DeliverEvent;
        }

        protected override void StopListeningTo(ISoftwarePlayerCommandsCallbackHelper source)
        {
            source.MediaLimitsChanged -= DeliverEvent;
        }
    }
}
