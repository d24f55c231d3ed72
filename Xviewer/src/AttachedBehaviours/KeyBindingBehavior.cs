/*
 * Runs a bound command when the attached element's preview key-down reports a key that equals Key
 * while the live modifier state equals Modifiers exactly. Presses a focused TextBox would take as
 * typing, with no modifier or only Shift, are left alone so typing is not hijacked. Only Left and
 * Right presses that ran the command are marked handled; other matched keys keep routing.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace AttachedBehaviours
{
	public class KeyBindingBehavior : Behavior<FrameworkElement>
	{
		public static readonly DependencyProperty CommandProperty =
			DependencyProperty.Register("Command", typeof(ICommand), typeof(KeyBindingBehavior), new UIPropertyMetadata(null)); 

		public static readonly DependencyProperty CommandParameterProperty =
			DependencyProperty.Register("CommandParameter", typeof(object), typeof(KeyBindingBehavior), new UIPropertyMetadata(null));

		public static readonly DependencyProperty KeyProperty =
			DependencyProperty.Register("Key", typeof(Key), typeof(KeyBindingBehavior), new UIPropertyMetadata(Key.None));

		public static readonly DependencyProperty ModifiersProperty =
			DependencyProperty.Register("Modifiers", typeof(ModifierKeys), typeof(KeyBindingBehavior), new UIPropertyMetadata(ModifierKeys.None));

		public ICommand Command
		{
			get => (ICommand) GetValue(CommandProperty);
			set => SetValue(CommandProperty, value);
		}

		public object CommandParameter
		{
			get => GetValue(CommandParameterProperty);
			set => SetValue(CommandParameterProperty, value);
		}

		public Key Key
		{
			get => (Key) GetValue(KeyProperty);
			set => SetValue(KeyProperty, value);
		}

		public ModifierKeys Modifiers
		{
			get => (ModifierKeys) GetValue(ModifiersProperty);
			set => SetValue(ModifiersProperty, value);
		}

		protected override void OnAttached()
		{
			base.OnAttached();
			AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();
			AssociatedObject.PreviewKeyDown -= OnPreviewKeyDown;
		}

		private void OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Example: a Control+S binding still fires while a TextBox has focus, but a binding
			// with Modifiers None or Shift does not.
			if (IsTextBoxFocused() && IsTextBoxTargetedInput(Modifiers, Key)) return;

			// Keyboard.Modifiers is compared for equality, so Ctrl+Shift+S does not match a
			// Control binding. Command must be set, since CanExecute is called on it directly.
			if (Modifiers == Keyboard.Modifiers && Key == e.Key && Command.CanExecute(CommandParameter))
			{
				Command.Execute(CommandParameter);
				if (Key == Key.Right || Key == Key.Left)
				{
					e.Handled = true;
				}
			}
		}

		private bool IsTextBoxTargetedInput(ModifierKeys modifiers, Key key)
		{
			return modifiers == ModifierKeys.None || modifiers == ModifierKeys.Shift;
		}

		private bool IsTextBoxFocused()
		{
			var elementWithFocus = FocusManager.GetFocusedElement(AssociatedObject);
			// The type is compared exactly, so a class derived from TextBox does not count as a
			// focused text box.
			return null != elementWithFocus && elementWithFocus.GetType() == typeof(System.Windows.Controls.TextBox);
		}
	}
}
