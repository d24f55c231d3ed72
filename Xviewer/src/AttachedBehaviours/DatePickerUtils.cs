/*
 * Defines an attached bool property that, once set on a DatePicker, makes the picker's template
 * text box read-only according to the value and takes it out of focus. The change callback does
 * not touch the control directly. It queues the work on the dispatcher at Loaded priority, so the
 * template has a chance to be applied before its PART_TextBox part is looked up.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace AttachedBehaviours
{
	public class DatePickerUtils
	{
		public static readonly DependencyProperty IsTextBoxReadOnlyProperty =
			DependencyProperty.RegisterAttached("IsTextBoxReadOnly", typeof(bool), typeof(DatePickerUtils),
				new PropertyMetadata(OnIsTextBoxReadOnlyChanged));

		public static bool GetIsTextBoxReadOnly(DependencyObject dobj)
		{
			return (bool)dobj.GetValue(IsTextBoxReadOnlyProperty);
		}

		public static void SetIsTextBoxReadOnly(DependencyObject dobj, bool value)
		{
			dobj.SetValue(IsTextBoxReadOnlyProperty, value);
		}

		private static void OnIsTextBoxReadOnlyChanged(DependencyObject dobj, DependencyPropertyChangedEventArgs e)
		{
			var control = dobj as DatePicker;
			var value = e.NewValue as bool?;
			if (null == dobj || null == value) return;

			Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Loaded,
				new System.Action<DatePicker, bool>(ApplyIsTextBoxReadOnly), control, value.Value);
		}

		private static void ApplyIsTextBoxReadOnly(DatePicker datePicker, bool value)
		{
			var textbox = GetTemplateTextBox(datePicker);
			textbox.IsReadOnly = value;
			// Focusable is set to false whatever the value is, so setting the property to false
			// still leaves the text box unfocusable.
			textbox.Focusable = false;
		}

		private static TextBox GetTemplateTextBox(Control control)
		{
			var dp = control as DatePicker;
			// When no date is selected, setting a date and then clearing Text resets the displayed value
			// before the template part is fetched.
			if (dp.SelectedDate == null)
			{
				dp.SelectedDate = System.DateTime.Now;
				dp.Text = null;
			}

			control.ApplyTemplate();
			// FindName searches the control's applied template tree, which is why ApplyTemplate is
			// called first.
			var textbox = (TextBox)control.Template.FindName("PART_TextBox", control);
			return textbox;
		}
	}
}
