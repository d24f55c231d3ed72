using System.Windows;

namespace MCRTimeline
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App {
    }
}
