/*
 * ImageStateButton whose clicks do not cycle ImageStatusChangedType, so only external sets change
 * the state.
 */
using System.Windows;

namespace Lib.Controls.Primitives
{
    public class ImageDelayStateButton : ImageStateButton
    {
        protected override void CheckImageState()
        {
        }
    }
}
