/*
 * Shows one of six real face elements at a time and uses an inner CubeRotation from its template
 * to animate between them. All assigned faces live in the Layout grid, and only the current one is
 * Visible. When CubeModeVisible changes, the old and new faces are captured with
 * CreateElementScreen at this control's rendered size and handed to the inner cube as its faces;
 * the inner cube is then made visible and turned to the new mode. When its animation completes,
 * the cube is collapsed, the new face is shown directly, and this control raises
 * Rotation.CompletedAnimationEvent itself. Faces assigned before the template exists are added to
 * the grid later by SetLayout.
 */
using Lib.Base;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Lib.Controls.Primitives
{
	[TemplatePart(Name = TP_Layout_PART, Type = typeof(Grid))]
	[TemplatePart(Name = TP_CrControl_PART, Type = typeof(CubeRotation))]
	public class CubeRotationControl : Cube
	{
		#region Fields

		private Grid Layout { get; set; }
		private CubeRotation CrControl { get; set; }

		#endregion

		#region Template parts

		private const string TP_Layout_PART = "Layout";
		private const string TP_CrControl_PART = "CrControl";

		#endregion

		#region OnFrontCallback

		/// <summary>
		/// Front is added Visible, unlike the other faces. Once it loads, the face named by
		/// CubeModeVisible, not necessarily Front, is captured into the inner cube.
		/// </summary>
		private void OnFrontCallback(object newValue)
		{
			if (!(newValue is FrameworkElement front))
			{
				return;
			}

			AddLayoutElement(front, Visibility.Visible);

			front.Loaded += (s, e) =>
			{
				SetElement(CubeModeVisible);
			};
		}
		/// <summary>
		/// Removes the replaced element from the grid first, so swapping Front does not leave the
		/// old one behind. Before the template exists there is no grid to clean.
		/// </summary>
		private static void OnFrontCallback(DependencyObject d,
												DependencyPropertyChangedEventArgs e)
		{
			var crControl = (CubeRotationControl)d;
			if (e.OldValue is FrameworkElement oldFront && crControl.Layout != null)
			{
				crControl.Layout.Children.Remove(oldFront);
			}
			crControl.OnFrontCallback(e.NewValue);
		}

		#endregion

		#region OnCubeCallback

		/// <summary>
		/// Shared by Left, Back, Right, Top and Bottom: a new face joins the grid Hidden, because
		/// outside an animation only the current face is shown.
		/// </summary>
		private void OnCubeCallback(object newValue)
		{
			if (!(newValue is FrameworkElement element))
			{
				return;
			}

			AddLayoutElement(element, Visibility.Hidden);
		}

		private static void OnCubeCallback(DependencyObject d,
										DependencyPropertyChangedEventArgs e)
		{
			var crControl = (CubeRotationControl)d;
			if (e.OldValue is FrameworkElement oldElement && crControl.Layout != null)
			{
				crControl.Layout.Children.Remove(oldElement);
			}
			crControl.OnCubeCallback(e.NewValue);
		}

		#endregion

		#region OnCubeModeVisible method

		/// <summary>
		/// Before the template supplies CrControl, the change is only stored; the Loaded handler
		/// acts on the mode later.
		/// </summary>
		private void OnCubeModeVisibleCallback(object oldValue, object newValue)
		{
			if (CrControl == null)
			{
				return;
			}

			CrControl.Visibility = Visibility.Visible;
			var oldElement = GetElement((CubeMode)oldValue);
			var newElement = GetElement((CubeMode)newValue);
			// If either face is missing there is nothing to capture, so the current face is shown
			// at once and the inner cube is still given the mode to keep its angle in step.
			if (oldElement == null || newElement == null)
			{
				SetCurrentVisible();
				CrControl.CubeModeVisible = (CubeMode)newValue;
				return;
			}
			// The two faces are Visible only while their screens are captured, then Hidden again;
			// during the turn the inner cube, now Visible, shows them instead.
			oldElement.Visibility = Visibility.Visible;
			newElement.Visibility = Visibility.Visible;
			SetElement((CubeMode)oldValue);
			SetElement((CubeMode)newValue);
			oldElement.Visibility = Visibility.Hidden;
			newElement.Visibility = Visibility.Hidden;

			CrControl.CubeModeVisible = (CubeMode)newValue;
		}

		private static void OnCubeModeVisibleCallback(DependencyObject d,
				DependencyPropertyChangedEventArgs e)
		{
			var crControl = (CubeRotationControl)d;
			crControl.OnCubeModeVisibleCallback(e.OldValue, e.NewValue);
		}

		#endregion

		#region Constructor

		static CubeRotationControl()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CubeRotationControl),
					new FrameworkPropertyMetadata(typeof(CubeRotationControl)));

			// For this type, the inherited RenderAtScale property defaults to 0.8.
			RenderAtScaleProperty.OverrideMetadata(typeof(CubeRotationControl),
									new FrameworkPropertyMetadata(0.8));

			FrontProperty.OverrideMetadata(typeof(CubeRotationControl),
							new FrameworkPropertyMetadata(OnFrontCallback));

			LeftProperty.OverrideMetadata(typeof(CubeRotationControl),
						new FrameworkPropertyMetadata(OnCubeCallback));

			BackProperty.OverrideMetadata(typeof(CubeRotationControl),
						new FrameworkPropertyMetadata(OnCubeCallback));

			RightProperty.OverrideMetadata(typeof(CubeRotationControl),
						new FrameworkPropertyMetadata(OnCubeCallback));

			TopProperty.OverrideMetadata(typeof(CubeRotationControl),
						new FrameworkPropertyMetadata(OnCubeCallback));

			BottomProperty.OverrideMetadata(typeof(CubeRotationControl),
						new FrameworkPropertyMetadata(OnCubeCallback));

			CubeModeVisibleProperty.OverrideMetadata(typeof(CubeRotationControl),
							new FrameworkPropertyMetadata(CubeMode.Front,
											OnCubeModeVisibleCallback));
		}

		public CubeRotationControl()
		{
			Loaded += CubeRotationControl_Loaded;
		}

		#endregion

		#region Override methods

		public override void OnApplyTemplate()
		{
			SetLayout();
			SetCrControl();
			base.OnApplyTemplate();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Runs once per instance and adds faces set before the template was applied, Front as
		/// Visible and the rest as Hidden; AddLayoutElement skips any element the grid already
		/// holds.
		/// </summary>
		private void SetLayout()
		{
			if (Layout == null)
			{
				Layout = (Grid)Template.FindName(TP_Layout_PART, this);

				if (Front != null)
				{
					AddLayoutElement(Front, Visibility.Visible);
				}

				if (Left != null)
				{
					AddLayoutElement(Left, Visibility.Hidden);
				}

				if (Back != null)
				{
					AddLayoutElement(Back, Visibility.Hidden);
				}

				if (Right != null)
				{
					AddLayoutElement(Right, Visibility.Hidden);
				}

				if (Top != null)
				{
					AddLayoutElement(Top, Visibility.Hidden);
				}

				if (Bottom != null)
				{
					AddLayoutElement(Bottom, Visibility.Hidden);
				}
			}
		}

		private void SetCrControl()
		{
			if (CrControl == null)
			{
				CrControl = (CubeRotation)Template.FindName(TP_CrControl_PART, this);
				// Subscribed only once, inside the null check; each finished turn then swaps back
				// to the real element.
				CrControl.CompletedAnimation += CrControl_CompletedAnimation;
			}
		}

		private void CrControl_CompletedAnimation(object sender, RoutedEventArgs e)
		{
			SetCurrentVisible();
			RaiseEvent(new RoutedEventArgs(Rotation.CompletedAnimationEvent, this));
		}

		/// <summary>
		/// Collapses the inner cube and hides every face, then shows only the one named by
		/// CubeModeVisible. If that face is unset, nothing is left visible.
		/// </summary>
		private void SetCurrentVisible()
		{
			CrControl.Visibility = Visibility.Collapsed;

			if (Front != null) Front.Visibility = Visibility.Hidden;
			if (Back != null) Back.Visibility = Visibility.Hidden;
			if (Top != null) Top.Visibility = Visibility.Hidden;
			if (Bottom != null) Bottom.Visibility = Visibility.Hidden;
			if (Left != null) Left.Visibility = Visibility.Hidden;
			if (Right != null) Right.Visibility = Visibility.Hidden;

			switch (CubeModeVisible)
			{
				case CubeMode.Front:
					if (Front != null)
					{
						Front.Visibility = Visibility.Visible;
					}
					break;
				case CubeMode.Top:

					if (Top != null)
					{
						Top.Visibility = Visibility.Visible;
					}

					break;
				case CubeMode.Back:

					if (Back != null)
					{
						Back.Visibility = Visibility.Visible;
					}

					break;
				case CubeMode.Bottom:

					if (Bottom != null)
					{
						Bottom.Visibility = Visibility.Visible;
					}

					break;
				case CubeMode.Left:

					if (Left != null)
					{
						Left.Visibility = Visibility.Visible;
					}

					break;
				case CubeMode.Right:

					if (Right != null)
					{
						Right.Visibility = Visibility.Visible;
					}

					break;
			}
		}

		/// <summary>
		/// Adds the element only if the grid exists and does not already contain it, so repeated
		/// callbacks never add it twice. Its visibility is set only when it is added.
		/// </summary>
		private void AddLayoutElement(FrameworkElement element, Visibility visibility)
		{
			if (Layout != null)
			{
				if (!(from item in Layout.Children.OfType<FrameworkElement>()
					  select item).Contains(element))
				{
					element.Visibility = visibility;
					Layout.Children.Add(element);
				}
			}
		}

		/// <summary>
		/// Returns null for an unset face, which makes OnCubeModeVisibleCallback skip the capture.
		/// </summary>
		private FrameworkElement GetElement(CubeMode mode)
		{
			FrameworkElement element = null;

			switch (mode)
			{
				case CubeMode.Front:
					element = Front;
					break;
				case CubeMode.Top:
					element = Top;
					break;
				case CubeMode.Back:
					element = Back;
					break;
				case CubeMode.Bottom:
					element = Bottom;
					break;
				case CubeMode.Left:
					element = Left;
					break;
				case CubeMode.Right:
					element = Right;
					break;
			}

			return element;
		}

		/// <summary>
		/// Replaces the inner cube's matching face with the result of CreateElementScreen at this
		/// control's RenderSize truncated to int; for example, 199.6 by 100.4 gives 199 by 100. A
		/// new Front on the inner cube also resizes its canvas and viewport.
		/// </summary>
		private void SetElement(CubeMode mode)
		{
			if (CrControl != null)
			{
				switch (mode)
				{
					case CubeMode.Front:
						CrControl.Front = Front.CreateElementScreen((int)RenderSize.Width, (int)RenderSize.Height);
						break;
					case CubeMode.Top:
						CrControl.Top = Top.CreateElementScreen((int)RenderSize.Width, (int)RenderSize.Height);
						break;
					case CubeMode.Back:
						CrControl.Back = Back.CreateElementScreen((int)RenderSize.Width, (int)RenderSize.Height);
						break;
					case CubeMode.Bottom:
						CrControl.Bottom = Bottom.CreateElementScreen((int)RenderSize.Width, (int)RenderSize.Height);
						break;
					case CubeMode.Left:
						CrControl.Left = Left.CreateElementScreen((int)RenderSize.Width, (int)RenderSize.Height);
						break;
					case CubeMode.Right:
						CrControl.Right = Right.CreateElementScreen((int)RenderSize.Width, (int)RenderSize.Height);
						break;
				}
			}
		}

		/// <summary>
		/// The inner cube starts at Front, so for any other initial mode the matching face is shown
		/// at once and the inner cube is set to that mode as well.
		/// </summary>
		private void CubeRotationControl_Loaded(object sender, RoutedEventArgs e)
		{
			ApplyTemplate();
			SetElement(CubeModeVisible);

			if (CubeModeVisible != CubeMode.Front)
			{
				SetCurrentVisible();
				CrControl.CubeModeVisible = CubeModeVisible;
			}
		}

		#endregion
	}
}
