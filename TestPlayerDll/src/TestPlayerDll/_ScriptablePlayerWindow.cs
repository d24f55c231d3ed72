using System.Runtime.InteropServices;

namespace TestPlayerDll
{
    /// <summary>
    /// The scripting interface of ScriptablePlayerWindow: the commands a test script calls (open, transport,
    /// timecodes, limits, test reports, measures, memory profiling).
    /// </summary>
    [Guid( "5D3C2B4E-8F1A-4C6B-9E27-3A1F0C7D9B42" ),
    InterfaceType( ComInterfaceType.InterfaceIsDual )]
    public interface _ScriptablePlayerWindow
    {
        int OpenFile( string filename );
        int OpenFileAtEnd( string filename, bool bIsPlay );
        void NewTestReport( string name );
        void SaveTestReport( string path );
        void Close();
        int NextFrame( uint nbFrames );
        int PreviousFrame( uint nbFrames );
        void ShowPerformanceMeasureSummary();
        void SelectMeasuresOutputFile( string outputFile );
        int Play();
        void SetMemoryLogLocation( string logPath );
        void StartMemoryProfiling( int delay );
        void StopMemoryProfiling();
        int ReversePlay();
        int GotoStart();
        int GotoEnd();
        int Pause();
        void Show();
        void SetWindowPos( int x, int y );
        int Forward( float speed );
        int Reverse( float speed );
        int Goto( float secAfterStart );
        int Fetch( float secAfterStart );
        void EnableLocalCommanding( bool enable );
        void Browse( float intervalMs, int count );
        void BrowseRelative( float amplitudeMs );
        bool SetConfig( string name, string value );
        void ResetPerformanceMeasureSummary();
        void SelectXT( string ftpUrl );
        void Log( string text );
        int GetVideoSystem();
        int SetTimeCodeKind( uint kind );
        uint GetTimeCodeKind();
        string GetTimeCode( int kind );
        int GotoTimeCode( string tc );
        int FetchtoTimeCode( string tc );
        int GetState();
        int SetLimits( string tcIn, string tcOutExcl );
        int Clip_SetIn( string tcIn );
        int Clip_SetOut( string tcOutExcl );
        void Clip_ClearIn();
        void Clip_ClearOut();
        string Clip_GetIn();
        string Clip_GetOut();
        void SetOffsetTC( string tc );
        string GetOffsetTC();
        void SetAudioOutputChannelStr( string audioChannels );
        string GetAudioOutputChannelStr();
    }
}
