/*
 * Renders a 3D cube inside a Viewport3D whose faces are Viewport2DVisual3D parts from the
 * template, and turns it to the face named by CubeModeVisible by animating the angle of an
 * AxisAngleRotation3D. OnApplyTemplate looks up each named part once and caches it. The property
 * callbacks registered in the static constructor do nothing until the parts they touch exist. The
 * Front element's size sets the size of the Layout canvas and of the viewport, and the viewport's
 * aspect ratio sets the model's Y scale. When an animation ends, the control raises
 * Rotation.CompletedAnimationEvent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;

namespace Lib.Controls.Primitives
{
	[TemplatePart(Name = TP_Layout_PART, Type = typeof(Canvas))]
	[TemplatePart(Name = TP_Viewport_PART, Type = typeof(Viewport3D))]
	[TemplatePart(Name = TP_ModelScale_PART, Type = typeof(ScaleTransform3D))]
	[TemplatePart(Name = TP_ModelAxisAngle_PART, Type = typeof(AxisAngleRotation3D))]
	[TemplatePart(Name = TP_FrontVisual_PART, Type = typeof(Viewport2DVisual3D))]
	[TemplatePart(Name = TP_TopVisual_PART, Type = typeof(Viewport2DVisual3D))]
	[TemplatePart(Name = TP_BackVisual_PART, Type = typeof(Viewport2DVisual3D))]
	[TemplatePart(Name = TP_BottomVisual_PART, Type = typeof(Viewport2DVisual3D))]
	[TemplatePart(Name = TP_LeftVisual_PART, Type = typeof(Viewport2DVisual3D))]
	[TemplatePart(Name = TP_RightVisual_PART, Type = typeof(Viewport2DVisual3D))]
	public class CubeRotation : Cube
	{
		#region Fields

		/// <summary>
		/// Template parts cached by OnApplyTemplate. Each stays null until the template is applied,
		/// which is why the callbacks test them before use.
		/// </summary>
		private Canvas Layout { get; set; }
		private Viewport3D Viewport { get; set; }
		private AxisAngleRotation3D ModelAxisAngle { get; set; }
		private ScaleTransform3D ModelScale { get; set; }
		private Viewport2DVisual3D FrontVisual { get; set; }
		private Viewport2DVisual3D TopVisual { get; set; }
		private Viewport2DVisual3D BackVisual { get; set; }
		private Viewport2DVisual3D BottomVisual { get; set; }
		private Viewport2DVisual3D LeftVisual { get; set; }
		private Viewport2DVisual3D RightVisual { get; set; }

		#endregion

		#region Const template parts

		/// <summary>
		/// These names are looked up with Template.FindName, so they must match the x:Name values
		/// in the control template.
		/// </summary>
		private const string TP_Layout_PART = "Layout";
		private const string TP_Viewport_PART = "Viewport";
		private const string TP_ModelScale_PART = "ModelScale";
		private const string TP_ModelAxisAngle_PART = "ModelAxisAngle";

		private const string TP_FrontVisual_PART = "FrontVisual";
		private const string TP_TopVisual_PART = "TopVisual";
		private const string TP_BackVisual_PART = "BackVisual";
		private const string TP_BottomVisual_PART = "Bottom";
		private const string TP_LeftVisual_PART = "Left";
		private const string TP_RightVisual_PART = "Right";

		#endregion

		#region OnAxisChange Method

		/// <summary>
		/// Keeps the rotation axis in step with RotationAxis: Horizontal turns the cube about
		/// Rotation.AxisX, and any other value about Rotation.AxisY. Before the template supplies
		/// ModelAxisAngle this does nothing, and SetModelAxisAngle applies the current value later.
		/// </summary>
		private void OnRotationAxisCallback(object newValue)
		{
			if (ModelAxisAngle != null)
			{
				ModelAxisAngle.Axis =
							(Orientation)newValue == Orientation.Horizontal ?
							Rotation.AxisX :
							Rotation.AxisY;
			}
		}

		/// <summary>
		/// This static forwarder, like the others in this class, is what the metadata in the static
		/// constructor points to; it casts the sender to CubeRotation and passes the new value to
		/// the instance method.
		/// </summary>
		private static void OnRotationAxisCallback(DependencyObject d,
												DependencyPropertyChangedEventArgs e)
		{
			var crControl = (CubeRotation)d;
			crControl.OnRotationAxisCallback(e.NewValue);
		}

		#endregion

		#region OnFrontMethod

		/// <summary>
		/// Each new Front element gets handlers that size the canvas and viewport from it, first
		/// when it loads and then on every size change. A value that is not a FrameworkElement,
		/// including null, is ignored.
		/// </summary>
		private void OnFrontCallback(object newValue)
		{
			if (!(newValue is FrameworkElement front))
			{
				return;
			}

			front.Loaded += (s, e) =>
			{
				SetWidthAndHeight(front.ActualWidth, front.ActualHeight);
			};

			front.SizeChanged += (s, e) =>
			{
				SetWidthAndHeight(e.NewSize.Width, e.NewSize.Height);
			};
		}

		private static void OnFrontCallback(DependencyObject d,
												DependencyPropertyChangedEventArgs e)
		{
			var crControl = (CubeRotation)d;
			crControl.OnFrontCallback(e.NewValue);
		}

		#endregion

		#region OnCubeModeVisible methods

		/// <summary>
		/// Maps the requested face to a target angle for the current axis and direction, then
		/// animates to it. Up and Left count positive quarter turns (Back is 180), and Down and
		/// Right reach the same faces with negative angles (Back is -180). A face not listed for
		/// the active pair, such as Left while the axis is Horizontal, leaves newAngle at 0 and
		/// turns the cube back to Front. A direction that does not belong to the axis starts no
		/// animation, and nothing happens before the template provides Viewport.
		/// </summary>
		private void OnCubeModeVisibleCallback(object newValue)
		{
			if (Viewport == null)
			{
				return;
			}

			if (RotationAxis == Orientation.Horizontal)
			{
				if (RotationDirection == RotationDirection.Up)
				{
					var newAngle = 0;

					switch ((CubeMode)newValue)
					{
						case CubeMode.Front:
							newAngle = 0;
							break;
						case CubeMode.Top:
							newAngle = 90;
							break;
						case CubeMode.Back:
							newAngle = 180;
							break;
						case CubeMode.Bottom:
							newAngle = 270;
							break;
					}
					StartRotationAnimation(newAngle);
				}
				else if (RotationDirection == RotationDirection.Down)
				{
					var newAngle = 0;

					switch ((CubeMode)newValue)
					{
						case CubeMode.Front:
							newAngle = 0;
							break;
						case CubeMode.Bottom:
							newAngle = -90;
							break;
						case CubeMode.Back:
							newAngle = -180;
							break;
						case CubeMode.Top:
							newAngle = -270;
							break;
					}
					StartRotationAnimation(newAngle);
				}
			}
			else
			{
				if (RotationDirection == RotationDirection.Left)
				{
					var newAngle = 0;

					switch ((CubeMode)newValue)
					{
						case CubeMode.Front:
							newAngle = 0;
							break;
						case CubeMode.Left:
							newAngle = 90;
							break;
						case CubeMode.Back:
							newAngle = 180;
							break;
						case CubeMode.Right:
							newAngle = 270;
							break;
					}
					StartRotationAnimation(newAngle);
				}
				else if (RotationDirection == RotationDirection.Right)
				{
					var newAngle = 0;
					switch ((CubeMode)newValue)
					{
						case CubeMode.Front:
							newAngle = 0;
							break;
						case CubeMode.Right:
							newAngle = -90;
							break;
						case CubeMode.Back:
							newAngle = -180;
							break;
						case CubeMode.Left:
							newAngle = -270;
							break;
					}

					StartRotationAnimation(newAngle);
				}
			}
		}

		private static void OnCubeModeVisibleCallback(DependencyObject d,
												DependencyPropertyChangedEventArgs e)
		{
			var crControl = (CubeRotation)d;
			crControl.OnCubeModeVisibleCallback(e.NewValue);
		}

		#endregion

		#region OnRotationDirection methods

		/// <summary>
		/// A new direction only changes how the back face is textured; the current angle is left as
		/// it is.
		/// </summary>
		private void OnRotationDirectionCallback(object newValue)
		{
			UpdateBackViusalTextureCoordinates((RotationDirection)newValue);
		}

		private static void OnRotationDirectionCallback(DependencyObject d,
												DependencyPropertyChangedEventArgs e)
		{
			var crControl = (CubeRotation)d;
			crControl.OnRotationDirectionCallback(e.NewValue);
		}

		#endregion

		#region Static constructor

		/// <summary>
		/// Overrides the base metadata for this type only: RotationAxis defaults to Horizontal, and
		/// each listed property gets the callback defined above.
		/// </summary>
		static CubeRotation()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CubeRotation),
					new FrameworkPropertyMetadata(typeof(CubeRotation)));

			RotationAxisProperty.OverrideMetadata(typeof(CubeRotation),
				new FrameworkPropertyMetadata(Orientation.Horizontal,
					OnRotationAxisCallback));

			RotationDirectionProperty.OverrideMetadata(typeof(CubeRotation),
				new FrameworkPropertyMetadata(OnRotationDirectionCallback));

			FrontProperty.OverrideMetadata(typeof(CubeRotation),
				new FrameworkPropertyMetadata(OnFrontCallback));

			CubeModeVisibleProperty.OverrideMetadata(typeof(CubeRotation),
				new FrameworkPropertyMetadata(CubeMode.Front,
					OnCubeModeVisibleCallback));
		}

		#endregion

		#region Constructor

		public CubeRotation()
		{
			// Applies the template once the control has loaded, so the parts are cached even if
			// nothing else triggered it; ApplyTemplate does nothing when a template is already
			// applied.
			Loaded += (d, e) =>
			{
				ApplyTemplate();
			};
		}

		/// <summary>
		/// Each Set method looks up its part only while the cached value is null, so applying the
		/// template again keeps the first parts found.
		/// </summary>
		public override void OnApplyTemplate()
		{
			SetLayout();
			SetViewport3D();
			SetModelScale();
			SetModelAxisAngle();
			SetCube();

			base.OnApplyTemplate();
		}

		private void SetLayout()
		{
			if (Layout == null)
			{
				Layout = (Canvas)Template.FindName(TP_Layout_PART, this);
			}
		}

		private void SetViewport3D()
		{
			if (Viewport == null)
			{
				Viewport = (Viewport3D)Template.FindName(TP_Viewport_PART, this);

				// Stretches the model vertically by the viewport's height-to-width ratio: for
				// example, 400 by 200 gives ScaleY 0.5. A zero width is skipped so the division
				// never runs on it.
				Viewport.SizeChanged += (s, e) =>
				{
					if (ModelScale != null)
					{
						if (e.NewSize.Width > 0)
						{
							ModelScale.ScaleY = e.NewSize.Height / e.NewSize.Width;
						}
					}
				};
			}
		}

		private void SetModelScale()
		{
			if (ModelScale == null)
			{
				ModelScale = (ScaleTransform3D)Template.FindName(TP_ModelScale_PART, this);
			}
		}

		private void SetModelAxisAngle()
		{
			if (ModelAxisAngle == null)
			{
				ModelAxisAngle = (AxisAngleRotation3D)Template.FindName(TP_ModelAxisAngle_PART, this);
				// Applies the axis that may have been set before the part existed, since
				// OnRotationAxisCallback skipped it while ModelAxisAngle was null.
				ModelAxisAngle.Axis =
					RotationAxis == Orientation.Horizontal ?
							Rotation.AxisX :
							Rotation.AxisY;
			}
		}

		private void SetCube()
		{
			if (FrontVisual == null)
			{
				FrontVisual =
					(Viewport2DVisual3D)Template.FindName(TP_FrontVisual_PART, this);
			}

			if (TopVisual == null)
			{
				TopVisual =
					(Viewport2DVisual3D)Template.FindName(TP_TopVisual_PART, this);
			}

			if (BackVisual == null)
			{
				BackVisual =
					(Viewport2DVisual3D)Template.FindName(TP_BackVisual_PART, this);

				// The direction callback returns early while BackVisual is null, so the current
				// direction is applied here as soon as the part is found.
				UpdateBackViusalTextureCoordinates(RotationDirection);
			}

			if (BottomVisual == null)
			{
				BottomVisual =
					(Viewport2DVisual3D)Template.FindName(TP_BottomVisual_PART, this);
			}

			if (LeftVisual == null)
			{
				LeftVisual =
					(Viewport2DVisual3D)Template.FindName(TP_LeftVisual_PART, this);
			}

			if (RightVisual == null)
			{
				RightVisual =
					(Viewport2DVisual3D)Template.FindName(TP_RightVisual_PART, this);
			}
		}

		/// <summary>
		/// Sizes the Layout canvas to the front element and makes the viewport twice as large,
		/// centered on the canvas and clipped to it. For 200 by 100, the viewport becomes 400 by
		/// 200, dw is 100 and dh is 50, so it sits at (-100, -50) and its center lands at (100,
		/// 50), the canvas center. A zero width changes nothing.
		/// </summary>
		private void SetWidthAndHeight(double width, double height)
		{
			if (Viewport != null && Layout != null)
			{
				if (width > 0)
				{
					Layout.Width = width;
					Layout.Height = height;
					Viewport.Width = width * 2;
					Viewport.Height = height * 2;

					var dw = (Viewport.Width - width) / 2;
					var dh = (Viewport.Height - height) / 2;
					Layout.Clip = new RectangleGeometry(new Rect(0, 0, width, height));

					Canvas.SetLeft(Viewport, -dw);
					Canvas.SetTop(Viewport, -dh);
				}
			}
		}

		/// <summary>
		/// BeginAnimation replaces any running animation on Angle and starts from the current
		/// value, so a new face requested mid-turn continues from where the cube is. The duration
		/// is RotationTime seconds, then scaled by SpeedRatio.
		/// </summary>
		private void StartRotationAnimation(double newAngle)
		{
			var rotationAnimation =
				new DoubleAnimation(newAngle, new Duration(TimeSpan.FromSeconds(RotationTime)));

			rotationAnimation.Completed += RotationAnimation_Completed;
			rotationAnimation.SpeedRatio = SpeedRatio;

			ModelAxisAngle.BeginAnimation(AxisAngleRotation3D.AngleProperty, rotationAnimation);
		}

		/// <summary>
		/// CubeRotationControl listens for this routed event to swap the 3D view back to the real
		/// element.
		/// </summary>
		private void RotationAnimation_Completed(object sender, EventArgs e)
		{
			((AnimationClock)sender).Completed -= RotationAnimation_Completed;
			RaiseEvent(new RoutedEventArgs(Rotation.CompletedAnimationEvent, this));
		}

		/// <summary>
		/// Sets the back face's four texture coordinates according to direction; the part's
		/// Geometry must be a MeshGeometry3D for the casts below. For Left and Right, each point
		/// (u, v) of the Up/Down set becomes (1 - u, 1 - v), which turns the image half a turn; for
		/// example, (0, 1) becomes (1, 0).
		/// </summary>
		private void UpdateBackViusalTextureCoordinates(RotationDirection direction)
		{
			if (BackVisual == null)
			{
				return;
			}

			if (direction == RotationDirection.Down ||
				direction == RotationDirection.Up)
			{
				var pointCollection =
					new PointCollection()
					{
						new Point(0, 0), new Point(0, 1), new Point(1, 1), new Point(1, 0)
					};

				((MeshGeometry3D)BackVisual.Geometry).TextureCoordinates = pointCollection;
			}
			else
			{
				var pointCollection =
					new PointCollection()
					{
						new Point(1, 1), new Point(1, 0), new Point(0, 0), new Point(0, 1)
					};
				((MeshGeometry3D)BackVisual.Geometry).TextureCoordinates = pointCollection;
			}
		}

		#endregion
	}
}
