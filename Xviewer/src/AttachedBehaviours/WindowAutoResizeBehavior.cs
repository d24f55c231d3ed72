/*
 * Makes the application's main window grow and shrink with the attached element. Each change in
 * the element's size is added to the window's width, its height or both, as chosen by
 * SizeToContent, which defaults to WidthAndHeight. The window's own SizeToContent is switched to
 * Manual first so the explicit size sticks.
 */
using System.Windows;
using System.Windows.Interactivity;

namespace AttachedBehaviours
{
	public class WindowAutoResizeBehavior : Behavior<FrameworkElement>
	{
		public static readonly DependencyProperty SizeToContentProperty =
			DependencyProperty.Register("SizeToContent", typeof(SizeToContent), typeof(WindowAutoResizeBehavior), new UIPropertyMetadata(SizeToContent.WidthAndHeight)); 

		public SizeToContent SizeToContent
		{
			get
			{
				return (SizeToContent)GetValue(SizeToContentProperty); 
			}
			set { SetValue(SizeToContentProperty, value); }
		}

		protected override void OnAttached()
		{
			base.OnAttached();
			AssociatedObject.SizeChanged += OnSizeChanged;
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();
			AssociatedObject.SizeChanged -= OnSizeChanged;
		}

		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			var window = Application.Current.MainWindow;
			// Size changes that happen before the main window has loaded are ignored.
			if (window == null || !window.IsLoaded) return;

			// Example: a window 800 wide whose element grows from 300 to 350 gets a new width of
			// 850.
			var newWidth = window.Width + e.NewSize.Width - e.PreviousSize.Width;
			var newHeight = window.Height + e.NewSize.Height - e.PreviousSize.Height;

			if (this.SizeToContent == SizeToContent.Width && window.Width != newWidth)
			{
				window.SizeToContent = SizeToContent.Manual;
				window.Width = newWidth;
			}
			else if (this.SizeToContent == SizeToContent.Height && window.Height != newHeight)
			{
				window.SizeToContent = SizeToContent.Manual;
				window.Height = newHeight;
			}
			else if (this.SizeToContent == SizeToContent.WidthAndHeight)
			{
				window.SizeToContent = SizeToContent.Manual;
				window.Width = newWidth;
				window.Height = newHeight;
			}
		}
	}
}
