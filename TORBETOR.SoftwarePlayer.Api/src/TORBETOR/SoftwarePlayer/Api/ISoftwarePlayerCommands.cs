/*
 * Declares the WCF contract a client uses to drive a media player: open a file, move through it by
 * playing, seeking and frame steps, read timecodes and player state, and get or set audio, video
 * and free-form settings. Transport, seek, open and close calls report their outcome as a
 * ReturnValue, where 0 (Ok) is success. Getters return plain values, and setters return nothing.
 * The contract extends IDisposable, so a client proxy typed as this interface can be disposed to
 * release its channel.
 */
using System;
using System.ServiceModel;
using TORBETOR.SoftwarePlayer.Api.Enums;

namespace TORBETOR.SoftwarePlayer.Api
{
    /// <summary>
    /// Duplex contract: clients must supply an ISoftwarePlayerCommandsCallback implementation to
    /// receive player events.
    /// </summary>
    [ServiceContract(
    CallbackContract = typeof(ISoftwarePlayerCommandsCallback))]
    [ServiceKnownType(typeof(TORBETOR.SoftwarePlayer.Api.Enums.ReturnValue))]
    [ServiceKnownType(typeof(TORBETOR.SoftwarePlayer.Api.Enums.TimecodePos))]
    [ServiceKnownType(typeof(TORBETOR.SoftwarePlayer.Api.Enums.VideoTimecodeKind))]
    [ServiceKnownType(typeof(TORBETOR.SoftwarePlayer.Api.Enums.YuvFormat))]
    [ServiceKnownType(typeof(TORBETOR.SoftwarePlayer.Api.Enums.VideoAspectRatioEnum))]
    [ServiceKnownType(typeof(TORBETOR.SoftwarePlayer.Api.Enums.PlayerStateEnum))]
    public interface ISoftwarePlayerCommands : IDisposable
    {
        /// <summary>
        /// There is no ReturnValue here, so a failed initialisation cannot be reported as an error
        /// code.
        /// </summary>
        [OperationContract]
        void Init();

        [OperationContract]
        ReturnValue Play();

        [OperationContract]
        ReturnValue ReversePlay();

        [OperationContract]
        ReturnValue Pause();

        [OperationContract]
        ReturnValue GotoStart();

        [OperationContract]
        ReturnValue GotoEnd();


        [OperationContract]
        ReturnValue GoToTC(ulong tc);

        /// <summary>
        /// Separate from GoToTC; both take the same timecode unit as the Get*TC methods.
        /// </summary>
        [OperationContract]
        ReturnValue FetchToTC( ulong tc );


        /// <summary>
        /// number is a plain int, so this contract does not exclude zero or negative counts;
        /// PreviousFrame takes the same kind of argument.
        /// </summary>
        [OperationContract]
        ReturnValue NextFrame(int number);

        /// <summary>
        /// speed is a float; no range is set by the contract, and FastRewind is declared the same
        /// way.
        /// </summary>
        [OperationContract]
        ReturnValue FastForward(float speed);

        [OperationContract]
        ReturnValue FastRewind(float speed);

        [OperationContract]
        ReturnValue PreviousFrame(int number);


        [OperationContract]
        void FillMediaDescription(string path);

        [OperationContract]
        ReturnValue Open(string path);

        /// <summary>
        /// Overloaded operations need distinct operation names in WCF, otherwise the contract fails
        /// to load.
        /// </summary>
        [OperationContract(Name = "OpenWithFields")]
        ReturnValue Open(string fileName, bool live, UInt64 fields);

        [OperationContract]
        ReturnValue OpenAtTC(string path, ulong tc);

        [OperationContract]
        ReturnValue OpenAtEnd(string path, bool play);

        /// <summary>
        /// Only a ulong comes back, so no error code can be returned with the duration.
        /// </summary>
        [OperationContract]
        ulong GetDuration();

        /// <summary>
        /// Generalises GetCurrentTC, GetFirstTC, GetLastTC and GetDuration through TimecodePos.
        /// </summary>
        [OperationContract]
        ulong GetTimecode(TimecodePos tcPos, VideoTimecodeKind tcKind);

        [OperationContract]
        ulong GetCurrentTC();

        [OperationContract]
        ulong GetFirstTC();

        [OperationContract]
        ulong GetLastTC();

        [OperationContract]
        String GetVersion();

        [OperationContract]
        PlayerStateEnum GetPlayerState();

        [OperationContract]
        bool IsOpen();


        [OperationContract]
        int GetGain();

        [OperationContract]
        void SetGain(int gain);


        /// <summary>
        /// The config crosses the wire as serialized data, so changes to the returned object reach
        /// the player only when passed to SetAudioConfig; video config works the same way.
        /// </summary>
        [OperationContract]
        AudioConfig GetAudioConfig();

        [OperationContract]
        void SetAudioConfig(AudioConfig config);


        [OperationContract]
        VideoConfig GetVideoConfig();

        [OperationContract]
        void SetVideoConfig(VideoConfig config);

        /// <summary>
        /// Free-form key/value settings; names are not checked by this contract.
        /// </summary>
        [OperationContract]
        void SetConfig(string param, string value);

        [OperationContract]
        string GetConfig(string param);

        [OperationContract]
        ReturnValue Close();

        [OperationContract]
        bool GetSSM();

        [OperationContract]
        void SetSSM(bool val);

        /// <summary>
        /// The outcome comes back as a ReturnValue.
        /// </summary>
        [OperationContract]
        ReturnValue SnapShotToFile(string filename);
    }
}
