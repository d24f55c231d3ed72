using System.Windows.Controls;

namespace TORBETOR.Player.WPF
{
    /// <summary>
    /// The player view of Xviewer's main window (named XviewerPlayer there).
    /// </summary>
    public partial class XviewerPlayer : UserControl
    {
        public XviewerPlayer()
        {
            InitializeComponent();
        }
    }
}
