namespace TORBETOR.Player.WPF.WeakEvents
{
    public class TimecodeChangedEventManager : WeakEventManagerBase<TimecodeChangedEventManager, ISoftwarePlayerCommandsCallbackHelper>
    {
        protected override void StartListeningTo(ISoftwarePlayerCommandsCallbackHelper source)
        {
            source.TimecodeChanged += DeliverEvent;
        }

        protected override void StopListeningTo(ISoftwarePlayerCommandsCallbackHelper source)
        {
            source.TimecodeChanged -= DeliverEvent;
        }
    }
}
