namespace TORBETOR.Player.WPF.WeakEvents
{
    public class StateChangedEventManager : WeakEventManagerBase<StateChangedEventManager, ISoftwarePlayerCommandsCallbackHelper>
    {
        protected override void StartListeningTo(ISoftwarePlayerCommandsCallbackHelper source)
        {
            source.StateChanged += DeliverEvent;
        }

        protected override void StopListeningTo(ISoftwarePlayerCommandsCallbackHelper source)
        {
            source.StateChanged -= DeliverEvent;
        }
    }
}
