/*
 * Code-behind for a control that shows one clip: the constructor loads the XAML, then fills three
 * text blocks from a ClipBarItemInfo.
 */
using System.Windows.Controls;
using MCRTimeline.Model;

namespace MCRTimeline.Controls
{
    /// <summary>
    /// ClipBarItem.xaml 的交互逻辑
    /// </summary>
    public partial class ClipBarItem : UserControl
    {
        public ClipBarItem(ClipBarItemInfo clipBarItemInfo)
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates the text blocks that Set writes to.
            Set(clipBarItemInfo);
        }

        private void Set(ClipBarItemInfo item)
        {
            // A null info leaves the text blocks as the XAML defines them.
            if(item == null)
            {
                return;
            }

            this.tbClipIndex.Text = $"{item.Index}/{item.Total}";
            this.tbServerChannel.Text = $"{item.ServerName} - {item.ChannelName}";
            this.tbClipName.Text = item.ClipName;
        }
    }
}
