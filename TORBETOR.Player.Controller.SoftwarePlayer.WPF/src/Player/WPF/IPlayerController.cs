using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows.Media;
using TORBETOR.SoftwarePlayer.Api;
using TORBETOR.SoftwarePlayer.Api.Enums;

namespace TORBETOR.Player.WPF
{
    /// <summary>
    /// A player as the views and view models see it (implemented by PlayerController).
    /// </summary>
    public interface IPlayerController : INotifyPropertyChanged
    {
        event ErrorEventHandler Error;

        bool IsGrowing { get; }
        PlayerStateEnum State { get; }
        ulong CurrentTC { get; }
        ulong FirstTC { get; }
        ulong LastTC { get; }
        string Version { get; }
        bool IsOpen { get; }
        int Gain { get; set; }
        Visual Visual { get; }
        ObservableCollection<int> AudioMeters { get; }
        MediaDescription MediaDescription { get; set; }
        AudioConfig AudioConfig { get; set; }
        VideoConfig VideoConfig { get; set; }

        void SetConfig(string param, string value);
        string GetConfig(string param);
        ReturnValue GetTimecode(TimecodePos tcPos, VideoTimecodeKind tcKind, ref ulong tcRet);
        ReturnValue Play();
        ReturnValue ReversePlay();
        ReturnValue GoToTC(ulong tc);
        ReturnValue FetchToTC(ulong tc);
        void SetSSM(bool val);
        ReturnValue Open(string path, bool live, ulong fields);
        void FillMediaDescription(string path);
        ReturnValue Pause();
        ReturnValue GotoStart();
        ReturnValue GotoEnd();
        ReturnValue NextFrame(int number);
        ReturnValue PreviousFrame(int number);
        ReturnValue FastForward(float speed);
        ReturnValue FastRewind(float speed);
        ReturnValue Close();
        ReturnValue SnapShotToFile(string filename);
    }
}
