/*
 * Carries an event's sender, its typed arguments and an extra command argument together.
 */
namespace MultiCameraReview.Common
{
    public class EventInformation<TEventArgsType>
    {
        public object Sender { get; set; }

        public TEventArgsType EventArgs { get; set; }

        public object CommandArgument { get; set; }
    }
}
