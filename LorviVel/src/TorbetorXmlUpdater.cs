using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Linq;


namespace LorviVel
{
    /// <summary>
    /// ITorbetorXmlUpdater over a TORBETOR_Metadatas document: the clip values live in
    /// Clips_Infos/Clip/XFile_Clip_Infos, the session values in General_Infos/XFile_Session_Infos.
    /// Missing elements read as empty or 0 and are created when set.
    /// </summary>
    class TorbetorXmlUpdater : ITorbetorXmlUpdater
    {
        private readonly XDocument _doc;

        public TorbetorXmlUpdater(string path)
        {
            _doc = XDocument.Load(path);
        }

        private XElement Root { get { return _doc.GetOrCreateElement("TORBETOR_Metadatas"); } }
        private XElement GeneralInfos { get { return Root.GetOrCreateElement("General_Infos"); } }
        private XElement ClipInfos { get { return Root.GetOrCreateElement("Clips_Infos").GetOrCreateElement("Clip").GetOrCreateElement("XFile_Clip_Infos"); } }
        private XElement SessionInfos { get { return GeneralInfos.GetOrCreateElement("XFile_Session_Infos"); } }

        private static string Get(XElement parent, string name) { return parent.GetOrCreateElement(name).Value; }
        private static void Set(XElement parent, string name, object value) { parent.GetOrCreateElement(name).Value = Convert.ToString(value, CultureInfo.InvariantCulture); }
        private static ulong GetUInt64(XElement parent, string name) { string v = Get(parent, name); return v == "" ? 0 : ulong.Parse(v, CultureInfo.InvariantCulture); }

        public string Text { get { return _doc.ToString(); } }

        public string FilePathHiRes { get { return Get(GeneralInfos, "File_Path_HiRes"); } set { Set(GeneralInfos, "File_Path_HiRes", value); } }
        public string ClipName { get { return Get(ClipInfos, "XT_ClipName"); } set { Set(ClipInfos, "XT_ClipName", value); } }
        public string VarId { get { return Get(ClipInfos, "XT_VarID"); } set { Set(ClipInfos, "XT_VarID", value); } }
        public string UmId { get { return Get(ClipInfos, "XT_UmID"); } set { Set(ClipInfos, "XT_UmID", value); } }
        public string NumClip { get { return Get(ClipInfos, "XT_NumClip"); } set { Set(ClipInfos, "XT_NumClip", value); } }
        public string Camera { get { return Get(ClipInfos, "XT_Camera"); } set { Set(ClipInfos, "XT_Camera", value); } }
        public uint CameraPref { get { return (uint)GetUInt64(ClipInfos, "XT_Camera_Pref"); } set { Set(ClipInfos, "XT_Camera_Pref", value); } }
        public uint PrimaryTC { get { return (uint)GetUInt64(ClipInfos, "XT_Primary_TC"); } set { Set(ClipInfos, "XT_Primary_TC", value); } }
        public uint ShortInFrameNum { get { return (uint)GetUInt64(ClipInfos, "XT_Short_IN"); } set { Set(ClipInfos, "XT_Short_IN", value); } }
        public uint ShortOutFrameNum { get { return (uint)GetUInt64(ClipInfos, "XT_Short_OUT"); } set { Set(ClipInfos, "XT_Short_OUT", value); } }
        public int OffsetTc { get { return (int)GetUInt64(ClipInfos, "XT_Offset_TC"); } }
        public ulong InLtc { get { return GetUInt64(ClipInfos, "XT_IN_LTC"); } set { Set(ClipInfos, "XT_IN_LTC", value); } }
        public ulong InUserTc { get { return GetUInt64(ClipInfos, "XT_IN_User"); } set { Set(ClipInfos, "XT_IN_User", value); } }

        /// <summary> The "in" timecode moved on by the short-in frame number. </summary>
        private ulong ShortIn(ulong inTc)
        {
            TimeCode tc = TimeCodeService.UInt64ToTimeCode(inTc);
            tc.SetIRQ(tc.ToIRQ() + ShortInFrameNum);
            return TimeCodeService.TimeCodeToUInt64(tc);
        }

        public ulong ShortInLtc { get { return ShortIn(InLtc); } }
        public ulong ShortInUserTc { get { return ShortIn(InUserTc); } }
        public string ShortInLtcStr { get { return TimeCodeService.GetTimeCodeStringTorbetor(TimeCodeService.UInt64ToTimeCode(ShortInLtc)); } }
        public string ShortInUserTcStr { get { return TimeCodeService.GetTimeCodeStringTorbetor(TimeCodeService.UInt64ToTimeCode(ShortInUserTc)); } }

        public string LongClipName { get { return Get(ClipInfos, "XT_Long_ClipName"); } set { Set(ClipInfos, "XT_Long_ClipName", value); } }
        public string Keyword1 { get { return Get(ClipInfos, "XT_Keyword_1"); } set { Set(ClipInfos, "XT_Keyword_1", value); } }
        public string Keyword2 { get { return Get(ClipInfos, "XT_Keyword_2"); } set { Set(ClipInfos, "XT_Keyword_2", value); } }
        public string Keyword3 { get { return Get(ClipInfos, "XT_Keyword_3"); } set { Set(ClipInfos, "XT_Keyword_3", value); } }
        public string Keyword4 { get { return Get(ClipInfos, "XT_Keyword_4"); } set { Set(ClipInfos, "XT_Keyword_4", value); } }
        public string Keyword5 { get { return Get(ClipInfos, "XT_Keyword_5"); } set { Set(ClipInfos, "XT_Keyword_5", value); } }
        public uint Rating { get { return (uint)GetUInt64(ClipInfos, "XT_Rating"); } set { Set(ClipInfos, "XT_Rating", value); } }

        /// <summary> Stored as Session_Time, whole seconds since 1970-01-01, as MetadataReadWriter writes it. </summary>
        public DateTime SessionDateTime
        {
            get { return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(GetUInt64(SessionInfos, "Session_Time")); }
            set { Set(SessionInfos, "Session_Time", (ulong)(value - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds); }
        }
        public string SessionName { get { return Get(SessionInfos, "Session_Name"); } set { Set(SessionInfos, "Session_Name", value); } }
        public string SessionSport { get { return Get(SessionInfos, "Session_Sport"); } set { Set(SessionInfos, "Session_Sport", value); } }
        public string SessionCompetition { get { return Get(SessionInfos, "Session_Competition"); } set { Set(SessionInfos, "Session_Competition", value); } }
        public string SessionLevel { get { return Get(SessionInfos, "Session_Competition_Level"); } set { Set(SessionInfos, "Session_Competition_Level", value); } }
        public string SessionLocation { get { return Get(SessionInfos, "Session_Location"); } set { Set(SessionInfos, "Session_Location", value); } }
        public string SessionTeamA { get { return Get(SessionInfos, "Session_Team_A"); } set { Set(SessionInfos, "Session_Team_A", value); } }
        public string SessionTeamB { get { return Get(SessionInfos, "Session_Team_B"); } set { Set(SessionInfos, "Session_Team_B", value); } }

        /// <summary> Revision holds the revision count and, as Source, who made the last one. </summary>
        public void UpdateRevision(string revisionSource)
        {
            XElement revision = Root.GetOrCreateElement("Revision");
            revision.Value = (GetUInt64(Root, "Revision") + 1).ToString(CultureInfo.InvariantCulture);
            revision.SetAttributeValue("Source", revisionSource);
        }

        public void SaveToUTF8FileWithoutBOM(string path)
        {
            File.WriteAllText(path, (_doc.Declaration == null ? "" : _doc.Declaration + Environment.NewLine) + _doc.ToString(), new UTF8Encoding(false));
        }
    }
}
