/*
 * Moves one clip's metadata between an XML file and a MediaDescription, in both directions. When
 * saving, the description's fields are converted into the file's form: the LSMID is split into
 * clip number and camera, the session date and time are merged into one value, and
 * ShortIn/ShortOut have OffsetTc removed. When parsing, the same conversions run in reverse, and
 * ShortOut LTC/user timecodes are derived from the ShortIn timecodes plus the short duration. The
 * instance field holding the updater is the state the "2" methods share, so the creating step must
 * run before SaveXml2 or ParseXml2 reads it. Failures are rethrown as exceptions whose message
 * carries the file path or the clip's full path.
 */
using System;
using System.IO;
using System.Xml;
using Xviewer.Helper;
using LorviVel;
using TORBETOR.IPDirector.Logic;

namespace Xviewer.Metadata
{
    // TimeCode here is the global class of CTorbetorUtil, not the namespace Xviewer.TimeCode.
    using TimeCode = global::TimeCode;

    /// <summary>
    /// Reads and writes the clip metadata XML. The "2" methods go through an ITorbetorXmlUpdater
    /// built from the same file, and the plain XmlDocument code covers nodes the updater does not
    /// expose. The "WithLock" methods hold a cross-process lock on the file path while the file is
    /// read or written.
    /// </summary>
    public class MetadataReadWriter
    {
        /// <summary>
        /// Set by SaveXmlWithLock2, ParseXmlWithLock2 and ParseXmlWithoutLock2 just before they
        /// call SaveXml2 or ParseXml2, which read it without checking; calling those two directly
        /// uses whatever updater the instance last created.
        /// </summary>
        private ITorbetorXmlUpdater _xmlUpdater;
        /// <summary>
        /// Static, so every instance writes the same value into the revision entry; left at its
        /// default it yields the revision text "Xviewer v".
        /// </summary>
        public static string _appVersion = "";
        public MetadataReadWriter()
        {

        }

        #region XML MANAGEMENT
        /// <summary>
        /// Get a value from a XML node
        /// </summary>
        private string GetValueStr(XmlNode RootXmlNode, string subXmlNode, string defaultValue)
        {
            // The sub-node string is an XPath evaluated relative to RootXmlNode and only the first
            // match is used; a null RootXmlNode throws NullReferenceException here.
            XmlNode node = RootXmlNode.SelectSingleNode(subXmlNode);
            if (null == node)
                return defaultValue;
            return node.InnerText;
        }
        private Int32 GetValueInt32(XmlNode RootXmlNode, string subXmlNode, Int32 defaultValue)
        {
            // An element that exists but has empty text is treated like a missing one: for
            // example, an empty XT_Nb_Videos element returns the caller's default, 1.
            string value = GetValueStr(RootXmlNode, subXmlNode, "");
            if (value == "")
                return defaultValue;
            // Parse uses the current culture and accepts no extra text, so non-numeric content
            // throws FormatException and an out-of-range number throws OverflowException; the same
            // holds for the three other numeric readers.
            return Int32.Parse(value);
        }
        private Int64 GetValueInt64(XmlNode RootXmlNode, string subXmlNode, Int64 defaultValue)
        {
            string value = GetValueStr(RootXmlNode, subXmlNode, "");
            if (value == "")
                return defaultValue;
            return Int64.Parse(value);
        }
        private UInt64 GetValueUInt64(XmlNode RootXmlNode, string subXmlNode, UInt64 defaultValue)
        {
            string value = GetValueStr(RootXmlNode, subXmlNode, "");
            if (value == "")
                return defaultValue;
            // Negative text such as "-5" throws OverflowException for the unsigned readers instead
            // of falling back to the default.
            return UInt64.Parse(value);
        }
        private UInt32 GetValueUInt32(XmlNode RootXmlNode, string subXmlNode, UInt32 defaultValue)
        {
            string value = GetValueStr(RootXmlNode, subXmlNode, "");
            if (value == "")
                return defaultValue;
            return UInt32.Parse(value);
        }

        private void ModifyNode(XmlDocument doc, XmlNode parentNode, string node, string value)
        {
            // Only the first matching child is updated; if there are duplicates, the later ones
            // keep their old text.
            XmlNode oldNode = parentNode.SelectSingleNode(node);
            if (oldNode == null)
            {
                // The same string that was used as the XPath is used as the new element's name, so
                // callers must pass a plain element name, not a path. The new element is appended
                // after the existing children.
                XmlElement elem = doc.CreateElement(node);
                elem.InnerText = value;
                parentNode.AppendChild(elem);
            }
            else
            {
                oldNode.InnerText = value;
            }
        }
        #endregion //XML Management
               

        /// <summary>
        /// Update the processing device of the file infos, if present.
        /// </summary>
        /// <param name="xmlPath"></param>
        /// <param name="XTProcessingDeviceStr"></param>
        static public void SetXTProcessingDevice(string xmlPath, string XTProcessingDeviceStr)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the document are not fetched
            // while it loads.
            doc.XmlResolver = null;
            //robust lock-free reading/writing
            using (var InStream = new FileStream(xmlPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                doc.Load(InStream);
                // If this element is absent, nothing is changed, but the document is still written
                // back to the file below.
                XmlNode NodeProcessingDevice = doc.SelectSingleNode("/TORBETOR_Metadatas/General_Infos/XFile_File_Infos/XT_Processing_Device");
                if (NodeProcessingDevice != null)
                        NodeProcessingDevice.InnerText = XTProcessingDeviceStr;
                // Saving opens the path for writing while the read stream is still open, which the
                // ReadWrite share on that stream permits.
                doc.Save(xmlPath);
            }
        }

        public void SaveXmlWithLock(string xmlPath, TORBETOR.SoftwarePlayer.Api.MediaDescription desc)
        {
            // Passed to CLocker as its external timeout; the same value is used by every locked
            // method here.
            int timeOutExternalMs = 1000; //1s
            using (LogicThirdPartyMetadata.CLocker mtLock = new LogicThirdPartyMetadata.CLocker(xmlPath, LogicThirdPartyMetadata.CLocker.MutexOwnershipPolicy.LeaveIndefinitely, timeOutExternalMs, ""))
            {
                // The lock result is checked outside the try, so a failed Lock throws
                // MetadataLockException directly and no Unlock is attempted.
                if (mtLock.Lock() == LogicThirdPartyMetadata.CLocker.CLockerErrorType.NoError)
                {
                    try
                    {  
                        //ACCESS FILE
                        SaveXml(xmlPath, desc);
                    }
                    catch (Exception exception)
                    {
                        // Any failure inside SaveXml becomes a plain Exception carrying only the
                        // path and the original message; the original exception type is not kept.
                        throw new Exception("Loading " + xmlPath + " failed: " + exception.Message);
                    }
                    finally
                    {
                        // Runs after both success and failure; an exception thrown from a finally
                        // block replaces any exception already propagating.
                        if (mtLock.Unlock() != LogicThirdPartyMetadata.CLocker.CLockerErrorType.NoError)
                        {
                            throw new Exception("Unlocking " + xmlPath + " failed.");
                        }
                    }
                }
                else
                {
                    throw new MetadataLockException("Locking " + xmlPath + " failed.");
                }
            }
        }
        public void SaveXmlWithLock2(string xmlPath, TORBETOR.SoftwarePlayer.Api.MediaDescription desc)
        {
            int timeOutExternalMs = 1000; //1s
            using (LogicThirdPartyMetadata.CLocker mtLock = new LogicThirdPartyMetadata.CLocker(xmlPath, LogicThirdPartyMetadata.CLocker.MutexOwnershipPolicy.LeaveIndefinitely, timeOutExternalMs, ""))
            {
                try
                {
                    // Unlike SaveXmlWithLock, the lock check sits inside the try, so a failed Lock
                    // reaches callers as a plain Exception whose message embeds the "Locking ...
                    // failed." text, and Unlock still runs in the finally.
                    if (mtLock.Lock() == LogicThirdPartyMetadata.CLocker.CLockerErrorType.NoError)
                    {
                        // The updater is built from the file while the lock is held and stored in
                        // the field that SaveXml2 reads immediately afterwards.
                        _xmlUpdater = TorbetorXmlUpdaterFactory.CreateFromPath(xmlPath);
                        //ACCESS FILE
                        SaveXml2(xmlPath, desc);
                    }
                    else
                    {
                        throw new MetadataLockException("Locking " + xmlPath + " failed.");
                    }
                }
                catch (Exception exception)
                {
                    throw new Exception("Loading " + xmlPath + " failed: " + exception.Message);
                }
                finally
                {
                    // Also called when Lock failed; an unlock error here throws
                    // MetadataLockException and replaces the exception from the catch.
                    if (mtLock.Unlock() != LogicThirdPartyMetadata.CLocker.CLockerErrorType.NoError)
                    {
                        throw new MetadataLockException("Unlocking " + xmlPath + " failed.");
                    }
                }
            }
        }

        /// <summary>
        /// Requires _xmlUpdater to already be loaded from xmlPath; it writes only the fields the
        /// updater exposes and leaves the rest of the file to the updater's own content.
        /// </summary>
        public void SaveXml2(string xmlPath, TORBETOR.SoftwarePlayer.Api.MediaDescription desc)
        {
            _xmlUpdater.ClipName = _xmlUpdater.LongClipName = desc.Clipname;
            // LSMID must be at least four characters long or Substring throws; for "123A", NumClip
            // becomes "123" and Camera becomes "A", and ParseXml2 joins them back into "123A".
            _xmlUpdater.Camera = desc.LSMID.Substring(3, 1);
            _xmlUpdater.NumClip = desc.LSMID.Substring(0, 3);
            _xmlUpdater.VarId = desc.VarID;
            _xmlUpdater.UmId = desc.UmID;
            // Takes the date part from SessionDate and the clock part from SessionTime, to whole
            // seconds; any milliseconds are dropped. ParseXml2 then puts this single value back
            // into both fields.
            DateTime dt = new DateTime(desc.SessionDate.Year, desc.SessionDate.Month, desc.SessionDate.Day,
                                                 desc.SessionTime.Hour, desc.SessionTime.Minute, desc.SessionTime.Second);
            _xmlUpdater.SessionDateTime = dt;
            _xmlUpdater.SessionName = desc.SessionName;
            _xmlUpdater.SessionSport = desc.SessionSport;
            _xmlUpdater.SessionCompetition = desc.SessionCompetition;
            _xmlUpdater.SessionLevel = desc.SessionLevel;
            _xmlUpdater.SessionLocation = desc.SessionLocation;
            _xmlUpdater.SessionTeamA = desc.SessionTeamA;
            _xmlUpdater.SessionTeamB = desc.SessionTeamB;
            // Keywords must hold at least five entries, or IndexOutOfRangeException is thrown.
            _xmlUpdater.Keyword1 = desc.Keywords[0];
            _xmlUpdater.Keyword2 = desc.Keywords[1];
            _xmlUpdater.Keyword3 = desc.Keywords[2];
            _xmlUpdater.Keyword4 = desc.Keywords[3];
            _xmlUpdater.Keyword5 = desc.Keywords[4];
            _xmlUpdater.Rating = desc.Rating;
            Xviewer.Log.CLog.Log.AddLog("desc.ShortIn=" + desc.ShortIn.ToString());
            Xviewer.Log.CLog.Log.AddLog("desc.ShortOut=" + desc.ShortOut.ToString());
            Xviewer.Log.CLog.Log.AddLog("_xmlUpdater.OffsetTc=" + _xmlUpdater.OffsetTc);
            // The file stores short points relative to OffsetTc: with ShortIn 1500 and OffsetTc
            // 1000, 500 is stored, and ParseXml2 adds the 1000 back. ShortIn and ShortOut are
            // expected to be at least OffsetTc so the difference fits a uint.
            _xmlUpdater.ShortInFrameNum = (uint)((long)desc.ShortIn - _xmlUpdater.OffsetTc);
            _xmlUpdater.ShortOutFrameNum = (uint)((long)desc.ShortOut - _xmlUpdater.OffsetTc);
            Xviewer.Log.CLog.Log.AddLog("_xmlUpdater.ShortIn=" + _xmlUpdater.ShortInFrameNum.ToString());
            Xviewer.Log.CLog.Log.AddLog("_xmlUpdater.ShortOut=" + _xmlUpdater.ShortOutFrameNum.ToString());
            Xviewer.Log.CLog.Log.DoWriteLog();

            // Recorded through UpdateRevision before the save, so the written file carries the
            // application version.
            string appVersion = string.Format("Xviewer v{0}", _appVersion);
            _xmlUpdater.UpdateRevision(appVersion);

            // Writes the updater's in-memory content over xmlPath, so any edits made through an
            // XmlDocument are not part of this write.
            _xmlUpdater.SaveToUTF8FileWithoutBOM(xmlPath);
        }

        public void SaveXml(string xmlPath, TORBETOR.SoftwarePlayer.Api.MediaDescription desc)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            //robust lock-free reading/writing
            using (var InStream = new FileStream(xmlPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                doc.Load(InStream);

                // Only the session node is created when missing; the clip node is not, and a
                // missing General_Infos or Clip_Infos path makes the ModifyNode calls below throw
                // NullReferenceException.
                XmlNode SessionInfos = doc.SelectSingleNode("/TORBETOR_Metadatas/General_Infos/XFile_Session_Infos");
                XmlNode xmlClip = doc.DocumentElement.SelectSingleNode("/TORBETOR_Metadatas/Clips_Infos/Clip/XFile_Clip_Infos");
                // After appending, the node is looked up again; this finds the newly added element
                // because it is the only match.
                if (SessionInfos == null)
                {
                    XmlNode nodeGeneralInfos = doc.SelectSingleNode("/TORBETOR_Metadatas/General_Infos");
                    XmlElement elem = doc.CreateElement("XFile_Session_Infos");
                    nodeGeneralInfos.AppendChild(elem);
                    SessionInfos = doc.SelectSingleNode("/TORBETOR_Metadatas/General_Infos/XFile_Session_Infos");
                }

                DateTime dt = new DateTime(desc.SessionDate.Year, desc.SessionDate.Month, desc.SessionDate.Day,
                                                 desc.SessionTime.Hour, desc.SessionTime.Minute, desc.SessionTime.Second);
                // Subtracting DateTime values ignores Kind, so the local fields count as UTC:
                // 1970-01-02 00:00:10 gives 86410. The time has no milliseconds, so the text is a
                // whole number that ParseXml_Obsolete can read back with UInt64.Parse.
                double seconds = (dt - new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
                ModifyNode(doc, SessionInfos, "Session_Time", seconds.ToString());
                // "T" and "dd MMM yyyy" use the current culture, so these display strings differ
                // between machines; only Session_Time is read back as a number.
                ModifyNode(doc, SessionInfos, "Session_Time_str", String.Format("{0:T}", desc.SessionTime));
                ModifyNode(doc, SessionInfos, "Session_Time_str_TORBETOR", String.Format("{0:T}", desc.SessionTime));
                ModifyNode(doc, SessionInfos, "Session_Date", String.Format("{0:dd MMM yyyy}", desc.SessionDate));
                ModifyNode(doc, SessionInfos, "Session_Name", desc.SessionName);
                ModifyNode(doc, SessionInfos, "Session_Sport", desc.SessionSport);
                ModifyNode(doc, SessionInfos, "Session_Competition", desc.SessionCompetition);
                ModifyNode(doc, SessionInfos, "Session_Competition_Level", desc.SessionLevel);
                ModifyNode(doc, SessionInfos, "Session_Location", desc.SessionLocation);
                ModifyNode(doc, SessionInfos, "Session_Team_A", desc.SessionTeamA);
                ModifyNode(doc, SessionInfos, "Session_Team_B", desc.SessionTeamB);
                // Rating and keywords go under the clip node, while every entry above goes under
                // the session node.
                ModifyNode(doc, xmlClip, "XT_Rating", desc.Rating.ToString());
                ModifyNode(doc, xmlClip, "XT_Keyword_1", desc.Keywords[0]);
                ModifyNode(doc, xmlClip, "XT_Keyword_2", desc.Keywords[1]);
                ModifyNode(doc, xmlClip, "XT_Keyword_3", desc.Keywords[2]);
                ModifyNode(doc, xmlClip, "XT_Keyword_4", desc.Keywords[3]);
                ModifyNode(doc, xmlClip, "XT_Keyword_5", desc.Keywords[4]);
                // Saves to the path while the shared-read stream is still open, as
                // SetXTProcessingDevice does.
                doc.Save(xmlPath);
            }
        }
        /// <summary>
        /// OBSOLETE : CALL PARSEXML2
        /// </summary>
        /// <param name="xmlPath"></param>
        /// <param name="desc"></param>
        public void ParseXmlWithLock_Obsolete(string xmlPath, ref TORBETOR.SoftwarePlayer.Api.MediaDescription desc)
        {
            // Only the file load is guarded by the lock; parsing happens later on the in-memory
            // document.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            int timeOutExternalMs = 1000; //1s
            using (LogicThirdPartyMetadata.CLocker mtLock = new LogicThirdPartyMetadata.CLocker(xmlPath, LogicThirdPartyMetadata.CLocker.MutexOwnershipPolicy.LeaveIndefinitely, timeOutExternalMs, ""))
            {
                // Failing to lock throws MetadataLockException before the file is opened; Unlock
                // is attempted only after a successful Lock.
                if (mtLock.Lock() == LogicThirdPartyMetadata.CLocker.CLockerErrorType.NoError)
                {
                    try
                    {
                        //ACCESS FILE
                        using (var InStream = new FileStream(xmlPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            doc.Load(InStream);
                    }
                    catch (Exception exception)
                    {
                        throw new Exception("Loading " + xmlPath + " failed: " + exception.Message);
                    }
                    finally
                    {
                        if (mtLock.Unlock() != LogicThirdPartyMetadata.CLocker.CLockerErrorType.NoError)
                        {
                            throw new Exception("Unlocking " + xmlPath + " failed.");
                        }
                    }
                }
                else
                {
                    throw new MetadataLockException("Locking " + xmlPath + " failed.");
                }
            }

            // Runs after the lock is released and the CLocker is disposed, so parse errors are not
            // covered by the lock handling.
            ParseXml_Obsolete(doc, ref desc);
        }
        public void ParseXmlWithoutLock2(string xmlPath, ref TORBETOR.SoftwarePlayer.Api.MediaDescription desc)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            //ACCESS FILE
            using (var InStream = new FileStream(xmlPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                doc.Load(InStream);
            }
            // No lock is taken, so the DOM above and the updater each read the file separately; a
            // write between the two reads would make them disagree.
            _xmlUpdater = TorbetorXmlUpdaterFactory.CreateFromPath(xmlPath);
            ParseXml2(doc, ref desc);
        }
        public void ParseXmlWithLock2(string xmlPath, ref TORBETOR.SoftwarePlayer.Api.MediaDescription desc)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            int timeOutExternalMs = 1000; //1s
            using (LogicThirdPartyMetadata.CLocker mtLock = new LogicThirdPartyMetadata.CLocker(xmlPath, LogicThirdPartyMetadata.CLocker.MutexOwnershipPolicy.LeaveIndefinitely, timeOutExternalMs, ""))
            {
                try
                {
                    if (mtLock.Lock() == LogicThirdPartyMetadata.CLocker.CLockerErrorType.NoError)
                    {
                        //ACCESS FILE
                        using (var InStream = new FileStream(xmlPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            doc.Load(InStream);
                        // Both the DOM and the updater are read under the same lock, so they come
                        // from the same file content.
                        _xmlUpdater = TorbetorXmlUpdaterFactory.CreateFromPath(xmlPath);
                    }
                    else
                    {
                        throw new MetadataLockException("Locking " + xmlPath + " failed.");
                    }
                }
                catch (Exception exception)
                {
                    throw new Exception("Loading " + xmlPath + " failed: " + exception.Message);
                }
                finally
                {
                    if (mtLock.Unlock() != LogicThirdPartyMetadata.CLocker.CLockerErrorType.NoError)
                    {
                        throw new MetadataLockException("Unlocking " + xmlPath + " failed.");
                    }
                }
            }

            // Parsing runs after the lock is released, using the document and the updater captured
            // while it was held.
            ParseXml2(doc, ref desc);
        }
        static public TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum ConvertFromXTVideoFormat(uint xtVideoFormat)
        {
            // Returned for any code not listed, such as 0x00 or 0x12.
            TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_UNNKNOWN;
            // Case order has no effect on matching, so 0x11 listed before 0x10 behaves the same as
            // numeric order.
            switch (xtVideoFormat)
            {
                case 0x01: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_MPEG2I_50; break; //XT_VIDEO_FORMAT_MPEG2I_50
                case 0x02: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_MPEG2I_25; break; //XT_VIDEO_FORMAT_MPEG2I_25
                case 0x03: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_DVCPROHD_50; break; //XT_VIDEO_FORMAT_DVCPROHD_50
                case 0x04: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_DVCPROHD_25; break; //XT_VIDEO_FORMAT_DVCPROHD_25
                case 0x05: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_AVCI50_100; break; //XT_VIDEO_FORMAT_AVCI50_100
                case 0x06: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_AVCI50_50; break; //XT_VIDEO_FORMAT_AVCI50_50
                case 0x07: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_AVCI50_25; break; //XT_VIDEO_FORMAT_AVCI50_25
                case 0x08: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_50HD422_50; break; //XT_VIDEO_FORMAT_XDCAM_50HD422_50
                case 0x09: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_35HD422_50; break; //XT_VIDEO_FORMAT_XDCAM_35HD422_50
                case 0x0a: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_18HD420_50; break; //XT_VIDEO_FORMAT_XDCAM_18HD420_50
                case 0x0b: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_50HD422_25; break; //XT_VIDEO_FORMAT_XDCAM_50HD422_25
                case 0x0c: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_35HD422_25; break; //XT_VIDEO_FORMAT_XDCAM_35HD422_25
                case 0x0d: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_AVCI50_12; break; //XT_VIDEO_FORMAT_AVCI50_12
                case 0x0e: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_50SD422_50; break; //XT_VIDEO_FORMAT_XDCAM_50SD422_50
                case 0x0f: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_50SD422_25; break; //XT_VIDEO_FORMAT_XDCAM_50SD422_25
                case 0x11: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_18HD420_25; break; //XT_VIDEO_FORMAT_XDCAM_18HD420_25
                case 0x10: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_35SD422_50; break; //XT_VIDEO_FORMAT_XDCAM_35SD422_50
                case 0x16: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_25SD420_50; break; //XT_VIDEO_FORMAT_XDCAM_25SD420_50
                case 0x17: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_25SD420_25; break; //XT_VIDEO_FORMAT_XDCAM_25SD420_25
                case 0x1d: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_50HD422_30; break; //XT_VIDEO_FORMAT_XDCAM_50HD422_30
                case 0x1e: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_35HD422_30; break; //XT_VIDEO_FORMAT_XDCAM_35HD422_30
                case 0x1f: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_18HD420_30; break; //XT_VIDEO_FORMAT_XDCAM_18HD420_30
                case 0x21: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_50SD422_30; break; //XT_VIDEO_FORMAT_XDCAM_50SD422_30
                case 0x22: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_35SD422_30; break; //XT_VIDEO_FORMAT_XDCAM_35SD422_30
                case 0x23: divaVideoFormat = TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum.VIDEO_CODEC_XDCAM_25SD420_30; break; //XT_VIDEO_FORMAT_XDCAM_25SD420_30
            }
            return divaVideoFormat;
        }
        public void ParseXml2(XmlDocument doc, ref TORBETOR.SoftwarePlayer.Api.MediaDescription desc)
        {
            // Any exception below, including NullReferenceException from an updater that was never
            // set, is rethrown as a plain Exception naming desc.FullPath.
            try
            {
                //custom management from LorviVel
                desc.LSMID = _xmlUpdater.NumClip + _xmlUpdater.Camera;
                desc.Clipname = _xmlUpdater.ClipName;
                desc.VarID = _xmlUpdater.VarId;
                desc.PrimaryTc = _xmlUpdater.PrimaryTC;
                desc.ShortInLTC = _xmlUpdater.ShortInLtc;
                desc.ShortInUser = _xmlUpdater.ShortInUserTc;
                // Both fields receive the same combined value, which is the reverse of how
                // SaveXml2 merges them.
                desc.SessionTime = _xmlUpdater.SessionDateTime; //Session_Time, Session_Date & String are the same
                desc.SessionDate = _xmlUpdater.SessionDateTime; //Session_Time, Session_Date & String are the same
                desc.SessionName = _xmlUpdater.SessionName;
                desc.SessionSport = _xmlUpdater.SessionSport;
                desc.SessionCompetition = _xmlUpdater.SessionCompetition;
                desc.SessionLevel = _xmlUpdater.SessionLevel;
                desc.SessionLocation = _xmlUpdater.SessionLocation;
                desc.SessionTeamA = _xmlUpdater.SessionTeamA;
                desc.SessionTeamB = _xmlUpdater.SessionTeamB;
                desc.Keywords[0] = _xmlUpdater.Keyword1;
                desc.Keywords[1] = _xmlUpdater.Keyword2;
                desc.Keywords[2] = _xmlUpdater.Keyword3;
                desc.Keywords[3] = _xmlUpdater.Keyword4;
                desc.Keywords[4] = _xmlUpdater.Keyword5;
                desc.Rating = _xmlUpdater.Rating;
                // Adds back the offset that SaveXml2 removed: stored 500 plus OffsetTc 1000 gives
                // ShortIn 1500.
                desc.ShortIn = _xmlUpdater.ShortInFrameNum + (ulong)_xmlUpdater.OffsetTc;
                desc.ShortOut = _xmlUpdater.ShortOutFrameNum + (ulong)_xmlUpdater.OffsetTc;

                //metadata not supported in TorbetorXmlUtils actually
                XmlNode xmlClip = doc.DocumentElement.SelectSingleNode("/TORBETOR_Metadatas/Clips_Infos/Clip/XFile_Clip_Infos");
                // These nodes are not checked; if one is missing, every GetValue call on it
                // throws, and the wrapper in the catch reports that.
                XmlNode xmlFileInfo = doc.DocumentElement.SelectSingleNode("/TORBETOR_Metadatas/General_Infos/XFile_File_Infos");
               
                XmlNode node = null;


                // A File_Path_HiRes element takes priority; only XT media without it fall back to
                // the addresses found in FullPath, and any other media keep an empty Path.
                node = doc.SelectSingleNode("/TORBETOR_Metadatas/General_Infos/File_Path_HiRes");
                desc.Path = "";
                bool isXt = Helper.Generic.IsXtMedia(desc.FullPath); 
                if (node != null)
                    desc.Path = node.InnerText;
                else if (isXt)
                    ExtractIPAddress(ref desc);

                node = doc.SelectSingleNode("/TORBETOR_Metadatas/General_Infos/File_Growing");
                // A missing element counts as not growing; any non-zero integer counts as growing,
                // and non-numeric text throws.
                string growing = (node != null) ? node.InnerText : "0";
                desc.IsGrowing = Int32.Parse(growing) == 0 ? false : true;
                node = doc.SelectSingleNode("/TORBETOR_Metadatas/General_Infos/File_Format_HiRes");
                string fileFormat = (node != null) ? node.InnerText : "";
                // XT media are always tagged XT_MEDIA, whatever File_Format_HiRes contains; other
                // media cast the stored integer, or UNKNOWN when the element is absent or empty.
                if (isXt)
                    desc.FileFormat = TORBETOR.SoftwarePlayer.Api.Enums.FileFormatEnum.XT_MEDIA;
                else
                    desc.FileFormat = (fileFormat != "") ? (TORBETOR.SoftwarePlayer.Api.Enums.FileFormatEnum)Int32.Parse(fileFormat) : TORBETOR.SoftwarePlayer.Api.Enums.FileFormatEnum.UNKNOWN;
                desc.UmID = GetValueStr(xmlClip, "XT_UmID", "");
                // Stored IN/OUT values are relative to OffsetTc, like the short points, so the
                // offset is added after converting to ulong.
                desc.TcIn = (ulong)GetValueInt64(xmlFileInfo, "XT_IN", 0) + (ulong)_xmlUpdater.OffsetTc;
                desc.TcOut = (ulong)GetValueInt64(xmlFileInfo, "XT_OUT", 0) + (ulong)_xmlUpdater.OffsetTc;
                desc.Duration = GetValueUInt64(xmlFileInfo, "XT_Duration", 0);
                // Both TcIn and TcOut include the offset, so it cancels out: TcIn 1000 and TcOut
                // 1250 give a Duration of 250 when XT_Duration is missing or 0.
                if (desc.Duration == 0 && desc.TcOut != 0)
                    desc.Duration = desc.TcOut - desc.TcIn;
                //ShortOut
                TimeCode stc = TimeCode.CreateTimeCodeFromUInt64(desc.ShortInLTC);
                // An empty timecode in the same video format as ShortInLTC, so the sum below is
                // computed in that format.
                TimeCode durtc = new TimeCode(stc.VideoFormat);
                // ShortOut is expected to be at least ShortIn; the frame count is narrowed to uint
                // before being loaded with SetIRQ.
                ulong durFrame = desc.ShortOut - desc.ShortIn;
                durtc.SetIRQ((uint)durFrame);
                // The LTC and user out-points are each computed as their in-point plus the same
                // short duration, not read from the file.
                desc.ShortOutLTC = TimeCode.GetUInt64FromTimeCode(TimeCode.AddTimeCode(stc, durtc));
                stc = TimeCode.CreateTimeCodeFromUInt64(desc.ShortInUser);
                desc.ShortOutUser = TimeCode.GetUInt64FromTimeCode(TimeCode.AddTimeCode(stc, durtc));
                desc.VideoCodec = (TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum)GetValueInt32(xmlFileInfo, "XT_Video_Codec", 0);
                if (isXt)
                {
                    // For XT media, the raw value is treated as an XT format code and translated;
                    // other media take the stored integer as the enum value directly.
                    desc.VideoCodec = ConvertFromXTVideoFormat((UInt32)desc.VideoCodec);
                }
                desc.VideoDefinition = (TORBETOR.SoftwarePlayer.Api.Enums.VideoDefinitionEnum)GetValueInt32(xmlFileInfo, "XT_Video_Std", 0);
                desc.VideoSystem = (TORBETOR.SoftwarePlayer.Api.Enums.VideoSystemEnum)GetValueInt32(xmlFileInfo, "XT_Video_System", 0);
                // XT_TC_System is read only when XT_Video_System gives Undefined.
                if (desc.VideoSystem == TORBETOR.SoftwarePlayer.Api.Enums.VideoSystemEnum.Undefined)
                    desc.VideoSystem = (TORBETOR.SoftwarePlayer.Api.Enums.VideoSystemEnum)GetValueInt32(xmlFileInfo, "XT_TC_System", 0);
                desc.VideoDepth = GetValueInt32(xmlFileInfo, "XT_Video_Encoding_Depth", 0);
                desc.VideoScanType = (TORBETOR.SoftwarePlayer.Api.Enums.VideoScanTypeEnum)GetValueInt32(xmlFileInfo, "XT_Video_Interlaced", 0);
                desc.VideoAspectRatio = (TORBETOR.SoftwarePlayer.Api.Enums.VideoAspectRatioEnum)GetValueInt32(xmlFileInfo, "XT_Video_Aspect_Ratio", 0);
                desc.VideoBitRate = GetValueInt32(xmlFileInfo, "XT_Video_Bitrate", 0);
                desc.VideoType = (TORBETOR.SoftwarePlayer.Api.Enums.VideoTypeEnum)GetValueInt32(xmlFileInfo, "XT_Video_Type", 0);
                // When the element is absent, this count defaults to 1, not 0.
                desc.VideoSSMSpeed = GetValueInt32(xmlFileInfo, "XT_Nb_Videos", 1);
                desc.AudioCodec = (TORBETOR.SoftwarePlayer.Api.Enums.AudioCodecEnum)GetValueInt32(xmlFileInfo, "XT_Audio_Codec", 0);
                desc.AudioNbChannels = GetValueInt32(xmlFileInfo, "XT_Nb_Audio_Monos", 0);

                // A ";low" marker in the path, in any case, switches the description to SD: only
                // the 1080i 50 and 59.94 systems are remapped, and the audio is marked as
                // uncompressed file audio.
                if (desc.XTGFullPath.ToLower().Contains(";low"))
                {
                    desc.VideoDefinition = TORBETOR.SoftwarePlayer.Api.Enums.VideoDefinitionEnum.VD_SD;
                    if (desc.VideoSystem == TORBETOR.SoftwarePlayer.Api.Enums.VideoSystemEnum.SYSTEM_1080I_50_25)
                        desc.VideoSystem = TORBETOR.SoftwarePlayer.Api.Enums.VideoSystemEnum.SYSTEM_576I_50_25;
                    else if (desc.VideoSystem == TORBETOR.SoftwarePlayer.Api.Enums.VideoSystemEnum.SYSTEM_1080I_59_9400)
                        desc.VideoSystem = TORBETOR.SoftwarePlayer.Api.Enums.VideoSystemEnum.SYSTEM_480I_59_9400;
                    desc.AudioCodec = TORBETOR.SoftwarePlayer.Api.Enums.AudioCodecEnum.AUDIO_CODEC_FILE_UNCOMPRESSED;
                }

                // A missing or zero depth is reported as 8.
                if (desc.VideoDepth == 0)
                    desc.VideoDepth = 8;
            }
            catch (Exception e)
            {
                // The message keeps only the original text; the original exception type and stack
                // are not kept.
                throw new Exception("Problem when parsing xml for " + desc.FullPath + " :" + e.Message);
            }
        }

        private void ExtractIPAddress(ref TORBETOR.SoftwarePlayer.Api.MediaDescription desc)
        {
            // Each "@" followed by four dot-separated digit groups yields one address in group 1.
            System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(
                            desc.FullPath, @"@(\d+\.\d+\.\d+\.\d+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (matches.Count > 0)
            {
                Int32 i = 0;
                foreach (System.Text.RegularExpressions.Match match in matches)
                {
                    if (match.Groups.Count >= 2)
                    {
                        i++;
                        // Appends to the Path that ParseXml2 cleared beforehand; two matches give
                        // "first, second".
                        if (i > 1)
                            desc.Path += ", ";
                        desc.Path += match.Groups[1].Value;
                    }
                }
            }
        }
        public void ParseXml_Obsolete(XmlDocument doc, ref TORBETOR.SoftwarePlayer.Api.MediaDescription desc)
        {
            try
            {
                // Reads everything directly from the DOM, with no updater and without the
                // XT-specific handling that ParseXml2 applies.
                XmlNode xmlClip = doc.DocumentElement.SelectSingleNode("/TORBETOR_Metadatas/Clips_Infos/Clip/XFile_Clip_Infos");
                XmlNode xmlFileInfo = doc.DocumentElement.SelectSingleNode("/TORBETOR_Metadatas/General_Infos/XFile_File_Infos");
                XmlNode xmlSession = doc.DocumentElement.SelectSingleNode("/TORBETOR_Metadatas/General_Infos/XFile_Session_Infos");
                XmlNode node = null;

                // The clip node and its XT_ClipName element are required; if either is missing, a
                // NullReferenceException is thrown and wrapped below.
                desc.Clipname = xmlClip.SelectSingleNode("XT_ClipName").InnerText;

                node = doc.SelectSingleNode("/TORBETOR_Metadatas/General_Infos/File_Path_HiRes");
                // No address extraction here; a missing element simply leaves Path empty.
                desc.Path = (node != null) ? node.InnerText : "";

                node = doc.SelectSingleNode("/TORBETOR_Metadatas/General_Infos/File_Growing");
                string growing = (node != null) ? node.InnerText : "0";
                desc.IsGrowing = Int32.Parse(growing) == 0 ? false : true;

                node = doc.SelectSingleNode("/TORBETOR_Metadatas/General_Infos/File_Format_HiRes");
                string fileFormat = (node != null) ? node.InnerText : "";
                desc.FileFormat = (fileFormat != "") ? (TORBETOR.SoftwarePlayer.Api.Enums.FileFormatEnum)Int32.Parse(fileFormat) : TORBETOR.SoftwarePlayer.Api.Enums.FileFormatEnum.UNKNOWN;

                desc.UmID = GetValueStr(xmlClip, "XT_UmID", "");
                desc.VarID = GetValueStr(xmlClip, "XT_VarID", "");
                desc.LSMID = GetValueStr(xmlClip, "XT_NumClip", "") + GetValueStr(xmlClip, "XT_Camera", "");

                // Here the offset comes from the clip's XT_Offset_TC and is added as a signed
                // value before the ulong cast.
                Int64 ClipOffset = GetValueInt64(xmlClip, "XT_Offset_TC", 0);
                desc.TcIn = (ulong)(GetValueInt64(xmlFileInfo, "XT_IN", 0) + ClipOffset);
                desc.TcOut = (ulong)(GetValueInt64(xmlFileInfo, "XT_OUT", 0) + ClipOffset);
                // No fallback from TcOut - TcIn: a missing XT_Duration stays 0.
                desc.Duration = GetValueUInt64(xmlFileInfo, "XT_Duration", 0);
                desc.VideoCodec = (TORBETOR.SoftwarePlayer.Api.Enums.VideoCodecEnum)GetValueInt32(xmlFileInfo, "XT_Video_Codec", 0);
                desc.VideoDefinition = (TORBETOR.SoftwarePlayer.Api.Enums.VideoDefinitionEnum)GetValueInt32(xmlFileInfo, "XT_Video_Std", 0);
                desc.VideoSystem = (TORBETOR.SoftwarePlayer.Api.Enums.VideoSystemEnum)GetValueInt32(xmlFileInfo, "XT_Video_System", 0);
                desc.VideoScanType = (TORBETOR.SoftwarePlayer.Api.Enums.VideoScanTypeEnum)GetValueInt32(xmlFileInfo, "XT_Video_Interlaced", 0);
                desc.VideoAspectRatio = (TORBETOR.SoftwarePlayer.Api.Enums.VideoAspectRatioEnum)GetValueInt32(xmlFileInfo, "XT_Video_Aspect_Ratio", 0);
                desc.VideoBitRate = GetValueInt32(xmlFileInfo, "XT_Video_Bitrate", 0);
                desc.VideoDepth = GetValueInt32(xmlFileInfo, "XT_Video_Encoding_Depth", 0);
                desc.VideoType = (TORBETOR.SoftwarePlayer.Api.Enums.VideoTypeEnum)GetValueInt32(xmlFileInfo, "XT_Video_Type", 0);
                desc.AudioCodec = (TORBETOR.SoftwarePlayer.Api.Enums.AudioCodecEnum)GetValueInt32(xmlFileInfo, "XT_Audio_Codec", 0);
                desc.AudioNbChannels = GetValueInt32(xmlFileInfo, "XT_Nb_Audio_Monos", 0);

                if (xmlSession != null)
                {
                    UInt64 SessionTime = GetValueUInt64(xmlSession, "Session_Time", 0);
                    DateTime session = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
                    // Session_Time is read as seconds since the UTC epoch, as SaveXml writes it:
                    // 86410 gives 1970-01-02 00:00:10 UTC.
                    desc.SessionTime = session.AddSeconds(SessionTime);
                    desc.SessionDate = desc.SessionTime;
                    desc.SessionName = GetValueStr(xmlSession, "Session_Name", "");
                    desc.SessionSport = GetValueStr(xmlSession, "Session_Sport", "");
                    desc.SessionCompetition = GetValueStr(xmlSession, "Session_Competition", "");
                    desc.SessionLevel = GetValueStr(xmlSession, "Session_Competition_Level", "");
                    desc.SessionLocation = GetValueStr(xmlSession, "Session_Location", "");
                    desc.SessionTeamA = GetValueStr(xmlSession, "Session_Team_A", "");
                    desc.SessionTeamB = GetValueStr(xmlSession, "Session_Team_B", "");
                }
                else
                {
                    // SessionName is not reset in this branch and keeps the value desc already
                    // held.
                    desc.SessionTime = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
                    desc.SessionDate = desc.SessionTime;
                    desc.SessionSport = "";
                    desc.SessionCompetition = "";
                    desc.SessionLevel = "";
                    desc.SessionLocation = "";
                    desc.SessionTeamA = "";
                    desc.SessionTeamB = "";
                }
                // A negative stored rating is cast straight to uint without a range check.
                desc.Rating = (uint)GetValueInt32(xmlClip, "XT_Rating", 0);
                desc.Keywords[0] = GetValueStr(xmlClip, "XT_Keyword_1", "");
                desc.Keywords[1] = GetValueStr(xmlClip, "XT_Keyword_2", "");
                desc.Keywords[2] = GetValueStr(xmlClip, "XT_Keyword_3", "");
                desc.Keywords[3] = GetValueStr(xmlClip, "XT_Keyword_4", "");
                desc.Keywords[4] = GetValueStr(xmlClip, "XT_Keyword_5", "");
                // Short points are taken as stored, with no offset added, unlike ParseXml2.
                desc.ShortIn = GetValueUInt64(xmlClip, "XT_Short_IN", 0);
                desc.ShortOut = GetValueUInt64(xmlClip, "XT_Short_OUT", 0);

            }
            catch (Exception e)
            {
                throw new Exception("Problem when parsing xml for " + desc.FullPath + " :" + e.Message);
            }
        }
    }
}
