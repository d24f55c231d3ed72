using System;
using System.IO;


namespace LorviVel
{
    /// <summary>
    /// The ITorbetorXmlUpdater interface provides a simple API for setting and retrieving
    /// top-level values in an TORBETOR XML object.
    /// </summary>
    public interface ITorbetorXmlUpdater
    {
        /// <summary> Return the text value of the XML file ("torbetor_xml"). </summary>
        string Text { get; }

        /// <summary> Directory where high res ingest occurred. </summary>
        string FilePathHiRes { get; set; }
        /// <summary> Name of our video clip. </summary>
        string ClipName { get; set; }
        /// <summary> Guid value for the clip. This is the original clip and not a clip that eventually gets produced. </summary>
        string VarId { get; set; }
        /// <summary> Guid value for the clip. </summary>
        string UmId { get; set; }
        /// <summary> This is of the form "Clip 1234 of 43210"; "Clip == NumClip of NumCam". </summary>
        string NumClip { get; set; }

        /// <summary> This is the three digit camera number "xxx". </summary>
        string Camera { get; set; }
        /// <summary>Out of all the cameras (for this clip), this is the camera's pref value. </summary>
        uint CameraPref { get; set; }
        /// <summary>Primary timecode value in ticks. </summary>
        uint PrimaryTC { get; set; }
        /// <summary>Start timecode value in ticks. </summary>
        uint ShortInFrameNum { get; set; }
        /// <summary>End timecode value in ticks. </summary>
        uint ShortOutFrameNum { get; set; }

        /// <summary>Difference between PrimaryTC and ShortInFrameNum.</summary>
        int OffsetTc { get; }

        /// <summary>LTC "in" timecode TC64 value. </summary>
        ulong InLtc { get; set; }
        /// <summary>User "in" timecode TC64 value. </summary>
        ulong InUserTc { get; set; }

        // Full "in" timecode TC64 value.
        ulong ShortInLtc { get; }
        /// <summary>
        /// ShortInLtc and ShortInUserTc have getters only and no setters, so callers read them but
        /// cannot assign them.
        /// </summary>
        ulong ShortInUserTc { get; }

        // Full "in" timecode string value.
        string ShortInLtcStr { get; }
        /// <summary>
        /// ShortInLtcStr and ShortInUserTcStr are read-only, so callers never assign them; they are
        /// the string forms of the "in" timecodes.
        /// </summary>
        string ShortInUserTcStr { get; }

        /// <summary> Long clip name. </summary>
        string LongClipName { get; set; }

        /// <summary>Clip keyword 1.</summary>
        string Keyword1 { get; set; }
        /// <summary>Clip keyword 2.</summary>
        string Keyword2 { get; set; }
        /// <summary>Clip keyword 3.</summary>
        string Keyword3 { get; set; }
        /// <summary>Clip keyword 4.</summary>
        string Keyword4 { get; set; }
        /// <summary>Clip keyword 5.</summary>
        string Keyword5 { get; set; }

        /// <summary>"Rating" value. </summary>
        uint Rating { get; set; }

        /// <summary>
        /// Session fields describe the recording session the clip belongs to; how they map to
        /// elements is left to the implementation.
        /// </summary>
        DateTime SessionDateTime { get; set; }
        /// <summary>
        /// Every session value is text except SessionDateTime, so the interface converts that one
        /// to and from DateTime for the caller.
        /// </summary>
        string SessionName { get; set; }
        string SessionSport { get; set; }
        string SessionCompetition { get; set; }
        string SessionLevel { get; set; }
        string SessionLocation { get; set; }
        string SessionTeamA { get; set; }
        string SessionTeamB { get; set; }

        /// <summary> Increment (or create) a "Revision" for the TORBETOR_XML node. </summary>
        void UpdateRevision(string revisionSource);

        /// <summary> Save the XML to disk as a UTF8-formatted file with no BOM. </summary>
        void SaveToUTF8FileWithoutBOM(string path);
    }
}
