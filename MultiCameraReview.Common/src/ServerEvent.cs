/*
 * Defines an empty event-args type and a holder for a server's timecode standard, timecode type
 * and resolution. Each of the three fields starts at a sentinel (NONE, NONE, 5) that marks it as
 * unknown. SetStandardType fills only the still-unknown fields from another instance, and
 * GetStandardType copies all three out only once none is unknown.
 */
using ObroRen;
using System.Runtime.CompilerServices;

namespace MultiCameraReview.Common
{
    public class ServerEventArgs : System.EventArgs
    {
        public ServerEventArgs()
            : base()
        {
        }
    }

    public class ServerStandardInfo
    {
        LAL_TIMECODE_STANDARD m_tcStandard;
        LAL_TIMECODE_TYPE m_tcType;
        /// <summary>
        /// Resolution 5 is the unknown sentinel tested by both SetStandardType and GetStandardType.
        /// </summary>
        byte m_Resolution;

        public ServerStandardInfo()
        {
            m_tcStandard = LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_NONE;
            m_tcType = LAL_TIMECODE_TYPE.LAL_TIMECODE_TYPE_NONE;
            m_Resolution = 5;
        }

        public LAL_TIMECODE_STANDARD TimeCodeStandard_E
        {
            set
            {
                m_tcStandard = value;
            }

            get
            {
                return m_tcStandard;
            }
        }

        public LAL_TIMECODE_TYPE TimeCodeType_E
        {
            set
            {
                m_tcType = value;
            }

            get
            {
                return m_tcType;
            }
        }

        public byte Resolution
        {
            set
            {
                m_Resolution = value;
            }

            get
            {
                return m_Resolution;
            }
        }

        /// <summary>
        /// Merges without overwriting, so fields already set keep their values; for example, if
        /// only the resolution is still 5, just the resolution is taken from StandardType.
        /// </summary>
        public void SetStandardType(ServerStandardInfo StandardType)
        {
            if (m_tcStandard == LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_NONE)
            {
                m_tcStandard = StandardType.TimeCodeStandard_E;
            }

            if (m_tcType == LAL_TIMECODE_TYPE.LAL_TIMECODE_TYPE_NONE)
            {
                m_tcType = StandardType.TimeCodeType_E;
            }

            if (5 == m_Resolution)
            {
                m_Resolution = StandardType.Resolution;
            }
        }

        /// <summary>
        /// Returns false and leaves StandardType untouched if any field still holds its sentinel;
        /// the ref is never reassigned, only its properties are written.
        /// </summary>
        public bool GetStandardType(ref ServerStandardInfo StandardType)
        {
            if (m_tcStandard == LAL_TIMECODE_STANDARD.LAL_TIMECODE_STANDARD_NONE || m_tcType == LAL_TIMECODE_TYPE.LAL_TIMECODE_TYPE_NONE || 5 == m_Resolution)
            {
                return false;
            }

            StandardType.TimeCodeType_E = m_tcType;
            StandardType.TimeCodeStandard_E = m_tcStandard;
            StandardType.Resolution = m_Resolution;

            return true;
        }
    }
}
