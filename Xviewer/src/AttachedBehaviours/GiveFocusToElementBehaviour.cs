/*
 * Watches three preview events on the attached element: right-button-down, key-down and keyboard
 * focus. Each handler acts only when the element is the TCBox SyleZa class. A right click, Escape
 * or Return moves focus to the element held in FrameworkObject. Gaining keyboard focus pauses the
 * bound player controller when it reports being open. FrameworkObject and PlayerController are
 * used without null checks, so both must be set before these events can fire.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

using TCBox;

using TORBETOR.Player.WPF;

namespace AttachedBehaviours
{
	// The class TCBox.SyleZa, not the namespace SyleZa (the SyleZa project's SyleZa.Properties).
	using SyleZa = TCBox.SyleZa;

	/// <summary>
	/// Routes focus away from an SyleZa when a right click, Escape or Return happens, and pauses
	/// playback while the box has keyboard focus.
	/// </summary>
	public class GiveFocusToElementBehaviour : Behavior<FrameworkElement>
	{
        public static readonly DependencyProperty PlayerControllerProperty = DependencyProperty.Register("PlayerController", typeof(IPlayerController), typeof(GiveFocusToElementBehaviour), new PropertyMetadata(null));

        /// <summary>
        /// The field is named CommandProperty, but it registers the FrameworkObject property, and
        /// the FrameworkObject wrapper below reads and writes it.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("FrameworkObject", typeof(FrameworkElement), typeof(GiveFocusToElementBehaviour), new UIPropertyMetadata((PropertyChangedCallback)null)); 

        public IPlayerController PlayerController
		{
			get { return (IPlayerController)GetValue(PlayerControllerProperty); }
			set { SetValue(PlayerControllerProperty, value); }
		}

        public FrameworkElement FrameworkObject
		{
			get { return (FrameworkElement)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		protected override void OnAttached()
		{
			base.OnAttached();
			AssociatedObject.PreviewMouseRightButtonDown += OnAssociatedObjectPreviewMouseRightButtonDown;
			AssociatedObject.PreviewKeyDown += OnAssociatedObjectPreviewKeyDown;
			AssociatedObject.PreviewGotKeyboardFocus += OnAssociatedObjectPreviewGotKeyboardFocus;
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();
            AssociatedObject.PreviewMouseRightButtonDown -= OnAssociatedObjectPreviewMouseRightButtonDown;
            AssociatedObject.PreviewKeyDown -= OnAssociatedObjectPreviewKeyDown;
            AssociatedObject.PreviewGotKeyboardFocus -= OnAssociatedObjectPreviewGotKeyboardFocus; 
		}

		private void OnAssociatedObjectPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			// The sender of these handlers is the associated object itself, so this test holds
			// only when the behaviour is attached to an SyleZa.
			if (sender is SyleZa)
			{
				// The right click is marked handled, so it goes no further once focus has moved.
				e.Handled = true;
				FrameworkObject.Focus();
			}
		}

        private void OnAssociatedObjectPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (sender is SyleZa)
			{
                if (e.Key == Key.Escape || e.Key == Key.Return)
				{
					// Unlike the right click, Escape and Return are left unhandled, so they still
					// reach later handlers after focus has moved.
					e.Handled = false;
					FrameworkObject.Focus();
				}
			}
		}

        private void OnAssociatedObjectPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
            // IsOpen is checked first, so Pause is called only when the controller reports that
            // media is open.
            if (sender is SyleZa && PlayerController.IsOpen)
			{
				PlayerController.Pause();
			}
		}
	}
}
