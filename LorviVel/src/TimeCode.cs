using System;
using System.Diagnostics;
using static LorviVel.CConvert;
using CipRemoteConstants = CIPRemoteConstants;

namespace LorviVel
{
    /// <summary>
    /// This file contains all method on TimeCode Management
    /// </summary>

    [Serializable]
    public class TimeCode: IEquatable<TimeCode>, ICloneable
    {
        /// <summary>
        /// The byte values index UnitsPerFld and are packed into two bits by ToByte, so they must
        /// stay within 0 to 3.
        /// </summary>
        private enum TC_STD : byte
        {
            TC_STD_PAL = 0,
            TC_STD_NTSC_NODROP = 1,
            TC_STD_NTSC_DROP = 2,
        };

        /// <summary>
        /// Units per field, indexed by TC_STD, so the entry order must follow the enum values.
        /// 599400 units per second / 50 PAL fields = 11988. 599400 / 60 = 9990. 599400 / 59.94 =
        /// 10000.
        /// </summary>
        private static readonly ulong[] UnitsPerFld = new ulong[3]
                                                      {
                                                          11988,
                                                          9990,
                                                          10000
                                                      };
        public static CipRemoteConstants.LSM_Video DefaultVideoStandard = CipRemoteConstants.LSM_Video.Std_Pal;
        private static CipRemoteConstants.TC_TYPE DefaultTCType = CipRemoteConstants.TC_TYPE.TC_TYPE_ANAL_LTC;


        // 1 sec = 599 400 IRQ
        // 01:00:00:00 = 2 157 840 000 IRQ (2 157 840 000 unit)

        //1 TPE = 51 788 160 000

        //NTSC = 30 images par secondes
        //60 IRQ par secondes
        //PAL = 25 images par secondes
        //50 IRQ par secondes

        private const long UnitsPerSec = 599400; //599 400;
        /// <summary>
        /// 599400 * 60 = 35964000.
        /// </summary>
        private const long UnitsPerMinute =
            35964000; //35 964 000;
        /// <summary>
        /// 35964000 * 60 = 2157840000.
        /// </summary>
        private const long UnitsPerHour =
            2157840000; //2 157 840 000 Champs = 1h , 4 315 680 000 Parités = 1 h

        /// <summary>
        /// 2157840000 * 24 = 51788160000. Every conversion wraps or splits m_TC on this day length,
        /// so it is the same for all three standards.
        /// </summary>
        private const long UnitsPerDay =
            51788160000; //51 788 160 000 Champs = 24h , 103 576 320 000 Parités = 24 h

        private const long SecIn12H = 60 * 60 * 12; //43 200;
        private const long SecIn24H = 60 * 60 * 24; //86 400;

        /// <summary>
        /// Field counts: 50 fields per second * 3600 = 180000.
        /// </summary>
        public static readonly uint FIELD_BY_H_PAL = 180000; //01:00:00:00 / 01:00:00;00
        /// <summary>
        /// 3596 fields per minute * 60 = 215760, plus 4 fields for each of the 6 tenth minutes =
        /// 215784.
        /// </summary>
        public static readonly uint FIELD_BY_H_NTSC = 215784; //01:00:00:00 / 01:00:00;00
        public static readonly uint FIELD_BY_H_NTSC_D = 216000; //01:00:00:00
        public static readonly uint FIELD_BY_M_PAL = 3000; //00:01:00:00 / 00:01:00;00
        /// <summary>
        /// 3600 - 4: a minute not divisible by 10 has 4 fewer fields.
        /// </summary>
        public static readonly uint FIELD_BY_M_NTSC = 3596; //00:01:00:00 / 00:01:00;00
        public static readonly uint FIELD_BY_M_NTSC_D = 3600; //00:01:00:00
        public static readonly uint FIELD_BY_DAY_PAL = 4320000; //24:00:00:00 / 24:00:00;00
        /// <summary>
        /// 215784 * 24 = 5178816 fields in a day.
        /// </summary>
        public static readonly uint FIELD_BY_DAY_NTSC = 5178816; //24:00:00:00 / 23:59:56:12
        //Du fait de la non integration du drop frame on a un gap de 3 Image par minute (ou 12 champs)
        public static readonly uint FIELD_BY_DAY_NTSC_D = 5184000; //24:00:00:00
        /// <summary>
        /// The highest PAL frame number accepted by TransformStringToField and GetTcValue.
        /// </summary>
        public static readonly uint cintLastFrame = 24;
        public static readonly uint cintPALFrame = 50;
        public static readonly uint cintNSTCFrame = 60;


        /// <summary>
        /// Position in units since 1970-01-01 00:00:00:00. The day index is m_TC / UnitsPerDay.
        /// Fields within the day are (m_TC % UnitsPerDay) / UnitsPerFld[std].
        /// </summary>
        private ulong m_TC = 0; //TimeCode en IRQ.
        private DateTime m_Date = DateTime.MinValue; //Associated Date

        /// <summary>
        /// Sign flag used by AddTimeCode/SubTimeCode. m_TC itself is always a magnitude. InitClass
        /// does not reset this flag.
        /// </summary>
        private bool
            m_Negative; //Make a TimeCode Negative is used to Create a relative TimeCode (Begin - Input Offset)

        private uint m_Frame;
        private bool m_Parity;
        private TC_STD m_Std;

        private CipRemoteConstants.TC_TYPE m_Type;

        private CipRemoteConstants.LSM_Video m_VideoFormat;

        /// <summary>
        /// (Bool) True only if date was changed
        /// </summary>
        private bool m_WasChanged;


        #region Constructors/Destructors

        /// <summary>
        /// Construct A new empty TimeCode
        /// </summary>
        public TimeCode()
        {
            // Zero units with the default format and type. The date becomes 1970-01-01 and
            // m_Negative stays false.
            InitClass(0, (byte) DefaultVideoStandard, DefaultTCType);
            m_WasChanged = false;
        }

        /// <summary>
        /// Construct a new copy of TimeCode _TC parameters
        /// </summary>
        /// <param name="_TC">TimeCode to copy </param>
        public TimeCode(TimeCode _TC)
        {
            m_TC = _TC.m_TC;
            m_Date = _TC.m_Date;
            m_Frame = _TC.m_Frame;
            m_VideoFormat = _TC.m_VideoFormat;
            m_Type = _TC.m_Type;
            m_Std = _TC.m_Std;
            m_Parity = _TC.m_Parity;
            m_WasChanged = _TC.m_WasChanged;
            m_Negative = _TC.m_Negative;
        }

        /// <summary>
        /// Construct a new empty TimeCode with VideoFormat parameter
        /// </summary>
        /// <param name="_VideoFormat">Std_Pal / Std_Ntsc / Std_Ntsc_Drop</param>
        public TimeCode(byte _VideoFormat)
        {
            InitClass(0, _VideoFormat, DefaultTCType);
            m_WasChanged = false;
        }

        /// <summary>
        /// Construct a new empty TimeCode with VideoFormat parameter
        /// </summary>
        /// <param name="_VideoFormat">Std_Pal / Std_Ntsc / Std_Ntsc_Drop</param>
        public TimeCode(CipRemoteConstants.LSM_Video _VideoFormat)
            : this((byte) _VideoFormat)
        {
        }

        /// <summary>
        /// Construct a new empty TimeCode with VideoFormat parameter
        /// </summary>
        /// <param name="_VideoFormat">Std_Pal / Std_Ntsc / Std_Ntsc_Drop</param>
        /// <param name="_Type">Hanc / Vitc / Ltc</param>
        public TimeCode(byte _VideoFormat, CipRemoteConstants.TC_TYPE _Type)
        {
            InitClass(0, _VideoFormat, _Type);
            m_WasChanged = false;
        }

        /// <summary>
        /// Construct a new empty TimeCode with VideoFormat parameter
        /// </summary>
        /// <param name="_VideoFormat">Std_Pal / Std_Ntsc / Std_Ntsc_Drop</param>
        /// <param name="_Type">Hanc / Vitc / Ltc</param>
        public TimeCode(CipRemoteConstants.LSM_Video _VideoFormat, CipRemoteConstants.TC_TYPE _Type)
            : this((byte) _VideoFormat, _Type)
        {
        }

        /// <summary>
        /// Construct a new TimeCode
        /// </summary>
        /// <param name="_TC">Source TimeCode in Units</param>
        /// <param name="_VideoFormat">Std_Pal / Std_Ntsc / Std_Ntsc_Drop</param>
        /// <param name="_Type">Hanc / Vitc / Ltc</param>
        public TimeCode(ulong _TC, byte _VideoFormat, CipRemoteConstants.TC_TYPE _Type)
        {
            InitClass((ulong) _TC, _VideoFormat, _Type);
        }

        /// <summary>
        /// Construct a new TimeCode
        /// </summary>
        /// <param name="_TC">Source TimeCode in Units</param>
        /// <param name="_VideoFormat">Std_Pal / Std_Ntsc / Std_Ntsc_Drop</param>
        /// <param name="_Type">Hanc / Vitc / Ltc</param>
        public TimeCode(ulong _TC, CipRemoteConstants.LSM_Video _VideoFormat, CipRemoteConstants.TC_TYPE _Type)
            : this(_TC, (byte) _VideoFormat, _Type)
        {
        }

        /// <summary>
        /// Construct a new TimeCode
        /// </summary>
        /// <param name="_DateTime">Source Date Unit</param>
        /// <param name="_Frame">Frame / Field unit in Hour</param>
        /// <param name="_Parity">Frame Parity</param>
        /// <param name="_VideoFormat">Std_Pal / Std_Ntsc / Std_Ntsc_Drop</param>
        /// <param name="_Type">Hanc / Vitc / Ltc</param>
        public TimeCode(DateTime _DateTime, uint _Frame, bool _Parity, byte _VideoFormat,
                        CipRemoteConstants.TC_TYPE _Type)
        {
            InitClass(_DateTime, _Frame, _Parity, _VideoFormat, _Type);
            m_WasChanged = false;
        }

        /// <summary>
        /// Construct a new TimeCode
        /// </summary>
        /// <param name="_DateTime">Source Date Unit</param>
        /// <param name="_Frame">Frame / Field unit in Hour</param>
        /// <param name="_Parity">Frame Parity</param>
        /// <param name="_VideoFormat">Std_Pal / Std_Ntsc / Std_Ntsc_Drop</param>
        /// <param name="_Type">Hanc / Vitc / Ltc</param>
        public TimeCode(DateTime _DateTime, uint _Frame, bool _Parity, CipRemoteConstants.LSM_Video _VideoFormat,
                        CipRemoteConstants.TC_TYPE _Type)
            : this(_DateTime, _Frame, _Parity, (byte) _VideoFormat, _Type)
        {
        }

        #endregion

        #region Properties


        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((TimeCode) obj);
        }

        /// <summary>
        /// Read-Only, Return au empty Timecode
        /// </summary>
        public static TimeCode Empty
        {
            get { return new TimeCode(); }
        }

        /// <summary>
        /// Read-Only, Return the last available timecode
        /// </summary>
        public static TimeCode MaxValue
        {
            // The largest unit count SetUnits accepts, with the default format and type.
            get { return new TimeCode((ulong) 4503599627370495, DefaultVideoStandard, DefaultTCType); }
        }

        /// <summary>
        /// (Uint32) Read-Only, Year 
        /// </summary>
        public int Year
        {
            get { return m_Date.Year; }
        }

        /// <summary>
        /// (Uint32) Read-Only, Month 
        /// </summary>
        public int Month
        {
            get { return m_Date.Month; }
        }

        /// <summary>
        /// (Uint32) Read-Only, Day 
        /// </summary>
        public int Day
        {
            get { return m_Date.Day; }
        }

        /// <summary>
        /// (Uint32) Read-Only, Hour 
        /// </summary>
        public int Hour
        {
            get { return m_Date.Hour; }
        }

        /// <summary>
        /// (Uint32) Read-Only, Hour 
        /// </summary>
        public int LongHour
        {
            get
            {
                // Empty's date is 1970-01-01, the day zero of the unit scale. The cast truncates
                // the whole days before the multiplication. For example, 2 days plus 05h gives 53.
                var t = m_Date - TimeCode.Empty.ToDateTime();
                return (int) t.TotalDays*24 + m_Date.Hour;
            }
        }

        /// <summary>
        /// (Uint32) Read-Only, Minutes 
        /// </summary>
        public int Minute
        {
            get { return m_Date.Minute; }
        }

        /// <summary>
        /// (Uint32) Read-Only, Second 
        /// </summary>
        public int Second
        {
            get { return m_Date.Second; }
        }

        /// <summary>
        /// (Uint32) Read-Only, Get internal Frame unit
        /// </summary>
        public uint Frame
        {
            get { return m_Frame; }
        }

        /// <summary>
        /// (Bool) Read-Only, Get internal Parity 
        /// </summary>
        public bool Parity
        {
            get { return m_Parity; }
        }

        /// <summary>
        /// (Uint32) Read-Only, Get internal unit
        /// </summary>
        public ulong Units
        {
            get { return m_TC; }
        }

        /// <summary>
        /// (Bool) Read-Only, 
        /// </summary>
        public bool Negative
        {
            get { return m_Negative; }
        }

        /// <summary>
        /// (TIME_CODE) Read/Write, Timecode Type
        /// </summary>
        public CipRemoteConstants.TC_TYPE Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// (String) Read-Only, Get Type of timecode
        /// </summary>
        /// <returns>(string)"TC_TYPE_HANC_VITC" / (TimeCode.)"TC_TYPE_HANC_LTC" / (TimeCode.)"TC_TYPE_ANAL_LTC" /(TimeCode.)"<unknown TimeCode.Type in TimeCode.TypeStr>"</returns>
        public string TypeStr
        {
            get
            {
                switch (m_Type)
                {
                    case CipRemoteConstants.TC_TYPE.TC_TYPE_HANC_VITC:
                        return "TC_TYPE_HANC_VITC";
                    case CipRemoteConstants.TC_TYPE.TC_TYPE_HANC_LTC:
                        return "TC_TYPE_HANC_LTC";
                    case CipRemoteConstants.TC_TYPE.TC_TYPE_ANAL_LTC:
                        return "TC_TYPE_ANAL_LTC";
                    default:
                        return "<unknown TimeCode.Type in TimeCode.TypeStr>";
                }
            }
        }

        /// <summary>
        /// (Byte) Read-Only, Get VideoFormat
        /// </summary>
        public CipRemoteConstants.LSM_Video VideoFormat
        {
            get { return m_VideoFormat; }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Get internal copy of TimeCode and set a new Timecode at 00:00:00:00 tomorrow add to day (And don't change our TimeCode Value)
        /// </summary>
        /// <returns>(TimeCode) Internal copy of current TimeCode</returns>
        public TimeCode Ceil()
        {
            TimeCode cur_tc = null;
            try
            {
                // A whole-day count + 1. A value already on a day boundary still moves to the next
                // day.
                ulong units = m_TC / TimeCode.UnitsPerDay;
                units++;
                cur_tc = new TimeCode(units * TimeCode.UnitsPerDay, m_VideoFormat, m_Type);
            }
            catch (Exception)
            {
                throw;
            }

            return cur_tc;
        }

        /// <summary>
        /// Get internal copy of TimeCode and set a new Timecode at 00:00:00:00 of the call date
        /// </summary>
        /// <returns>(TimeCode) Internal copy of current TimeCode</returns>
        public TimeCode Floor()
        {
            TimeCode cur_tc = null;
            try
            {
                // Whole days only, so the time of day is dropped.
                ulong units = m_TC / TimeCode.UnitsPerDay;
                cur_tc = new TimeCode(units * TimeCode.UnitsPerDay, m_VideoFormat, m_Type);
            }
            catch (Exception)
            {
                throw;
            }
            return cur_tc;
        }

        /// <summary>
        /// Get internal copy of TimeCode and set a new Timecode at 00:00:00:00 tomorrow add to day (And don't change our TimeCode Value)
        /// </summary>
        /// <returns>(TimeCode) Internal copy of current TimeCode</returns>
        public TimeCode Tomorrow()
        {
            TimeCode cur_tc = null;
            try
            {
                ulong units = m_TC / TimeCode.UnitsPerDay + 1;
                cur_tc = new TimeCode(units * TimeCode.UnitsPerDay, m_VideoFormat, m_Type);
            }
            catch (Exception)
            {
                throw;
            }
            return cur_tc;
        }

        /// <summary>
        /// Get internal copy of TimeCode and set a new Timecode at 00:00:00:00 tomorrow add to day (And don't change our TimeCode Value)
        /// </summary>
        /// <returns>(TimeCode) Internal copy of current TimeCode</returns>
        public TimeCode Yesterday()
        {
            TimeCode cur_tc = null;
            try
            {
                ulong units = m_TC / TimeCode.UnitsPerDay;
                units = units > 0 ? units - 1 : 0;
                cur_tc = new TimeCode(units * TimeCode.UnitsPerDay, m_VideoFormat, m_Type);
            }
            catch (Exception)
            {
                throw;
            }
            return cur_tc;
        }

        /// <summary>
        /// Check if a TimeCode have is Null(Framenumber = 0 and Date is empty)
        /// </summary>
        /// <returns>(bool) True if internal TimeCode is Null</returns>
        public bool IsNull()
        {
            // Null means zero units. Date, format and sign are not considered.
            return (m_TC == 0);
        }

        /// <summary>
        /// Return true if TimeCode date is empty
        /// </summary>
        /// <returns>(bool) True if internal TimeCode date is empty</returns>
        public bool IsDateNull()
        {
            // 1970-01-01 is day zero of the unit scale, so any value below one UnitsPerDay counts
            // here.
            return ((m_Date.Year == 1970) && (m_Date.Month == 1) && (m_Date.Day == 1));
        }

        public bool IsDrop()
        {
            return (m_Std == TC_STD.TC_STD_NTSC_DROP);
        }

        /// <summary>
        /// Get internal TimeCode in ITC
        /// </summary>
        /// <returns>(uint32) Internal TimeCode in ITC</returns>
        public uint ToIRQ()
        {
            uint retour = 0;
            try
            {
                // Fields within the current day. For example, PAL 01:00:00:00 gives 2157840000 /
                // 11988 = 180000. The largest day count, 5184000, fits easily in a uint.
                ulong diff = m_TC % TimeCode.UnitsPerDay;
                retour = Convert.ToUInt32(diff / UnitsPerFld[(byte) m_Std]);
            }
            catch (Exception)
            {
                throw;
            }
            return retour;
        }

        /// <summary>
        /// Get internal TimeCode in units
        /// </summary>
        /// <returns>(ulonglong) Internal TimeCode in units</returns>
        public ulong ToIRQUnit()
        {
            ulong retour = 0;
            try
            {
                retour = Convert.ToUInt64(m_TC % TimeCode.UnitsPerDay);
            }
            catch (Exception)
            {
                throw;
            }
            return retour;
        }

        /// <summary>
        /// Set the timecode using ITC value
        /// </summary>
        /// <param name="_IRQ">ITC Value</param>
        public void SetIRQ(uint _IRQ)
        {
            try
            {
                // Replaces only the field count within the day. The day count and any sub-field
                // remainder of m_TC are kept.
                m_TC = m_TC - Convert.ToUInt64(ToIRQ() * UnitsPerFld[(byte) m_Std])
                       + Convert.ToUInt64(_IRQ*UnitsPerFld[(byte) m_Std]);
                RefreshInternalDateTime();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// return the timecode in ITC 
        /// </summary>
        /// <returns>(ulonglong) TimeCode in ITC</returns>
        public ulong GetIRQ()
        {
            // The same value as ToIRQ, returned as ulong.
            ulong retour = (m_TC%TimeCode.UnitsPerDay)/UnitsPerFld[(byte) m_Std];
            return retour;
        }

        /// <summary>
        /// Set the VideoFormat (PAL/NTSC/NTSC_DROP) associated to current TimeCode
        /// </summary>
        /// <param name="_VideoFormat"></param>
        public void SetVideoFormat(byte _VideoFormat)
        {
            try
            {
                CipRemoteConstants.LSM_Video Video = (CipRemoteConstants.LSM_Video) 0;
                // Only the low three bits of the byte are taken as the format.
                Video = (CipRemoteConstants.LSM_Video) (_VideoFormat & (byte) (0x07));
                SetVideoFormat(Video);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Set the VideoFormat (PAL/NTSC/NTSC_DROP) associated to current TimeCode
        /// </summary>
        /// <param name="_VideoFormat"></param>
        public void SetVideoFormat(CipRemoteConstants.LSM_Video _VideoFormat)
        {
            try
            {
                // Only the standard changes. m_TC, date and frame are not recomputed, so the same
                // units decode differently on the next refresh.
                m_VideoFormat = _VideoFormat;
                m_Std = GetStdByVideoFormat(_VideoFormat);
                m_WasChanged = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Set the current internal timecode value with the TimeCode _TC
        /// </summary>
        /// <param name="_TC">TimeCode</param>
        public void SetValue(TimeCode _TC)
        {
            try
            {
                if (_TC != null)
                {
                    m_TC = _TC.m_TC;
                    m_Date = _TC.m_Date;
                    m_Frame = _TC.m_Frame;
                    m_VideoFormat = _TC.m_VideoFormat;
                    m_Type = _TC.m_Type;
                    m_Std = _TC.m_Std;
                    m_Parity = _TC.m_Parity;
                    m_WasChanged = _TC.m_WasChanged;
                    // SetValue clears the sign, whatever the source holds.
                    m_Negative = false;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Get internal date
        /// </summary>
        /// <returns>(Datetime) Internal TimeCode</returns>
        public DateTime ToDateTime()
        {
            return m_Date;
        }

        /// <summary>
        /// Set the current internal timecode value with date/frame parameter
        /// </summary>
        /// <param name="_DateTime">New Date</param>
        /// <param name="_Frame">New Frame</param>
        /// <param name="_Parity">New Parity</param>
        public void SetDateTime(DateTime _DateTime, uint _Frame, bool _Parity)
        {
            try
            {
                m_Date = _DateTime;
                m_Frame = _Frame;
                m_Parity = _Parity;
                RefreshInternalTC();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Set day/month/hour
        /// </summary>
        /// <param name="_DateTime">New Date</param>
        public void SetDate(DateTime _DateTime)
        {
            SetDateTime((uint) _DateTime.Year, (uint) _DateTime.Month, (uint) _DateTime.Day, (uint) Hour,
                        (uint) Minute, (uint) Second, Frame, Parity);
        }

        /// <summary>
        /// Set new year, month and day
        /// </summary>
        /// <param name="_Year">New Year</param>
        /// <param name="_Month">New Month</param>
        /// <param name="_Day">New Day</param>
        public void SetDate(uint _Year, uint _Month, uint _Day)
        {
            SetDateTime(_Year, _Month, _Day, (uint) Hour, (uint) Minute, (uint) Second, Frame, Parity);
        }

        /// <summary>
        /// Set the current internal timecode value with date/frame parameter at 1970/01/01 the unix year
        /// </summary>
        /// <param name="_Hour">Hour</param>
        /// <param name="_Minute">Minutes</param>
        /// <param name="_Second">Seconds</param>
        /// <param name="_Frame">Frame</param>
        /// <param name="_Parity">Parity</param>
        public void SetDateTime(uint _Hour, uint _Minute, uint _Second, uint _Frame, bool _Parity)
        {
            SetDateTime(1970, 1, 1, _Hour, _Minute, _Second, _Frame, _Parity);
        }

        /// <summary>
        /// Set the current internal timecode value with date/frame parameter
        /// </summary>
        /// <param name="_Year">New Year</param>
        /// <param name="_Month">New Month</param>
        /// <param name="_Day">New Day</param>
        /// <param name="_Hour">New Hour</param>
        /// <param name="_Minute">New Minute</param>
        /// <param name="_Second">New Second</param>
        /// <param name="_Frame">New Frame</param>
        /// <param name="_Parity">New Parity</param>
        public void SetDateTime(uint _Year, uint _Month, uint _Day, uint _Hour, uint _Minute, uint _Second, uint _Frame,
                                bool _Parity)
        {
            DateTime dt = DateTime.MinValue;

            try
            {
                // A carry is applied only once, so seconds 60 to 119 roll into the next minute.
                // Larger values make the DateTime constructor throw.
                if (_Second > 59)
                {
                    _Minute++;
                    _Second = _Second - 60;
                }
                dt = new DateTime(Convert.ToInt32(_Year), Convert.ToInt32(_Month), Convert.ToInt32(_Day),
                                  Convert.ToInt32(_Hour), Convert.ToInt32(_Minute), Convert.ToInt32(_Second), 0);
                SetDateTime(dt, _Frame, _Parity);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Add Day to Current TimeCode
        /// </summary>
        /// <param name="_Day">(sint32) Add number of day</param>
        public void AddDay(ulong _Day)
        {
            try
            {
                // The date and units are moved together without a refresh, so frame and parity
                // stay as they were.
                m_Date = m_Date.AddDays(_Day);
                m_TC = m_TC + (_Day * TimeCode.UnitsPerDay);
                m_WasChanged = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Add Hour to Current TimeCode
        /// </summary>
        /// <param name="_Hour">(sint32) Add number of hours</param>
        public void AddHour(ulong _Hour)
        {
            try
            {
                m_TC = m_TC + (_Hour*TimeCode.UnitsPerHour);
                RefreshInternalDateTime();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Add Minutes to Current TimeCode
        /// </summary>
        /// <param name="_Minute">(sint32) Add number of minutes</param>
        public void AddMinute(ulong _Minute)
        {
            try
            {
                m_TC = m_TC + (_Minute*TimeCode.UnitsPerMinute);
                RefreshInternalDateTime();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Add Seconds to Current TimeCode
        /// </summary>
        /// <param name="_Second">(sint32) Add number of seconds</param>
        public void AddSecond(ulong _Second)
        {
            try
            {
                m_TC = m_TC + (_Second*TimeCode.UnitsPerSec);
                RefreshInternalDateTime();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Subtract Day to Current TimeCode
        /// </summary>
        /// <param name="_Day">(sint32) Subtract number of day</param>
        public void SubDay(ulong _Day)
        {
            try
            {
                // The subtraction happens only when m_TC is strictly larger. Equal or smaller
                // values leave the time code unchanged rather than reaching or passing zero.
                if (m_TC > _Day*TimeCode.UnitsPerDay)
                {
                    m_Date = m_Date.Subtract(TimeSpan.FromDays(_Day));
                    m_TC = m_TC - _Day*TimeCode.UnitsPerDay;
                    m_WasChanged = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Subtract Hour to Current TimeCode
        /// </summary>
        /// <param name="_Hour">(sint32) Subtract number of hours</param>
        public void SubHour(ulong _Hour)
        {
            try
            {
                // UnitsPerSec * 3600 equals UnitsPerHour, so this is the same bound as the
                // subtraction.
                if (m_TC > _Hour*UnitsPerSec*3600)
                {
                    m_TC = m_TC - _Hour*TimeCode.UnitsPerHour;
                    RefreshInternalDateTime();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Subtract Minutes to Current TimeCode
        /// </summary>
        /// <param name="_Minute">(sint32) Subtract number of minutes</param>
        public void SubMinute(ulong _Minute)
        {
            try
            {
                if (m_TC > _Minute*UnitsPerSec*60)
                {
                    m_TC = m_TC - _Minute*TimeCode.UnitsPerMinute;
                    RefreshInternalDateTime();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Subtract Seconds to Current TimeCode
        /// </summary>
        /// <param name="_Second">(sint32) Subtract number of seconds</param>
        public void SubSecond(ulong _Second)
        {
            try
            {
                if (m_TC > _Second*UnitsPerSec)
                {
                    m_TC = m_TC - _Second*TimeCode.UnitsPerSec;
                    RefreshInternalDateTime();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Set Negative for a timecode equivalent -ToString
        /// </summary>
        public void SetNegative(bool _negative)
        {
            m_Negative = _negative;
        }

        /// <summary>
        /// Initialise directly the current TimeCode with units number
        /// </summary>
        /// <param name="_Units">(ulonglong) units to add to TimeCode</param>
        public void SetUnits(ulong _Units)
        {
            try
            {
                // Larger values would spill into the header bits that ToByte writes.
                if (_Units <= 4503599627370495)
                    InitClass(_Units, m_VideoFormat, m_Type);
                else
                    throw (new Exception("Attempt to insert big timecode " + Environment.StackTrace));
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region conversion

        /// <summary>
        /// convert timecode to string value
        /// </summary>
        /// <returns>(string) TimeCode as string</returns>
        public override string ToString()
        {
            var tc = "";
            try
            {
                if (IsNull())
                {
                    // The separator before the frame follows drop-frame, even in the null form.
                    tc = "--:--:--" + (IsDrop() ? ";" : ":") + "--";
                }
                else
                {
                    tc = Hour.ToString("00") + ":";
                    tc += Minute.ToString("00") + ":";
                    tc += Second.ToString("00") + (IsDrop() ? ";" : ":");
                    tc += Frame.ToString("00");
                    // The second field is shown with a trailing '.', and the first with a space,
                    // so the string has the same length either way.
                    if (m_Parity) tc += ".";
                    else tc += " ";
                }
            }
            catch (Exception)
            {
                throw;
            }

            return tc;
        }

        /// <summary>
        /// convert timecode to string value
        /// </summary>
        /// <returns>(string) TimeCode as string</returns>
        public string ToStringMask()
        {
            var tc = "";
            try
            {
                if (m_TC == 0)
                {
                    tc = "--------";
                }
                else
                {
                    int heure = Hour;

                    tc = heure.ToString("00") + Minute.ToString("00") + Second.ToString("00") + m_Frame.ToString("00");
                    if (m_Parity) tc += ".";
                }
            }
            catch (Exception)
            {
                throw;
            }

            return tc;
        }

        /// <summary>
        /// Transform TimeCode to string value with long duration format
        /// </summary>
        /// <returns>(string) TimeCode as String duration</returns>
        public string ToLongDurationString()
        {
            var _TC = "";
            try
            {
                if (m_TC == 0)
                {
                    _TC = "--:--:--";
                }
                else
                {
                    // Below 99 hours the text is "HHhMM", with seconds added only up to 2 hours.
                    // At 99 hours and above it is "HHHh".
                    if (LongHour < 99)
                    {
                        if (LongHour > 2)
                        {
                            var heure = LongHour;
                            _TC = heure.ToString("00") + "h" + Minute.ToString("00");
                        }
                        else
                        {
                            _TC = LongHour.ToString("00") + "h" + Minute.ToString("00")
                                  + "m" + Second.ToString("00");
                        }
                        return _TC;
                    }
                    if (LongHour > 2)
                    {
                        _TC = LongHour.ToString("000") + "h";
                    }
                    return _TC;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return _TC;
        }

        /// <summary>
        /// Transform TimeCode to string value with day/hour/minute format
        /// </summary>
        /// <returns>(string) TimeCode as String duration</returns>
        public string ToDayHourMinuteString()
        {
            var _TC = "";
            try
            {
                if (IsNull())
                {
                    _TC = "N.A.";
                }
                else
                {
                    if (LongHour > 24)
                    {
                        // The day count is whole days of 24 hours. The hour shown is the hour of
                        // the day.
                        _TC = (LongHour/24) + "j" + Hour.ToString("00") + "h" + Minute.ToString("00");
                    }
                    else
                    {
                        var heure = Hour;
                        _TC = heure.ToString("00") + "h" + Minute.ToString("00");
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return _TC;
        }

        /// <summary>
        /// Transform TimeCode to string value with long duration format
        /// </summary>
        /// <returns>(string) TimeCode as String duration</returns>
        [Obsolete("remplacer par ToLongDurationString", false)]
        public string ToLongString()
        {
            var _TC = "";
            try
            {
                if (m_TC == 0)
                {
                    _TC = "--:--:--:--" + (IsDrop() ? ";" : ":") + "--";
                }
                else
                {
                    _TC = Day.ToString("00") + ":";
                    _TC += Hour.ToString("00") + ":";
                    _TC += Minute.ToString("00") + ":";
                    _TC += Second.ToString("00") + (IsDrop() ? ";" : ":");
                    _TC += Frame.ToString("00");
                    if (m_Parity) _TC += ".";
                }
            }
            catch (Exception)
            {
                throw;
            }

            return _TC;
        }

        /// <summary>
        /// Transform TimeCode to string value with long duration format
        /// </summary>
        /// <returns>(string) TimeCode as String duration</returns>
        public string ToLongHourString()
        {
            var _TC = "";
            try
            {
                if (IsNull())
                {
                    _TC = "N.A.";
                }
                else
                {
                    if (LongHour < 99)
                    {
                        var heure = LongHour;
                        _TC = heure.ToString("00") + "h" + Minute.ToString("00");
                    }
                    else
                    {
                        _TC = LongHour.ToString("000") + "h";
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return _TC;
        }


        /// <summary>
        /// convert timecode to string value
        /// </summary>
        /// <returns>(string) TimeCode as string</returns>
        public string ToStringWithoutParity()
        {
            var tc = "";
            try
            {
                if (IsNull())
                {
                    tc = "--:--:--" + (IsDrop() ? ";" : ":") + "--";
                }
                else
                {
                    // Hours are counted across days from 1970-01-01 and capped at 99 so the
                    // display keeps two digits.
                    var t = m_Date - TimeCode.Empty.ToDateTime();
                    int heure = (int) t.TotalDays*24 + Hour;
                    if (heure > 99)
                        heure = 99;
                    tc = heure.ToString("00") + ":";
                    tc += Minute.ToString("00") + ":";
                    tc += Second.ToString("00") + (IsDrop() ? ";" : ":");
                    tc += Frame.ToString("00");
                }
            }
            catch (Exception)
            {
                throw;
            }
            return tc;
        }

        /// <summary>
        /// convert timecode to string value without Frame Value
        /// </summary>
        /// <returns>(string) TimeCode as string</returns>
        public string ToStringWithoutFrame()
        {
            var tc = "";
            try
            {
                if (IsNull())
                {
                    tc = "--:--:--";
                }
                else
                {
                    tc = Hour.ToString("00") + ":";
                    tc += Minute.ToString("00") + ":";
                    tc += Second.ToString("00");
                }
            }
            catch (Exception)
            {
                throw;
            }

            return tc;
        }

        /// <summary>
        /// convert timecode to string value with date in
        /// </summary>
        /// <returns>(string) TimeCode as string</returns>
        public string ToStringWithDate()
        {
            var tc = "";
            try
            {
                tc = m_Date.Year + "-" + m_Date.Month.ToString("00") + "-" + m_Date.Day.ToString("00") + " "
                     + ToString();
            }
            catch (Exception)
            {
                throw;
            }

            return tc;
        }

        /// <summary>
        /// Transform TimeCode to string value with capacity format
        /// </summary>
        /// <param name="_TwoDigits">True if one day means one hour, False otherwise</param>
        /// <returns>(string) TimeCode as String Capacity</returns>
        public string ToCapacityWithoutFrame(bool _TwoDigits)
        {
            var _TC = "";
            try
            {
                if (IsNull())
                {
                    _TC = "--:--:--";
                }
                else
                {
                    int heure = LongHour;
                    if (_TwoDigits && heure > 100) heure = 99;

                    _TC = heure.ToString("00") + ":" + Minute.ToString("00") + ":" + Second.ToString("00");
                }
            }
            catch (Exception)
            {
                throw;
            }

            return _TC;
        }

        /// <summary>
        /// Transform TimeCode to string value with capacity format
        /// </summary>
        /// <param name="_TwoDigits">True if one day means one hour, False otherwise</param>
        /// <returns>(string) TimeCode as String Capacity</returns>
        public string ToCapacity(bool _TwoDigits)
        {
            var _TC = "";
            try
            {
                if (IsNull())
                {
                    _TC = "--:--:--" + (IsDrop() ? ";" : ":") + "--" + (m_Parity ? "." : "");
                }
                else
                {
                    var heure = LongHour;
                    if (_TwoDigits && heure > 100) heure = 99;

                    _TC = heure.ToString("00") + ":"
                          + Minute.ToString("00") + ":"
                          + Second.ToString("00") + (IsDrop() ? ";" : ":")
                          + Frame.ToString("00") + (m_Parity ? "." : "");
                }
            }
            catch (Exception)
            {
                throw;
            }
            return _TC;
        }

        /// <summary>
        /// Convert a string to a timecode value
        /// </summary>
        /// <param name="_Value">string with time code format to convert</param>
        /// <returns>(bool) Is this string a timecode value ?</returns>
        public bool hhmmssff2tc(string _Value)
        {
            int f = 0;
            int s = 0;
            int m = 0;
            int h = 0;
            bool p = false;
            bool TypeCode = false;

            try
            {
                // An empty string throws IndexOutOfRangeException here, before the catch below can
                // zero the fields.
                if ((_Value[0] == ' ') || (_Value[0] == '-'))
                {
                    return false;
                }

                string ssmmhh = _Value;

                // Short form SSsFF with 's' or 'S' as the separator. Only seconds and frame are
                // set, and the hour and minute become 0.
                if ((ssmmhh.Length == 5) && ((ssmmhh[2] == 's') || (ssmmhh[2] == 'S')))
                {
                    // Format 01s05

                    string Seconde = ssmmhh.Substring(0, 2).Trim();
                    if ((Seconde == "--") || (Seconde.Length != 2)) return false;

                    int iSec = Convert.ToInt32(Seconde);
                    if ((iSec < 0) || (iSec > 59)) return false;
                    s = iSec;

                    string Frame = ssmmhh.Substring(3, 2).Trim();
                    if ((Frame == "--") || (Frame.Length != 2)) return false;

                    int iFrame = Convert.ToInt32(Frame);

                    if (VideoFormat == CipRemoteConstants.LSM_Video.Std_Pal)
                    {
                        if ((iFrame < 0) || (iFrame > (long) TimeCode.cintLastFrame)) return false;
                    }
                    else
                    {
                        if ((iFrame < 0) || (iFrame >= (long) TimeCode.cintNSTCFrame / 2)) return false;
                    }

                    f = iFrame;

                    TypeCode = true;
                }
                else
                {
                    // Format hh:mm:ss;ff
                    if (ssmmhh.Length < 11)
                    {
                        // The loop runs 12 - Length times, so a short string is padded to 12
                        // characters. For example, "10:00:00:00" (11) becomes 12 characters with a
                        // trailing space.
                        for (int i = 0; i <= 11 - ssmmhh.Length; i++)
                        {
                            ssmmhh += " ";
                        }
                    }

                    // Padding spaces and dashes after the first character become '0'. A leading
                    // space or dash was already rejected above.
                    if (ssmmhh.IndexOf(" ") >= 1)
                    {
                        ssmmhh = ssmmhh.Replace(" ", "0");
                    }

                    if (ssmmhh.IndexOf("-") >= 1)
                    {
                        ssmmhh = ssmmhh.Replace("-", "0");
                    }

                    if (ssmmhh.Length == 12)
                    {
                        // A trailing '0' (padding) or '!' is dropped. A trailing '.' or ',' is
                        // kept as the parity mark.
                        if (ssmmhh[11] == '!' || ssmmhh[11] == '0')
                        {
                            ssmmhh = ssmmhh.Substring(0, 11);
                        }
                    }

                    if ((ssmmhh.Length == 12) && (ssmmhh[11] != '.') && (ssmmhh[11] != ','))
                    {
                        return false;
                    }

                    if ((ssmmhh.Length < 11) || (ssmmhh.Length > 12))
                    {
                        return false;
                    }

                    if ((VideoFormat == CipRemoteConstants.LSM_Video.Std_Pal) ||
                        (VideoFormat == CipRemoteConstants.LSM_Video.Std_Ntsc))
                    {
                        // PAL and NTSC need ':' before the frame. Drop-frame needs ';'.
                        if ((ssmmhh[2] != ':') || (ssmmhh[5] != ':') || (ssmmhh[8] != ':'))
                        {
                            return false;
                        }
                    }
                    else if (VideoFormat == CipRemoteConstants.LSM_Video.Std_Ntsc_Drop)
                    {
                        if ((ssmmhh[2] != ':') || (ssmmhh[5] != ':') || (ssmmhh[8] != ';'))
                        {
                            return false;
                        }
                    }

                    string h1 = ssmmhh.Substring(0, 2).Trim();
                    if ((h1 == "--") || (h1.Length != 2)) return false;

                    int ih = Convert.ToInt32(h1);
                    if ((ih < 0) || (ih > 23)) return false;
                    h = ih;


                    string m1 = ssmmhh.Substring(3, 2).Trim();
                    if ((m1 == "--") || (m1.Length != 2)) return false;

                    int im = Convert.ToInt32(m1);
                    if ((im < 0) || (im > 59)) return false;
                    m = im;


                    string s1 = ssmmhh.Substring(6, 2).Trim();
                    if ((s1 == "--") || (s1.Length != 2)) return false;

                    int iSec = Convert.ToInt32(s1);
                    if ((iSec < 0) || (iSec > 59)) return false;
                    s = iSec;


                    string f1 = ssmmhh.Substring(9, 2).Trim();
                    if ((f1 == "--") || (f1.Length != 2)) return false;

                    int iFrame = Convert.ToInt32(f1);

                    // PAL frames must be below 25 and other formats below 30.
                    if (VideoFormat == CipRemoteConstants.LSM_Video.Std_Pal)
                    {
                        if ((iFrame < 0) || (iFrame > (long) TimeCode.cintLastFrame)) return false;
                    }
                    else
                    {
                        if ((iFrame < 0) || (iFrame >= (long) TimeCode.cintNSTCFrame / 2)) return false;
                    }

                    f = iFrame;

                    if ((ssmmhh.Length == 12) && ((ssmmhh[11] == '.') || (ssmmhh[11] == ',')))
                    {
                        p = true;
                    }
                    else
                    {
                        p = false;
                    }

                    TypeCode = true;
                }
            }
            catch
            {
                h = 0;
                m = 0;
                s = 0;
                f = 0;
                p = false;
                return false;
            }

            try
            {
                // The date is kept and only the time is replaced. All early returns above leave
                // the value unchanged.
                m_Date = new DateTime(m_Date.Year, m_Date.Month, m_Date.Day, h, m, s);
                m_Frame = Convert.ToUInt32(f);
                m_Parity = p;
                RefreshInternalTC();
            }
            catch (Exception)
            {
                throw;
            }

            //we're done!
            return TypeCode;
        }


        #endregion

        #region overloaded methods

        /// <summary>
        /// Compare this instance to a specified TimeCode object.
        /// </summary>
        /// <param name="b">TimeCode date to search</param>
        /// <returns>(int) Signed number indicating the relative values of this instance and the value parameter. Negative - This instance is earlier than the value parameter, 0 - They're same date time, Positive - This instance is later than the value parameter. </returns>
        public int CompareTo(TimeCode b)
        {
            // Compares only the unit magnitude. Format and the Negative flag are not considered.
            return (m_TC.CompareTo(b.m_TC));
        }

        /// <summary>
        /// Overload operator ++
        /// </summary>
        /// <param name="_Tc">TimeCode to ++</param>
        /// <returns>(TimeCode) TimeCode</returns>
        public static TimeCode operator ++(TimeCode _Tc)
        {
            if (_Tc != null)
            {
                _Tc.m_TC = _Tc.m_TC + Convert.ToUInt64(UnitsPerFld[(byte) _Tc.m_Std]);
                _Tc.RefreshInternalDateTime();
            }

            return _Tc;
        }

        /// <summary>
        /// Overload operator --
        /// </summary>
        /// <param name="_Tc">TimeCode to --</param>
        /// <returns>(TimeCode) TimeCode</returns>
        public static TimeCode operator --(TimeCode _Tc)
        {
            if (_Tc != null)
            {
                ulong step = UnitsPerFld[(byte) _Tc.m_Std];
                _Tc.m_TC = _Tc.m_TC > step ? _Tc.m_TC - step : 0;
                _Tc.RefreshInternalDateTime();
            }

            return _Tc;
        }

        /// <summary>
        /// Overload operator +
        /// </summary>
        /// <param name="_Tc">TimeCode to add</param>
        /// <param name="_IRQ">ITC offset to add</param>
        /// <returns>(TimeCode) TimeCode</returns>
        public static TimeCode operator +(TimeCode _Tc, long _IRQ)
        {
            TimeCode retour = null;
            ulong val = 0;
            long valTemp = 0;

            if (_Tc != null)
            {
                // _IRQ counts fields, so it is scaled by this value's units per field. A sum of
                // zero or below gives 0, the null time code.
                valTemp = Convert.ToInt64(_Tc.m_TC) + (long) UnitsPerFld[(byte) _Tc.m_Std]*_IRQ;
                if (valTemp > 0)
                {
                    val = Convert.ToUInt64(valTemp);
                }

                retour = new TimeCode(val, _Tc.m_VideoFormat, _Tc.m_Type);
            }

            return retour;
        }

        /// <summary>
        /// Overload operator +
        /// </summary>
        /// <param name="_Tc">TimeCode to add</param>
        /// <param name="_Tc2">TimeCode to add</param>
        /// <returns>(TimeCode) New TimeCode</returns>
        public static TimeCode operator +(TimeCode _Tc, TimeCode _Tc2)
        {
            TimeCode retour = null;

            try
            {
                if ((_Tc != null) && (_Tc2 != null))
                {
                    if (_Tc.VideoFormat == _Tc2.VideoFormat)
                    {
                        retour = new TimeCode(_Tc.VideoFormat, _Tc.Type);
                        retour.SetUnits(_Tc.m_TC + _Tc2.m_TC);
                    }
                    else
                    {
                        retour = null;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return retour;
        }

        /// <summary>
        /// Overload operator -
        /// </summary>
        /// <param name="_Tc">TimeCode to subtract</param>
        /// <param name="_IRQ">ITC offset to subtract</param>
        /// <returns>(TimeCode) TimeCode</returns>
        public static TimeCode operator -(TimeCode _Tc, long _IRQ)
        {
            TimeCode retour = null;
            ulong val = 0;
            long valTemp = 0;

            if (_Tc != null)
            {
                // The same clamping as operator +: going below zero yields the null time code, not
                // a wrap-around.
                valTemp = Convert.ToInt64(_Tc.m_TC) - (long) UnitsPerFld[(byte) _Tc.m_Std]*_IRQ;
                if (valTemp > 0)
                {
                    val = Convert.ToUInt64(valTemp);
                }

                retour = new TimeCode(val, _Tc.m_VideoFormat, _Tc.m_Type);
            }

            return retour;
        }

        /// <summary>
        /// Overload operator -
        /// </summary>
        /// <param name="_Tc">TimeCode to subtract</param>
        /// <param name="_Tc2">TimeCode to subtract</param>
        /// <returns>(long) Return ITC offset</returns>
        public static long operator -(TimeCode _Tc, TimeCode _Tc2)
        {
            long retour = 0;

            if ((_Tc != null) && (_Tc2 != null))
            {
                // Both sides are divided by the left operand's units per field and truncated
                // first. The result is a signed field count.
                retour = Convert.ToInt64(_Tc.m_TC/UnitsPerFld[(byte) _Tc.m_Std]) -
                         Convert.ToInt64(_Tc2.m_TC/UnitsPerFld[(byte) _Tc.m_Std]);
            }
            return retour;
        }

        /// <summary>
        /// Overload operator
        /// </summary>
        /// <param name="_Tc">TimeCode to compare</param>
        /// <param name="_Tc2">TimeCode to compare</param>
        /// <returns>(bool) True is _Tc &lt; _Tc2</returns>
        public static bool operator <(TimeCode _Tc, TimeCode _Tc2)
        {
            bool retour = false;

            // A null left side counts as less than any non-null right side. If the right side is
            // null, the result is always false.
            if ((object) _Tc2 != null)
            {
                if (((object) _Tc == null) || (_Tc.m_TC < _Tc2.m_TC))
                {
                    retour = true;
                }
            }

            return retour;
        }

        /// <summary>
        /// Overload operator 
        /// </summary>
        /// <param name="_Tc">TimeCode to compare</param>
        /// <param name="_Tc2">TimeCode to compare</param>
        /// <returns>(bool) True if _Tc &gt; _Tc2</returns>
        public static bool operator >(TimeCode _Tc, TimeCode _Tc2)
        {
            return _Tc2 < _Tc;
        }

        /// <summary>
        /// Overload operator
        /// </summary>
        /// <param name="_Tc">TimeCode to compare</param>
        /// <param name="_Tc2">TimeCode to compare</param>
        /// <returns>(bool) True if _Tc &lt;= _Tc2</returns>
        public static bool operator <=(TimeCode _Tc, TimeCode _Tc2)
        {
            bool retour = false;

            // Null on the left is <= anything, including null. A null right side with a non-null
            // left side gives false.
            if ((object) _Tc == null)
            {
                retour = true;
            }
            else if ((object) _Tc2 == null)
            {
                retour = false;
            }
            else
            {
                retour = _Tc.m_TC <= _Tc2.m_TC;
            }

            return retour;
        }

        /// <summary>
        /// Overload operator
        /// </summary>
        /// <param name="_Tc">TimeCode to compare</param>
        /// <param name="_Tc2">TimeCode to compare</param>
        /// <returns>(bool) True if _Tc &gt;= _Tc2</returns>
        public static bool operator >=(TimeCode _Tc, TimeCode _Tc2)
        {
            return _Tc2 <= _Tc;
        }

        /// <summary>
        /// Overload operator
        /// </summary>
        /// <param name="_Tc">TimeCode to compare</param>
        /// <param name="_Tc2">TimeCode to compare</param>
        /// <returns>(bool) True if _Tc = _Tc2</returns>
        public static bool operator ==(TimeCode _Tc, TimeCode _Tc2)
        {
            // == and != compare only the unit positions. Equals(TimeCode) also compares the date,
            // format, sign and m_WasChanged, so two values can be == and still not Equals.
            return (!(_Tc != _Tc2));
        }

        /// <summary>
        /// Overload operator
        /// </summary>
        /// <param name="_Tc">TimeCode to compare</param>
        /// <param name="_Tc2">TimeCode to compare</param>
        /// <returns>(bool) True if _Tc != _Tc2</returns>
        public static bool operator !=(TimeCode _Tc, TimeCode _Tc2)
        {
            bool retour = false;

            if ((object) _Tc == null)
            {
                retour = (!((object) _Tc2 == null));
            }
            else if ((object) _Tc2 == null)
            {
                retour = true;
            }
            else
            {
                // Format and sign are ignored here: only m_TC is compared.
                retour = !(_Tc.m_TC == _Tc2.m_TC);
            }

            return retour;
        }

        #endregion

        #endregion

        #region Static Functions

        /// <summary>
        /// Init a Timecode Value on unit base with standart definition
        /// </summary>
        /// <param name="_units">Value on unit base</param>
        /// <returns></returns>
        public static TimeCode CreateFromUnits(ulong _units)
        {
            TimeCode Tc = new TimeCode();
            Tc.SetUnits(_units);
            return Tc;
        }

        /// <summary>
        /// Init a Timecode Value on unit base with standart definition
        /// </summary>
        /// <param name="_units">Value on unit base</param>
        /// <param name="_negative">Set this unit to negative</param>
        /// <returns></returns>
        public static TimeCode CreateFromUnits(ulong _units, bool _negative)
        {
            TimeCode Tc = new TimeCode();
            Tc.SetUnits(_units);
            Tc.SetNegative(_negative);
            return Tc;
        }

        /// <summary>
        /// Init a Timecode Value on unit base with special
        /// </summary>
        /// <param name="_units">Value on unit base</param>
        /// <param name="_VideoFormat">video format</param>
        /// <returns></returns>
        public static TimeCode CreateFromUnits(ulong _units, byte _VideoFormat)
        {
            TimeCode Tc = new TimeCode(_VideoFormat);
            Tc.SetUnits(_units);
            return Tc;
        }


        /// <summary>
        /// Init a Timecode Value on unit base with special definition
        /// </summary>
        /// <param name="_units">Value on unit base</param>
        /// <param name="_negative">Set this unit to negative</param>
        /// /// <param name="_VideoFormat">video format</param>
        /// <returns></returns>
        public static TimeCode CreateFromUnits(ulong _units, bool _negative, byte _VideoFormat)
        {
            TimeCode Tc = new TimeCode(_VideoFormat);
            Tc.SetUnits(_units);
            Tc.SetNegative(_negative);
            return Tc;
        }

        /// <summary>
        /// Subtract two units timecode without changing internal timecode
        /// </summary>
        /// <param name="_a">unit timecode</param>
        /// <param name="_b">unit timecode</param>
        /// <returns>A Unit timecode</returns>
        public static TimeCode SubTimeCode(TimeCode _a, TimeCode _b)
        {
            TimeCode b_Uni = new TimeCode(_b);
            // The sign is set from _b explicitly. The call then adds the opposite of _b.
            b_Uni.SetNegative(!_b.Negative);
            return AddTimeCode(_a, b_Uni);
        }

        /// <summary>
        /// Subtract two units timecode without changing internal timecode
        /// </summary>
        /// <param name="_a">Timecode to change</param>
        /// <param name="_units">Units to substract</param>
        /// <returns>A Unit timecode</returns>
        public static TimeCode SubTimeCode(TimeCode _a, ulong _units)
        {
            TimeCode _uni = new TimeCode(_a.VideoFormat);
            _uni.SetUnits(_units);
            _uni.SetNegative(true);
            return AddTimeCode(_a, _uni);
        }

        /// <summary>
        /// Add two unit timecode without changing internal timecode
        /// </summary>
        /// <param name="_a">First unit timecode</param>
        /// <param name="_b">Second unit timecode</param>
        /// <returns>A Unit timecode</returns>
        public static TimeCode AddTimeCode(TimeCode _a, TimeCode _b)
        {
            // The result takes _a's format. _b's units are used as they are, whatever its format.
            TimeCode result = new TimeCode(_a.VideoFormat);

            if (_a.Negative == false && _b.Negative == false) //A >0 B >0
            {
                result.SetUnits(_a.Units + _b.Units);
                result.SetNegative(false);
            }
            else if (_a.Negative == false && _b.Negative == true) //A >0 B <0
            {
                // If the subtraction magnitude is larger, the result is |b| - |a| with the sign
                // set. Equal magnitudes give 0, not negative.
                if (_b.Units > _a.Units) //b>a
                {
                    result.SetUnits(_b.Units - _a.Units);
                    result.SetNegative(true);
                }
                else //ni base normalisé
                {
                    result.SetUnits(_a.Units - _b.Units);
                    result.SetNegative(false);
                }
            }
            else if (_a.Negative == true && _b.Negative == false) //A <0 B >0
            {
                // Swapping the operands reuses the positive/negative branch above.
                return AddTimeCode(_b, _a);
            }
            else if (_a.Negative == true && _b.Negative == true) //A<0 B<0
            {
                result.SetUnits(_a.Units + _b.Units);
                result.SetNegative(true);
            }

            return result;
        }

        /// <summary>
        /// Add a unit timecode with u units without changing internal timecode
        /// </summary>
        /// <param name="_a">Timecode to change</param>
        /// <param name="_units">Units to substract</param>
        /// <returns>A Unit timecode</returns>
        public static TimeCode AddTimeCode(TimeCode _a, ulong _units)
        {
            var result = new TimeCode(_a.VideoFormat);
            result.SetUnits(_units);
            result.SetNegative(false);

            return AddTimeCode(_a, result);
        }

        /// <summary>
        /// Add a unit timecode with u units without changing internal timecode
        /// </summary>
        /// <param name="_a">Timecode to change</param>
        /// <param name="_units">Units to substract</param>
        /// <returns>A Unit timecode</returns>
        public static TimeCode AddTimeCode(TimeCode _a, long _units)
        {
            var result = new TimeCode(_a.VideoFormat);
            // Math.Abs throws an OverflowException for long.MinValue.
            result.SetUnits((ulong) Math.Abs(_units));
            result.SetNegative(_units < 0);
            return AddTimeCode(_a, result);
        }

        /// <summary>
        /// Compare two timecode to get time difference
        /// </summary>
        /// <param name="_Tc">TimeCode to compare</param>
        /// <param name="_Tc2">TimeCode to compare</param>
        /// <returns>(TimeCode) New TimeCode with difference</returns>
        public static TimeCode GetDuration(TimeCode _Tc, TimeCode _Tc2)
        {
            TimeCode retour = null;

            try
            {
                if (_Tc.m_Std == _Tc2.m_Std)
                {
                    // The larger minus the smaller, so the ulong subtraction never wraps. The
                    // result is null if the two standards differ.
                    if (_Tc > _Tc2)
                    {
                        retour = new TimeCode(Convert.ToUInt64(_Tc.m_TC - _Tc2.m_TC), _Tc.VideoFormat, _Tc.Type);
                    }
                    else
                    {
                        retour = new TimeCode(Convert.ToUInt64(_Tc2.m_TC - _Tc.m_TC), _Tc.VideoFormat, _Tc.Type);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return retour;
        }

        /// <summary>
        /// Get number of frame in one day
        /// </summary>
        /// <param name="_Format">_VideoFormat</param>
        /// <returns></returns>
        public static uint GetFrameInADay(byte _Format)
        {
            uint retour = 0;
            TimeCode tc = null;

            try
            {
                tc = new TimeCode(_Format);
                // Day 2 at 00:00:00:00, then one field back, is the last field of day 1. Its ToIRQ
                // value + 1 is the field count of a day. For PAL that is 4319999 + 1 = 4320000.
                tc.SetDateTime(1970, 1, 2, 0, 0, 0, 0, false);
                tc--;
                retour = tc.ToIRQ() + 1;
            }
            catch (Exception)
            {
                throw;
            }
            return retour;
        }

        /// <summary>
        /// Transform one string value to One ITC equivalent
        /// </summary>
        /// <param name="_Value">String timecode such as 0200s12</param>
        /// <param name="_Video">Video Value</param>
        /// <returns>The ITC value</returns>
        public static short TransformStringToField(string _Value, byte _Video)
        {
            //La string de la TC doit être de la forme SSsFF
            short retour = 0;

            try
            {
                //Nous allons verifier que la taille de la chaine est la bonne nous partons sur un format 5
                if (_Value.Length != 5)
                {
                    _Value = "00s00";
                }

                short Sec = Convert.ToInt16(_Value.Substring(0, 2));
                UInt16 Frame = Convert.ToUInt16(_Value.Substring(3, 2));

                //Si nous sommes en PAL nous devons avoir une valeur de FF maxi à 24
                if (_Video == (byte) CipRemoteConstants.LSM_Video.Std_Pal)
                {
                    // In PAL the frame is clamped to 24.
                    if (Frame > TimeCode.cintLastFrame)
                    {
                        Frame = (byte) TimeCode.cintLastFrame;
                    }
                }

                DateTime dt = new DateTime(1970, 1, 1, 0, 0, Sec, 0);

                TimeCode tcTemp = new TimeCode(dt, Frame, false, _Video, DefaultTCType);

                // Convert.ToInt16 throws above 32767 fields.
                retour = Convert.ToInt16(tcTemp.ToIRQ());
            }
            catch (Exception)
            {
                throw;
            }
            return retour;
        }

        /// <summary>
        /// Transform One ITC Position to a string format equivalent
        /// </summary>
        /// <param name="_TC">ITC Value</param>
        /// <param name="_Video">Format Video</param>
        /// <returns></returns>
        public static string TransformFieldTransitionToString(int _TC, byte _Video)
        {
            string retour = "00s00";

            try
            {
                // A negative input keeps the default "00s00".
                if (_TC >= 0) //Cas où Timecode non renseigné
                {
                    TimeCode tcTemp = new TimeCode(_Video);
                    tcTemp.InitByIRQ(Convert.ToUInt32(_TC));
                    retour = tcTemp.Second.ToString("00") + "s" + tcTemp.Frame.ToString("00");
                }
            }
            catch (Exception)
            {
                throw;
            }

            return retour;
        }

        public bool GetTcValue(string _val, out TimeCode _timeCode, ref byte _standardVideo)
        {
            bool retour = false;
            _timeCode = TimeCode.Empty;
            try
            {
                // The raw video-format byte values used here are 1, 2 and 4. A ';' in the text
                // selects 4, otherwise 1, whatever was passed in.
                if (_standardVideo == 0)
                    _standardVideo = 1; //PAL par défaut
                string[] param;
                //On determine le format
                if (_val.IndexOf(';') >= 0)
                {
                    _standardVideo = 4;
                    param = new string[2];
                    param[0] = ":";
                    param[1] = ";";
                }
                else
                {
                    _standardVideo = 1;
                    param = new string[1];
                    param[0] = ":";
                }
                try
                {
                    String[] _tc = _val.Split(param, StringSplitOptions.None);
                    bool _parity = false;
                    // A third character '.' in the frame part marks the second field. It is
                    // removed before the number is parsed.
                    if (_tc[3].Length == 3 && _tc[3][2] == '.')
                    {
                        _parity = true;
                        _tc[3] = _tc[3].Remove(2, 1);
                    }
                    uint heure = Convert.ToUInt32(_tc[0]);
                    uint min = Convert.ToUInt32(_tc[1]);
                    uint sec = Convert.ToUInt32(_tc[2]);
                    uint frame = Convert.ToUInt32(_tc[3]);
                    // Frames above 29 are rejected. Frames 25 to 29 with format 1 switch the
                    // format to 2.
                    if (heure > 23 || min > 59 || sec > 59 || frame > 29)
                        retour = false;
                    else
                    {
                        if (frame > TimeCode.cintLastFrame && _standardVideo == 1)
                            _standardVideo = 2;

                        _timeCode = new TimeCode(_standardVideo);
                        _timeCode.SetDateTime(heure, min, sec, frame, _parity);
                        retour = true;
                    }
                }
                catch
                {
                    retour = false;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return retour;
        }

        #endregion

        #region Private Functions

        private TC_STD GetStdByVideoFormat(CipRemoteConstants.LSM_Video _VideoFormat)
        {
            // Any format not listed falls back to PAL.
            TC_STD retour = TC_STD.TC_STD_PAL;

            try
            {
                switch (_VideoFormat)
                {
                    case CipRemoteConstants.LSM_Video.Std_Ntsc:
                        retour = TC_STD.TC_STD_NTSC_NODROP;
                        break;

                    case CipRemoteConstants.LSM_Video.Std_Ntsc_Drop:
                        retour = TC_STD.TC_STD_NTSC_DROP;
                        break;

                    case CipRemoteConstants.LSM_Video.Std_Pal:
                        retour = TC_STD.TC_STD_PAL;
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return retour;
        }

        private CipRemoteConstants.LSM_Video GetVideoFormatByStd(TC_STD _Std)
        {
            CipRemoteConstants.LSM_Video retour = CipRemoteConstants.LSM_Video.Std_Pal;

            try
            {
                switch (_Std)
                {
                    case TC_STD.TC_STD_PAL:
                        retour = CipRemoteConstants.LSM_Video.Std_Pal;
                        break;

                    case TC_STD.TC_STD_NTSC_NODROP:
                        retour = CipRemoteConstants.LSM_Video.Std_Ntsc;
                        break;

                    case TC_STD.TC_STD_NTSC_DROP:
                        retour = CipRemoteConstants.LSM_Video.Std_Ntsc_Drop;
                        break;
                }
                // This refreshes from the current m_TC and m_VideoFormat as a side effect.
                // FromByte calls InitClass right after, which redoes the refresh with the decoded
                // format.
                RefreshInternalDateTime();
            }
            catch (Exception)
            {
                throw;
            }

            return retour;
        }

        private void InitClass(ulong _TC, byte _VideoFormat, CipRemoteConstants.TC_TYPE _Type)
        {
            try
            {
                CipRemoteConstants.LSM_Video Video = (CipRemoteConstants.LSM_Video) 0;
                Video = (CipRemoteConstants.LSM_Video) (_VideoFormat & (byte) (0x07));
                InitClass(_TC, Video, _Type);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void InitClass(ulong _TC, CipRemoteConstants.LSM_Video _VideoFormat, CipRemoteConstants.TC_TYPE _Type)
        {
            try
            {
                m_TC = _TC;
                m_VideoFormat = _VideoFormat;
                m_Std = GetStdByVideoFormat(_VideoFormat);
                m_Type = _Type;
                m_Frame = 0;
                m_Date = DateTime.MinValue;
                m_Parity = false;
                // The date, frame and parity are rebuilt from the units.
                RefreshInternalDateTime();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void InitClass(DateTime _DateTime, uint _Frame, bool _Parity, byte _VideoFormat,
                               CipRemoteConstants.TC_TYPE _Type)
        {
            try
            {
                CipRemoteConstants.LSM_Video Video = (CipRemoteConstants.LSM_Video) 0;
                Video = (CipRemoteConstants.LSM_Video) (_VideoFormat & (byte) (0x07));
                InitClass(_DateTime, _Frame, _Parity, Video, _Type);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void InitClass(DateTime _DateTime, uint _Frame, bool _Parity, CipRemoteConstants.LSM_Video _VideoFormat,
                               CipRemoteConstants.TC_TYPE _Type)
        {
            try
            {
                m_TC = 0;
                m_VideoFormat = _VideoFormat;
                m_Std = GetStdByVideoFormat(_VideoFormat);
                m_Type = _Type;
                m_Frame = _Frame;
                m_Date = _DateTime;
                m_Parity = _Parity;
                // The units are rebuilt from the date, frame and parity.
                RefreshInternalTC();
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Refresh current internal TimeCode Units from date/frame internal setting
        /// </summary>
        private void RefreshInternalTC()
        {
            uint currentField = 0;
            ulong days = 0;

            try
            {
                switch (m_VideoFormat)
                {
                    // Non-drop NTSC counts a flat 3600 fields per minute and 216000 per hour.
                    case CipRemoteConstants.LSM_Video.Std_Ntsc:
                        currentField += (Convert.ToUInt32(m_Date.Hour*FIELD_BY_H_NTSC_D));
                        currentField += (Convert.ToUInt32(m_Date.Minute*FIELD_BY_M_NTSC_D));
                        currentField += (Convert.ToUInt32(m_Date.Second*60));
                        currentField += (Convert.ToUInt32(m_Frame*2));
                        currentField += (Convert.ToUInt32(m_Parity ? 1 : 0));
                        break;
                    case CipRemoteConstants.LSM_Video.Std_Ntsc_Drop:
                        // In this branch the hour and minute use the drop counts: 215784 fields
                        // per hour and 3596 per minute. Seconds and frames still count 60 fields
                        // per second within the minute.
                        currentField += (Convert.ToUInt32(m_Date.Hour*FIELD_BY_H_NTSC));
                        currentField += (Convert.ToUInt32(m_Date.Minute*FIELD_BY_M_NTSC));
                        currentField += (Convert.ToUInt32(m_Date.Second*60));
                        currentField += (Convert.ToUInt32(m_Frame*2));
                        currentField += (Convert.ToUInt32(m_Parity ? 1 : 0));
                        // Minutes divisible by 10 keep their fields. Adding 4 for each completed
                        // tenth minute means 10 minutes give 10*3596 + 4 = 35964 fields. At 10000
                        // units per field that is 359640000 units, which equals 10 *
                        // UnitsPerMinute.
                        currentField += (Convert.ToUInt32((m_Date.Minute/10)*4));
                        break;
                    case CipRemoteConstants.LSM_Video.Std_Pal:
                        currentField += (Convert.ToUInt32(m_Date.Hour*FIELD_BY_H_PAL));
                        currentField += (Convert.ToUInt32(m_Date.Minute*FIELD_BY_M_PAL));
                        currentField += (Convert.ToUInt32(m_Date.Second*50));
                        currentField += (Convert.ToUInt32(m_Frame*2));
                        currentField += (Convert.ToUInt32(m_Parity ? 1 : 0));
                        break;
                    default:
                        currentField = 0;
                        break;
                }

                // Whole days since 1970-01-01 give the day part of m_TC. The time of day comes
                // only from currentField, so time-of-day data in m_Date is not counted twice.
                TimeSpan d = m_Date.Subtract(new DateTime(1970, 1, 1));
                days = (ulong) d.TotalDays;
                // Units = days * UnitsPerDay + fields * units per field. For example, PAL
                // 01:00:00:00 on 1970-01-01 gives 180000 * 11988 = 2157840000, which is one
                // UnitsPerHour.
                m_TC = days*TimeCode.UnitsPerDay +
                       (Convert.ToUInt64(currentField*UnitsPerFld[(byte) m_Std]));


                m_WasChanged = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Refresh internal DateTime from internal m_TC cursor and recalculate ITC PAR DATE
        /// </summary>
        private void RefreshInternalDateTime()
        {
            int year = 0;
            int month = 0;
            int day = 0;
            int heure = 0;
            int Minutes = 0;
            int Secondes = 0;
            int Frame = 0;
            bool Part = false;
            DateTime dt = DateTime.MinValue;
            try
            {
                uint currentField = 0;
                // ToIRQ already removes whole days, so the per-format modulo below only guards the
                // range.
                uint irq = ToIRQ();
                switch (m_VideoFormat)
                {
                    case CipRemoteConstants.LSM_Video.Std_Ntsc:
                        currentField = irq%(FIELD_BY_DAY_NTSC_D);
                        heure = Convert.ToInt32(currentField/FIELD_BY_H_NTSC_D);
                        currentField -= Convert.ToUInt32(heure*FIELD_BY_H_NTSC_D);
                        Minutes = Convert.ToInt32(currentField/FIELD_BY_M_NTSC_D);
                        currentField -= Convert.ToUInt32(Minutes*FIELD_BY_M_NTSC_D);
                        Secondes = Convert.ToInt32(currentField/60);
                        currentField -= Convert.ToUInt32(Secondes*60);
                        Part = (currentField%2 == 1);
                        Frame = Convert.ToInt32(currentField/2);
                        break;
                    case CipRemoteConstants.LSM_Video.Std_Ntsc_Drop:
                        currentField = irq%FIELD_BY_DAY_NTSC;
                        uint ffd = 0, ffd_old = 0;
                        do
                        {
                            ffd_old += ffd;
                            // currentField/3600 counts nominal minutes and currentField/36000
                            // counts tenth minutes, which keep their fields. The difference is the
                            // number of dropped minutes so far, minus those already added in
                            // earlier passes.
                            ffd = currentField/FIELD_BY_M_NTSC_D - currentField/(60*10*60) - ffd_old;
                            currentField += (4*ffd);
                        } while (ffd != 0);

                        heure = Convert.ToInt32(currentField/FIELD_BY_H_NTSC_D);
                        currentField -= Convert.ToUInt32(heure*FIELD_BY_H_NTSC_D);
                        Minutes = Convert.ToInt32(currentField/FIELD_BY_M_NTSC_D);
                        currentField -= Convert.ToUInt32(Minutes*FIELD_BY_M_NTSC_D);
                        Secondes = Convert.ToInt32(currentField/60);
                        currentField -= Convert.ToUInt32(Secondes*60);
                        Part = (currentField%2 == 1);
                        Frame = Convert.ToInt32(currentField/2);
                        break;
                    case CipRemoteConstants.LSM_Video.Std_Pal:
                        currentField = irq%FIELD_BY_DAY_PAL;
                        heure = Convert.ToInt32(currentField/FIELD_BY_H_PAL);
                        currentField -= Convert.ToUInt32(heure*FIELD_BY_H_PAL);
                        Minutes = Convert.ToInt32(currentField/FIELD_BY_M_PAL);
                        currentField -= Convert.ToUInt32(Minutes*FIELD_BY_M_PAL);
                        Secondes = Convert.ToInt32(currentField/50);
                        currentField -= Convert.ToUInt32(Secondes*50);
                        Part = (currentField%2 == 1);
                        Frame = Convert.ToInt32(currentField/2);
                        break;
                }
                dt = new DateTime(1970, 1, 1);

                // The date part comes only from the whole-day count. The time of day is then set
                // from the decoded field count, so m_Date always holds a whole second with the
                // frame kept apart.
                dt = dt.AddSeconds((m_TC/UnitsPerDay)*SecIn24H);

                year = dt.Year;
                month = dt.Month;
                day = dt.Day;
                // Hour stays below 24 because the field count was wrapped to one day.
                m_Date = new DateTime(year, month, day, heure, Minutes, Secondes, 0);
                m_Frame = Convert.ToUInt32(Frame);
                m_Parity = Part;
                m_WasChanged = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the value from a field count within one day. day is never changed here, so the
        /// result always falls on 1970-01-01.
        /// </summary>
        private void InitByIRQ(uint _irq)
        {
            int day = 0;
            int heure = 0;
            int Minute = 0;
            int Seconde = 0;
            uint Frame = 0;
            bool Parite = false;
            bool ResultOk = true;
            uint currentField = 0;
            try
            {
                //Malgré le check sur la règle du modula 25 ou 30 par rapport au nombre de trame présente dans un jour nous allons faire le calcul quand même.


                switch (m_Std)
                {
                    case TC_STD.TC_STD_NTSC_DROP:
                        // Same drop-frame decoding as RefreshInternalDateTime. The value is first
                        // wrapped to 5178816, the real field count of one day.
                        currentField = _irq%(FIELD_BY_DAY_NTSC);
                        uint ffd = 0, ffd_old = 0;
                        do
                        {
                            ffd_old += ffd;
                            // ffd_old keeps the dropped minutes already made up, so each pass adds
                            // only the new ones. This keeps the loop from adding the same 4 fields
                            // twice.
                            ffd = currentField/FIELD_BY_M_NTSC_D - currentField/(60*10*60) - ffd_old;
                            currentField += (4*ffd);
                        } while (ffd != 0);
                        heure = Convert.ToInt32(currentField/FIELD_BY_H_NTSC_D);
                        currentField -= Convert.ToUInt32(heure*FIELD_BY_H_NTSC_D);
                        Minute = Convert.ToInt32(currentField/FIELD_BY_M_NTSC_D);
                        currentField -= Convert.ToUInt32(Minute*FIELD_BY_M_NTSC_D);
                        Seconde = Convert.ToInt32(currentField/60);
                        currentField -= Convert.ToUInt32(Seconde*60);
                        Parite = (currentField%2 == 1);
                        Frame = Convert.ToUInt32(currentField/2);
                        break;
                    case TC_STD.TC_STD_NTSC_NODROP:
                        currentField = _irq%FIELD_BY_DAY_NTSC_D;
                        heure = Convert.ToInt32(currentField/FIELD_BY_H_NTSC_D);
                        currentField -= Convert.ToUInt32(heure*FIELD_BY_H_NTSC_D);
                        Minute = Convert.ToInt32(currentField/FIELD_BY_M_NTSC_D);
                        currentField -= Convert.ToUInt32(Minute*FIELD_BY_M_NTSC_D);
                        Seconde = Convert.ToInt32(currentField/60);
                        currentField -= Convert.ToUInt32(Seconde*60);
                        Parite = (currentField%2 == 1);
                        Frame = Convert.ToUInt32(currentField/2);
                        break;
                    case TC_STD.TC_STD_PAL:
                        currentField = _irq%FIELD_BY_DAY_PAL;
                        heure = Convert.ToInt32(currentField/FIELD_BY_H_PAL);
                        currentField -= Convert.ToUInt32(heure*FIELD_BY_H_PAL);
                        Minute = Convert.ToInt32(currentField/FIELD_BY_M_PAL);
                        currentField -= Convert.ToUInt32(Minute*FIELD_BY_M_PAL);
                        Seconde = Convert.ToInt32(currentField/50);
                        currentField -= Convert.ToUInt32(Seconde*50);
                        Parite = (currentField%2 == 1);
                        Frame = Convert.ToUInt32(currentField/2);
                        break;
                    default:
                        ResultOk = false;
                        break;
                }

                if (ResultOk)
                {
                    DateTime dt = new DateTime(1970, 1, 1);

                    dt = dt.AddDays(day);
                    dt = dt.AddHours(heure);
                    dt = dt.AddMinutes(Minute);
                    dt = dt.AddSeconds(Seconde);

                    // Goes back through RefreshInternalTC, so m_TC is rebuilt from the decoded
                    // time.
                    InitClass(dt, Frame, Parite, m_VideoFormat, m_Type);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Convert a TimeCode in a byte array
        /// </summary>
        /// <returns>(byte) TimeCode as a byte Table</returns>
        public byte[] ToByte()
        {
            byte[] Retour = null;

            try
            {
                // Packs m_TC and the format into 8 bytes. Byte 7 is cleared and byte 6 keeps only
                // its low nibble, so the value must fit in the remaining bits. SetUnits applies
                // the same upper bound before storing.
                Retour = Converter.UInt64ToByteArray(m_TC);
                Retour[7] = 0;
                Retour[6] = Convert.ToByte(Retour[6] & 0x0f);
                // Top two bits of byte 7 hold the TC_STD value, and the next two hold the type.
                // Only types 0 to 3 survive the round trip.
                Retour[7] |= Convert.ToByte(((byte) m_Std & 0x03) << 6);
                Retour[7] |= Convert.ToByte(((byte) m_Type & 0x03) << 4);
            }
            catch (Exception)
            {
                throw;
            }

            return Retour;
        }

        /// <summary>
        /// Fill TimeCode with _ByteData from start 0 to lenght 8
        /// </summary>
        /// <param name="_ByteData">(Byte[]) Timecode as a byte table</param>
        /// <returns>The current length source byte parser +8</returns>
        public int FromByte(params byte[] _ByteData)
        {
            return FromByte(0, _ByteData);
        }

        /// <summary>
        /// Fill TimeCode with _ByteData from start 0 to lenght 8
        /// </summary>
        /// <param name="_StartCounterSource">(byte) Start byte to processing</param>
        /// <param name="_ByteData">(Byte[]) Timecode as a byte table</param>
        /// <returns>The current length source byte parser +8</returns>
        public int FromByte(int _StartCounterSource, byte[] _ByteData)
        {
            byte[] Table = new byte[8];
            int compteurDest = _StartCounterSource;

            try
            {
                // The standard and type are read before byte 7 is cleared in the copy below.
                m_Std = (TC_STD) ((_ByteData[(compteurDest + 7)] & 0xC0) >> 6);
                m_Type = (CipRemoteConstants.TC_TYPE) ((_ByteData[(compteurDest + 7)] & 0x30) >> 4);



                for (int j = 0; j < 8; j++)
                {
                    Table[j] = _ByteData[(compteurDest + j)];
                }

                // The same masking as ToByte, so the header bits never leak into the unit count.
                Table[7] = 0;
                Table[6] = Convert.ToByte(Table[6] & 0x0f);

                m_TC = Converter.ByteArrayToUInt64(Table);
                // InitClass rebuilds the date, frame and parity from the units. It keeps
                // m_Negative as it was.
                InitClass(m_TC, GetVideoFormatByStd(m_Std), m_Type);
                // The return value is the offset just past the 8 bytes read, for reading the next
                // packed value.
                compteurDest += 8;
            }
            catch (Exception)
            {
                // On a short or bad buffer the return value jumps to the array length, so a caller
                // stepping through several packed values stops.
                compteurDest = _ByteData.Length;
            }

            return compteurDest;
        }

        #endregion


        public bool Equals(TimeCode other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Every field takes part, including m_WasChanged and m_Negative. It must stay in step
            // with GetHashCode.
            return m_TC == other.m_TC && m_Negative.Equals(other.m_Negative) && m_Date.Equals(other.m_Date)
                   && m_Frame == other.m_Frame && m_Parity.Equals(other.m_Parity) && m_Std == other.m_Std
                   && m_Type == other.m_Type && m_VideoFormat == other.m_VideoFormat
                   && m_WasChanged.Equals(other.m_WasChanged);
        }

        /// <summary>
        /// Uses the same fields as Equals, so equal values hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = m_TC.GetHashCode();
                hashCode = (hashCode*397) ^ m_Negative.GetHashCode();
                hashCode = (hashCode*397) ^ m_Date.GetHashCode();
                hashCode = (hashCode*397) ^ (int) m_Frame;
                hashCode = (hashCode*397) ^ m_Parity.GetHashCode();
                hashCode = (hashCode*397) ^ (byte) m_Std;
                hashCode = (hashCode*397) ^ (byte) m_Type;
                hashCode = (hashCode*397) ^ (byte) m_VideoFormat;
                hashCode = (hashCode*397) ^ m_WasChanged.GetHashCode();
                return hashCode;
            }
        }

        public object Clone()
        {
            object retour = null;

            try
            {
                retour = new TimeCode(this);
            }
            catch (Exception)
            {
                throw;
            }

            return retour;
        }
    }
}
