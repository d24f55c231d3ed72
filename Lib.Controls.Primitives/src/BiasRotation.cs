/*
 * A WPF control whose template shows a front element inside a 3D viewport, plays one storyboard
 * when its layout canvas loads and another when IsClose becomes true, and builds flat quads for 3D
 * meshes. When the control loads it forces its template to apply, and OnApplyTemplate finds the
 * Layout canvas, the Viewport3D and the ScaleTransform3D by name and caches them. The Front
 * element's size sets the canvas and viewport sizes, and the viewport's size sets the model's
 * vertical scale. Each storyboard raises a direct routed event when it completes. A completed
 * close resets IsClose to false so the control can be closed again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;

namespace Lib.Controls.Primitives
{
    public class BiasRotation : Control
    {
        /// <summary>
        /// Names that OnApplyTemplate passes to Template.FindName to find the template parts.
        /// </summary>
        const string TP_Layout_PART = "Layout";
        const string TP_Viewport_PART = "Viewport";
        const string TP_ModelScale_PART = "ModelScale";

        /// <summary>
        /// Resource keys in the Layout canvas's Resources; SetLayout throws if either one is
        /// missing or is not a Storyboard.
        /// </summary>
        const string TP_ONLOADED_PART = "OnLoaded";
        const string TP_ONCLOSED_PART = "OnClosed";

        Storyboard _onLoadedStory;
        Storyboard _onClosedStory;
        /// <summary>
        /// Set when the closing storyboard starts and cleared when it completes; while it is set,
        /// the IsClose setter ignores every write.
        /// </summary>
        bool _isRunClosedAnimation;

        public static readonly DependencyProperty FrontProperty = DependencyProperty.Register("Front", typeof(FrameworkElement), typeof(BiasRotation), new PropertyMetadata(new PropertyChangedCallback(OnFrontCallback)));

        /// <summary>
        /// A null value, or a value that is not a FrameworkElement, is ignored. Otherwise both the
        /// Loaded and SizeChanged handlers push the element's size into SetWidthAndHeight.
        /// </summary>
        void OnFrontCallback(object newValue)
        {
            var front = newValue as FrameworkElement;
            if (front == null)
                return;

            front.Loaded += (s, e) =>
            {
                SetWidthAndHeight(front.ActualWidth, front.ActualHeight);
            };
            front.SizeChanged += (s, e) =>
            {
                SetWidthAndHeight(e.NewSize.Width, e.NewSize.Height);
            };
        }

        static void OnFrontCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BiasRotation)d).OnFrontCallback(e.NewValue);
        }

        /// <summary>
        /// Makes the viewport twice the front's size, centers it on the canvas and clips it back to
        /// the front's size. For example, width 200 and height 100 give a 200x100 canvas and a
        /// 400x200 viewport; x = 100 and y = 50, so the viewport sits at (-100, -50) and the clip
        /// shows its middle. Nothing happens until the parts are found or while the width is 0.
        /// </summary>
        void SetWidthAndHeight(double width, double height)
        {
            if (Viewport != null && Layout != null && width > 0)
            {
                Layout.Width = width;
                Layout.Height = height;
                Viewport.Width = width * 2;
                Viewport.Height = height * 2;
                var x = (Viewport.Width - width) / 2;
                var y = (Viewport.Height - height) / 2;
                Layout.Clip = new RectangleGeometry(new Rect(0, 0, width, height));
                Canvas.SetLeft(Viewport, -x);
                Canvas.SetTop(Viewport, -y);
            }
        }

        public FrameworkElement Front
        {
            get { return (FrameworkElement)GetValue(FrontProperty); }
            set { SetValue(FrontProperty, value); }
        }

        /// <summary>
        /// Only a change to true acts here, and it starts the closing storyboard; a change back to
        /// false does nothing.
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty = DependencyProperty.Register("IsClose", typeof(bool), typeof(BiasRotation), new PropertyMetadata(false, new PropertyChangedCallback(OnIsCloseChanged))); void OnIsCloseChanged(object newValue)
        {
            if ((bool)newValue)
            {
                _isRunClosedAnimation = true;
                _onClosedStory.Begin();
            }
        }

        static void OnIsCloseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BiasRotation)d).OnIsCloseChanged(e.NewValue);
        }

        public bool IsClose
        {
            get { return (bool)GetValue(IsCloseProperty); }
            set
            {
                // Writes are dropped while the closing animation runs, so a close in progress can
                // be neither restarted nor cancelled.
                if (_isRunClosedAnimation == false)
                {
                    SetValue(IsCloseProperty, value);
                }
            }
        }

        /// <summary>
        /// Direct routing raises these events only on this control; they do not bubble to
        /// ancestors.
        /// </summary>
        public static readonly RoutedEvent LoadedAnimationCompletedEvent = EventManager.RegisterRoutedEvent("LoadedAnimationCompleted", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(BiasRotation));
        public static readonly RoutedEvent ClosedAnimationCompletedEvent = EventManager.RegisterRoutedEvent("ClosedAnimationCompleted", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(BiasRotation));

        public event RoutedEventHandler LoadedAnimationCompleted
        {
            add { AddHandler(LoadedAnimationCompletedEvent, value); }
            remove { RemoveHandler(LoadedAnimationCompletedEvent, value); }
        }

        public event RoutedEventHandler ClosedAnimationCompleted
        {
            add { AddHandler(ClosedAnimationCompletedEvent, value); }
            remove { RemoveHandler(ClosedAnimationCompletedEvent, value); }
        }

        static BiasRotation()
        {
            // Keys the default style on this type, so the template comes from the theme style for
            // BiasRotation.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BiasRotation), new FrameworkPropertyMetadata(typeof(BiasRotation)));
        }

        public BiasRotation()
        {
            Loaded += (d, e) =>
            {
                // Forces the template to apply on load, so the parts and storyboards are found
                // even if nothing else has applied it yet.
                ApplyTemplate();
            };
        }

        public override void OnApplyTemplate()
        {
            // SetLayout runs first; it throws when either storyboard resource is missing.
            SetLayout();
            SetViewport3D();
            SetModelScale();

            base.OnApplyTemplate();
        }

        void SetLayout()
        {
            // The null checks here and in the other part setters make each lookup run once, so the
            // parts found first are kept.
            if (Layout == null)
            {
                Layout = (Canvas)(Template.FindName(TP_Layout_PART, this));
                // Starts the loaded storyboard each time the Layout canvas raises Loaded.
                Layout.Loaded += Layout_Loaded;
                if (_onLoadedStory == null)
                {
                    _onLoadedStory = Layout.Resources[TP_ONLOADED_PART] as Storyboard;
                    if (_onLoadedStory != null)
                    {
                        _onLoadedStory.Completed += OnLoadedStory_Completed;
                    }
                    else
                    {
                        throw new InvalidOperationException("Set LoadedAnimation");
                    }
                }

                if (_onClosedStory == null)
                {
                    _onClosedStory = Layout.Resources[TP_ONCLOSED_PART] as Storyboard;
                    if (_onClosedStory != null)
                    {
                        _onClosedStory.Completed += OnClosedStory_Completed;
                    }
                    else
                    {
                        throw new InvalidOperationException("Set ClosedAnimation");
                    }
                }
            }
        }

        void OnLoadedStory_Completed(object sender, EventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(LoadedAnimationCompletedEvent));
        }

        /// <summary>
        /// Clears the flag before setting IsClose, because the setter would otherwise drop the
        /// write. The change to false then reaches OnIsCloseChanged, which does nothing for false.
        /// </summary>
        void OnClosedStory_Completed(object sender, EventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(ClosedAnimationCompletedEvent));
            _isRunClosedAnimation = false;
            IsClose = false;
        }

        void Layout_Loaded(object sender, RoutedEventArgs e)
        {
            _onLoadedStory.Begin();
        }

        void SetViewport3D()
        {
            if (Viewport == null)
            {
                Viewport = (Viewport3D)(Template.FindName(TP_Viewport_PART, this));
                // Keeps the model in proportion to the viewport: a 400x200 viewport gives ScaleY =
                // 200 / 400 = 0.5. A width of 0 is skipped, which avoids dividing by zero.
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

        void SetModelScale()
        {
            if (ModelScale == null)
            {
                ModelScale = (ScaleTransform3D)(Template.FindName(TP_ModelScale_PART, this));
            }
        }

        /// <summary>
        /// Template parts cached by the Set* methods; they stay null until OnApplyTemplate has run.
        /// </summary>
        Canvas Layout { get; set; }
        Viewport3D Viewport { get; set; }
        ScaleTransform3D ModelScale { get; set; }
    }

    /// <summary>
    /// Builds rectangular faces for MeshGeometry3D, each as two triangles that share a diagonal.
    /// </summary>
    class Plane
    {
        /// <summary>
        /// Appends four vertices and returns the same mesh it was given. The index is the old
        /// vertex count, so the new triangles point at the new vertices: a mesh that already holds
        /// 4 positions gets indices 4,5,6 and 4,6,7. Texture coordinates map upperLeft to (0,0) and
        /// lowerRight to (1,1), so a brush appears upright. The vertex order upperLeft, lowerLeft,
        /// lowerRight is counterclockwise seen from the front.
        /// </summary>
        public static MeshGeometry3D AddPlaneToMesh(MeshGeometry3D mesh, Vector3D normal, Point3D upperLeft, Point3D lowerLeft, Point3D lowerRight, Point3D upperRight)
        {
            int index = mesh.Positions.Count;
            mesh.Positions.Add(upperLeft);
            mesh.Positions.Add(lowerLeft);
            mesh.Positions.Add(lowerRight);
            mesh.Positions.Add(upperRight);

            mesh.Normals.Add(normal);
            mesh.Normals.Add(normal);
            mesh.Normals.Add(normal);
            mesh.Normals.Add(normal);

            mesh.TextureCoordinates.Add(new Point(0, 0));
            mesh.TextureCoordinates.Add(new Point(0, 1));
            mesh.TextureCoordinates.Add(new Point(1, 1));
            mesh.TextureCoordinates.Add(new Point(1, 0));

            mesh.TriangleIndices.Add(index);
            mesh.TriangleIndices.Add(index + 1);
            mesh.TriangleIndices.Add(index + 2);
            mesh.TriangleIndices.Add(index);
            mesh.TriangleIndices.Add(index + 2);
            mesh.TriangleIndices.Add(index + 3);
            return mesh;
        }

        public static MeshGeometry3D Create(Vector3D normal, Point3D upperLeft, Point3D lowerLeft, Point3D lowerRight, Point3D upperRight)
        {
            return AddPlaneToMesh(new MeshGeometry3D(), normal, upperLeft, lowerLeft, lowerRight, upperRight);
        }

        /// <summary>
        /// Centers the quad on the origin in the z = 0 plane, so width 2 and height 1 give corners
        /// at x = ±1 and y = ±0.5. The normal is used as given and is not checked against the
        /// plane.
        /// </summary>
        public static MeshGeometry3D CreateXY(Vector3D normal, double width, double height)
        {
            var halfWidth = width / 2;
            var halfHeight = height / 2;
            return Create(normal,
                new Point3D(-halfWidth, halfHeight, 0),// upperLeft
                new Point3D(-halfWidth, -halfHeight, 0),// lowerLeft
                new Point3D(halfWidth, -halfHeight, 0),// lowerRight
                new Point3D(halfWidth, halfHeight, 0));// upperRight
        }
    }
}
