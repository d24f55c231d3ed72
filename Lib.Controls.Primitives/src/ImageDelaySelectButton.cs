/*
 * ImageSelectButton whose selection hook is empty, although SelectedChanged still fires.
 */
namespace Lib.Controls.Primitives
{
    public class ImageDelaySelectButton : ImageSelectButton
    {
        protected override void OnSetSelected()
        {
        }
    }
}
