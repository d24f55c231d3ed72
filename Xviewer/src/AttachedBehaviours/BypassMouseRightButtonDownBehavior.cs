/*
 * Hooks the preview right-button-down event of the element it is attached to, for as long as it
 * stays attached, and sets that event's Handled flag to false.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace AttachedBehaviours
{
	public class BypassMouseRightButtonDownBehavior : Behavior<FrameworkElement>
	{
		protected override void OnAttached()
		{
			base.OnAttached();
			AssociatedObject.PreviewMouseRightButtonDown += OnAssociatedObjectPreviewMouseRightButtonDown;
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();
			// Unsubscribing mirrors OnAttached, so the element keeps no reference to this handler
			// after detaching.
			AssociatedObject.PreviewMouseRightButtonDown -= OnAssociatedObjectPreviewMouseRightButtonDown;
		}

		private void OnAssociatedObjectPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			e.Handled = false;
		}
	}
}
