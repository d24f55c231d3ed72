using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using MultiCameraReview.Common;
using MultiCameraReview.Controls.Components.ViewModel;
using MultiCameraReview.Controls.Components.ViewModel.ClipGrid;
using ApplicationBank = TORBETOR.MultiReview.Application.Bank;
using ApplicationClip = TORBETOR.MultiReview.Application.Clip;

namespace MultiCameraReview.Controls.Components
{
    /// <summary>
    /// The main window: the clip grid of the attached server (page, bank, 10 rows of 12 cameras),
    /// renaming and deleting its clips, the software player, the in/out of what it has open and the events.
    /// </summary>
    public class MainContentWindow : Window
    {
        public MainContentWindow()
        {
            Title = "MultiReview " + ComponentLoader.ApplicationVersion;
            Width = 1280;
            Height = 800;

            var clipGrid = new ClipGrid(SessionManager.Instance, new ServerManager());

            var toolBar = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4) };
            toolBar.Children.Add(new TextBlock { Text = "Page", Margin = new Thickness(4), VerticalAlignment = VerticalAlignment.Center });
            toolBar.Children.Add(NumberBox(clipGrid, "Page"));
            toolBar.Children.Add(new TextBlock { Text = "Bank", Margin = new Thickness(4), VerticalAlignment = VerticalAlignment.Center });
            toolBar.Children.Add(NumberBox(clipGrid, "Bank"));
            var refresh = new Button { Content = "Refresh", Margin = new Thickness(4) };
            refresh.Click += (sender, e) => clipGrid.RefreshClips(true);
            toolBar.Children.Add(refresh);
            var clipName = new TextBox { Width = 120, Margin = new Thickness(4) };
            toolBar.Children.Add(clipName);
            var rename = new Button { Content = "Rename", Margin = new Thickness(4) };
            toolBar.Children.Add(rename);
            var delete = new Button { Content = "Delete", Margin = new Thickness(4) };
            toolBar.Children.Add(delete);
            var player = new Button { Content = "Player", Margin = new Thickness(4) };
            player.Click += async (sender, e) => await SoftwarePlayerManager.Instance.ShowAsync(true);
            toolBar.Children.Add(player);
            var tcIn = new TextBlock { Margin = new Thickness(12, 4, 4, 4), VerticalAlignment = VerticalAlignment.Center };
            tcIn.SetBinding(TextBlock.TextProperty, new Binding("DurationUiEntity.TcIn") { Source = TimeCodeComponentsViewModel.Instance });
            toolBar.Children.Add(tcIn);
            var tcOut = new TextBlock { Margin = new Thickness(4), VerticalAlignment = VerticalAlignment.Center };
            tcOut.SetBinding(TextBlock.TextProperty, new Binding("DurationUiEntity.TcOut") { Source = TimeCodeComponentsViewModel.Instance });
            toolBar.Children.Add(tcOut);

            var clipPanel = new FrameworkElementFactory(typeof(UniformGrid));
            clipPanel.SetValue(UniformGrid.ColumnsProperty, ApplicationBank.CameraCount);
            var clips = new ListBox { ItemsPanel = new ItemsPanelTemplate(clipPanel), DisplayMemberPath = "Properties" };
            clips.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Clips.Clips") { Source = clipGrid });

            rename.Click += (sender, e) =>
            {
                var clip = clips.SelectedItem as ApplicationClip;
                if (clip != null && clipGrid.RenameClip(clip, clipName.Text))
                {
                    clipGrid.RefreshClips(true);
                }
            };
            delete.Click += (sender, e) =>
            {
                var clip = clips.SelectedItem as ApplicationClip;
                if (clip != null && clipGrid.DeleteClip(clip))
                {
                    clipGrid.RefreshClips(true);
                }
            };

            var events = new ListBox { Height = 120 };
            events.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Events") { Source = EventViewModel.Instance });

            var root = new DockPanel();
            DockPanel.SetDock(toolBar, Dock.Top);
            DockPanel.SetDock(events, Dock.Bottom);
            root.Children.Add(toolBar);
            root.Children.Add(events);
            root.Children.Add(clips);
            Content = root;

            Loaded += (sender, e) => clipGrid.RefreshClips(true);
        }

        private static TextBox NumberBox(ClipGrid clipGrid, string path)
        {
            var box = new TextBox { Width = 40, Margin = new Thickness(4) };
            box.SetBinding(TextBox.TextProperty, new Binding(path) { Source = clipGrid, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
            return box;
        }
    }
}
