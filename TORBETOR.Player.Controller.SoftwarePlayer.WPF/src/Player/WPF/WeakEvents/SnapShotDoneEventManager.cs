namespace TORBETOR.Player.WPF.WeakEvents
{
    public class SnapShotDoneEventManager : WeakEventManagerBase<SnapShotDoneEventManager, ISoftwarePlayerCommandsCallbackHelper>
    {
        protected override void StartListeningTo(ISoftwarePlayerCommandsCallbackHelper source)
        {
            source.SnapShotDone += DeliverEvent;
        }

        protected override void StopListeningTo(ISoftwarePlayerCommandsCallbackHelper source)
        {
            source.SnapShotDone -= DeliverEvent;
        }
    }
}
