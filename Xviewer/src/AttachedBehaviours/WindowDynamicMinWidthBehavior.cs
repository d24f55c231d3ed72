/*
 * Keeps the main window's MinWidth equal to the attached element's actual width plus Base. When
 * the element narrows, MinWidth is lowered at once. When it widens, the update waits for one tick
 * of a 1 ms dispatcher timer, which then stops itself.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Threading;

namespace AttachedBehaviours
{
	public class WindowDynamicMinWidthBehavior : Behavior<FrameworkElement>
	{
		/// <summary>
		/// Each behaviour instance has its own timer, and the timer's Tick handler is attached only
		/// while the behaviour is attached.
		/// </summary>
		private DispatcherTimer timer = new DispatcherTimer
		{
			Interval = TimeSpan.FromMilliseconds(1)
		};
		public static readonly DependencyProperty BaseProperty =
			DependencyProperty.Register("Base", typeof(double), typeof(WindowDynamicMinWidthBehavior), new UIPropertyMetadata(0.0)); 

		public double Base
		{
			get
			{
				return (double) GetValue(BaseProperty);
			}
			set { SetValue(BaseProperty, value); }
		}

		protected override void OnAttached()
		{
			base.OnAttached();
			AssociatedObject.SizeChanged += OnAssociatedObjectSizeChanged;
			timer.Tick += OnTimerTick;
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();
			AssociatedObject.SizeChanged -= OnAssociatedObjectSizeChanged;
			timer.Tick -= OnTimerTick;
		}

		private void OnAssociatedObjectSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Changes that affect only the height are ignored.
			if (e.PreviousSize.Width == e.NewSize.Width) return;
			if (e.PreviousSize.Width > e.NewSize.Width) //min width decreasing
			{
				UpdateMinWidth(); 
			}
			else
			{
				timer.Start(); //Wait until window is resized
			}
		}

		private void OnTimerTick(object sender, EventArgs e)
		{
			UpdateMinWidth();
			timer.Stop();
		}

		private void UpdateMinWidth()
		{
			// Example: a Base of 20 and an element width of 600 give a MinWidth of 620.
			Application.Current.MainWindow.MinWidth = Base + AssociatedObject.ActualWidth;
		}
	}
}
