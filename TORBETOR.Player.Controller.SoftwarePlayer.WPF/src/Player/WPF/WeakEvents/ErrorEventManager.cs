namespace TORBETOR.Player.WPF.WeakEvents
{
    public class ErrorEventManager : WeakEventManagerBase<ErrorEventManager, ISoftwarePlayerCommandsCallbackHelper>
    {
        protected override void StartListeningTo(ISoftwarePlayerCommandsCallbackHelper source)
        {
            source.Error += DeliverEvent;
        }

        protected override void StopListeningTo(ISoftwarePlayerCommandsCallbackHelper source)
        {
            source.Error -= DeliverEvent;
        }
    }
}
