using CTorbetorUtil;
using System;
using Xviewer.Log;

/// <summary>
/// Classe permettant la gestion d'objet TC (Time Code)
/// </summary>
[Serializable]
public class TimeCode : ICloneable, IEquatable<TimeCode>
{
    #region Variables

    #region Static Variables

    /// <summary>
    /// Tableaux des durées en unité par standard (PAL, NTSC, NTSC_DROP)
    /// </summary>
    private static readonly ulong[] UnitsPerFld = { 11988, 9990, 10000 };

    /// <summary>
    /// Le standard vidéo par défaut de TimeCode
    /// </summary>
    public static CIPRemoteConstants.LSM_Video DefaultVideoStandard = CIPRemoteConstants.LSM_Video.Std_Pal;

    /// <summary>
    /// Le type de TimeCode par défaut de TimeCode.
    /// </summary>
    private static CIPRemoteConstants.TC_TYPE DefaultTCType = CIPRemoteConstants.TC_TYPE.TC_TYPE_ANAL_LTC;
    #endregion

    #region Private Variables

    /// <summary>
    /// Contexte de log
    /// </summary>
    private const int m_LogType = 131;

    /// <summary>
    /// Durée en units d'une seconde
    /// </summary>
    private const long UnitsPerSec = 599400L;

    /// <summary>
    /// Durée en units d'une minute
    /// </summary>
    private const long UnitsPerMinute = 35964000L;

    /// <summary>
    /// Durée en units d'une heure
    /// </summary>
    private const long UnitsPerHour = 2157840000L;

    /// <summary>
    /// Durée en units d'un jour
    /// </summary>
    private const long UnitsPerDay = 51788160000L;

    /// <summary>
    /// Nombre de secondes dans 12 heures
    /// </summary>
    private const long SecIn12H = 43200L;

    /// <summary>
    /// Nombre de secondes dans 24 heures
    /// </summary>
    private const long SecIn24H = 86400L;

    /// <summary>
    /// Durée en units du TimeCode
    /// </summary>
    private UInt64 m_TC;

    /// <summary>
    /// True si le TimeCode est negatif
    /// </summary>
    private bool m_Negative;


    /// <summary>
    /// Numéro de la première image par rapport au début de l'heure courante
    /// </summary>
    private uint m_Frame;

    /// <summary>
    /// Parité du champ La/Lb
    /// </summary>
    private Boolean m_Parity;

    /// <summary>
    /// Standard du TimeCode
    /// </summary>
    private TC_STD m_Std;

    /// <summary>
    /// Type du TimeCode
    /// </summary>
    private CIPRemoteConstants.TC_TYPE m_Type;

    /// <summary>
    /// Système vidéo du TimeCode
    /// </summary>
    private CIPRemoteConstants.LSM_Video m_VideoFormat;

    /// <summary>
    /// Vrai su le dernier champ modifié est m_TC
    /// Faux si le dernier champ modifié est m_Date
    /// </summary>
    private Boolean m_WasChanged;

    /// <summary>
    /// Date complete du TimeCode (uniquement permet utilisé, si la date est invalide, elle sera configuré à DateTime.MinValue
    /// </summary>
    private DateTime m_Date = DateTime.MinValue;

    #endregion

    #endregion
    #region NESTED

    /// <summary>
    /// Les standards du TimeCode
    /// </summary>
    private enum TC_STD : byte
    {
        /// <summary>
        /// These values are used as indexes into UnitsPerFld and are packed into 2 bits by ToByte
        /// and FromByte, so they must stay within 0..3.
        /// </summary>
        TC_STD_PAL = 0,
        TC_STD_NTSC_NODROP = 1,
        TC_STD_NTSC_DROP = 2,
    }

    #endregion

    #region Propriétés
    /// <summary>
    /// Constructeur d'un TimeCode vide
    /// </summary>
    /// <returns></returns>
    public static TimeCode Empty
    {
        // A new instance is created on each read, so callers can change it freely.
        get { return new TimeCode(); }
    }

    /// <summary>
    /// Constructeur d'un TimeCode avec la valeur maximum
    /// </summary>
    /// <returns></returns>
    public static TimeCode MaxValue
    {
        // 4503599627370495 is 2^52 - 1, the largest value that fits in the 52 bits left by ToByte
        // after the standard and type bits.
        get { return new TimeCode(4503599627370495, TimeCode.DefaultVideoStandard, TimeCode.DefaultTCType); }
    }

    /// <summary>
    /// Année de la date complete du TimeCode
    /// </summary>
    public int Year
    {
        get { return m_Date.Year; }
    }

    /// <summary>
    /// Mois de la date complete du TimeCode
    /// </summary>
    public int Month
    {
        get { return m_Date.Month; }
    }

    /// <summary>
    /// Jours de la date complete du TimeCode
    /// </summary>
    public int Day
    {
        get { return m_Date.Day; }
    }
    /// <summary>
    /// Heure de la date complete du TimeCode
    /// </summary>
    public int Hour
    {
        get { return m_Date.Hour; }
    }

    public int LongHour
    {
        // The date is measured from an empty TimeCode, which is dated 1970-01-01. Example:
        // 1970-01-03 05:00 gives 2*24+5 = 53.
        get { TimeSpan _ts = m_Date - TimeCode.Empty.ToDateTime(); return (int)_ts.TotalDays * 24 + m_Date.Hour; }
    }

    /// <summary>
    /// Minute de la date complete du TimeCode
    /// </summary>
    public int Minute
    {
        get { return m_Date.Minute; }
    }

    /// <summary>
    /// Seconde de la date complete du TimeCode
    /// </summary>
    public int Second
    {
        get { return m_Date.Second; }
    }

    /// <summary>
    /// Retourne la valeur de l'attribut m_Frame
    /// </summary>
    /// <returns>Le nombre de fields pour la seconde courante</returns>
    public uint Frame
    {
        get { return m_Frame; }
    }
    /// <summary>
    /// Fourni la valeur de la parité du m_TC
    /// </summary>
    public bool Parity
    {
        get { return m_Parity; }
    }

    /// <summary>
    /// Donne les unit de temps
    /// </summary>
    /// <returns>Le nombre d'unité de temps</returns>
    public ulong Units
    {
        get { return m_TC; }
    }

    /// <summary>
    /// Donne la valeur du negatif.
    /// </summary>
    public bool Negative
    {
        get { return m_Negative; }
    }

    /// <summary>
    /// Retourne ou positionne le type du TimeCode
    /// </summary>
    /// <seealso cref="CIPRemoteConstants.TC_TYPE"/>
    public CIPRemoteConstants.TC_TYPE Type
    {
        get { return m_Type; }
        set { m_Type = value; }
    }
    /// <summary>
    /// Retourne le système vidéo du TimeCode
    /// </summary>
    public CIPRemoteConstants.LSM_Video VideoFormat
    {
        get { return m_VideoFormat; }
    }

    #endregion


    #region Constructeurs

    #region Constructeur Vide
    /// <summary>
    /// Constructeur d'un TimeCode PAL vide
    /// </summary>
    public TimeCode()
    {
        // The default is PAL with units 0, which decodes to 1970-01-01 00:00:00, frame 0.
        InitClass(0, (byte)TimeCode.DefaultVideoStandard, TimeCode.DefaultTCType);
        this.m_WasChanged = false;
    }
    #endregion

    #region Constructeur de Clonage
    /// <summary>
    /// Constructeur de cloanage
    /// </summary>
    /// <param name="_TC">TimeCode a cloner</param>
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
    #endregion

    #region Constructeur avec sys vidéo
    /// <summary>
    /// Constructeur avec le système vidéo
    /// </summary>
    /// <param name="_VideoFormat">Système vidéo</param>
    /// <seealso cref="CIPRemoteConstants.LSM_Video"/>
    public TimeCode(byte _VideoFormat)
    {
        InitClass(0, _VideoFormat, TimeCode.DefaultTCType);
        this.m_WasChanged = false;
    }

    /// <summary>
    /// Constructeur avec le syst vidéo
    /// </summary>
    /// <param name="_VideoFormat">Système vidéo</param>
    /// <seealso cref="CIPRemoteConstants.LSM_Video"/>
    public TimeCode(CIPRemoteConstants.LSM_Video _VideoFormat)
        : this((byte)_VideoFormat)
    {
    }

    #endregion

    #region Constructeur avec sys vidéo et type
    /// <summary>
    /// Constructeur du TimeCode avec le système vidéo et le type
    /// </summary>
    /// <param name="_VideoFormat">Système vidéo</param>
    /// <param name="_Type">Type du TimeCode</param>
    /// <seealso cref="CIPRemoteConstants.LSM_Video"/>
    /// <seealso cref="CIPRemoteConstants.TC_TYPE"/>
    public TimeCode(byte _VideoFormat, CIPRemoteConstants.TC_TYPE _Type)
    {
        InitClass(0, _VideoFormat, _Type);
        this.m_WasChanged = false;
    }

    /// <summary>
    /// Constructeur du TimeCode avec le système vidéo et le type
    /// </summary>
    /// <param name="_VideoFormat">Système vidéo</param>
    /// <param name="_Type">Type du TimeCode</param>
    /// <seealso cref="CIPRemoteConstants.LSM_Video"/>
    /// <seealso cref="CIPRemoteConstants.TC_TYPE"/>
    public TimeCode(CIPRemoteConstants.LSM_Video _VideoFormat, CIPRemoteConstants.TC_TYPE _Type)
        : this((byte)_VideoFormat, _Type)
    {
    }
    #endregion

    #region Constructeur avec m_TC, Sys Vidéo et type

    /// <summary>
    /// Constructeur d'un TimeCode avec la valeur du TC, le système vidéo, et le type de TimeCode
    /// </summary>
    /// <param name="_TC">Valeur du TC</param>
    /// <param name="_VideoFormat">Sys Vidéo</param>
    /// <param name="_Type">Type de TimeCode</param>
    /// <seealso cref="CIPRemoteConstants.LSM_Video"/>
    /// <seealso cref="CIPRemoteConstants.TC_TYPE"/>
    public TimeCode(ulong _TC, byte _VideoFormat, CIPRemoteConstants.TC_TYPE _Type)
    {
        InitClass(_TC, _VideoFormat, _Type);
    }

    /// <summary>
    /// Constructeur d'un TimeCode avec la valeur du TC, le système vidéo, et le type de TimeCode
    /// </summary>
    /// <param name="_TC">Valeur du TC</param>
    /// <param name="_VideoFormat">Sys Vidéo</param>
    /// <param name="_Type">Type de TimeCode</param>
    /// <seealso cref="CIPRemoteConstants.LSM_Video"/>
    /// <seealso cref="CIPRemoteConstants.TC_TYPE"/>
    public TimeCode(ulong _TC, CIPRemoteConstants.LSM_Video _VideoFormat, CIPRemoteConstants.TC_TYPE _Type)
        : this(_TC, (byte)_VideoFormat, _Type)
    {
    }
    #endregion

    #region Constructeur avec Date, Frame, Parity, Video, Type
    /// <summary>
    /// Constructeur du TimeCode avec la Date, la Frame (dans la seconde) la parity, le standard vidéo et le type
    /// </summary>
    /// <param name="_DateTime">Date complete du TimeCode</param>
    /// <param name="_Frame">Number de la première image dans la seconde</param>
    /// <param name="_Parity">Parité du champ La/Lb </param>
    /// <param name="_VideoFormat">Système vidéo</param>
    /// <param name="_Type">Type de TimeCode</param>
    /// <seealso cref="CIPRemoteConstants.LSM_Video"/>
    /// <seealso cref="CIPRemoteConstants.TC_TYPE"/>
    public TimeCode(DateTime _DateTime, uint _Frame, Boolean _Parity, byte _VideoFormat, CIPRemoteConstants.TC_TYPE _Type)
    {
        InitClass(_DateTime, _Frame, _Parity, _VideoFormat, _Type);
        this.m_WasChanged = false;
    }

    /// <summary>
    /// Constructeur du TimeCode avec la Date, la Frame (dans la seconde) la parity, le standard vidéo et le type
    /// </summary>
    /// <param name="_DateTime">Date complete du TimeCode</param>
    /// <param name="_Frame">Number de la première image dans la seconde</param>
    /// <param name="_Parity">Parité du champ La/Lb </param>
    /// <param name="_VideoFormat">Système vidéo</param>
    /// <param name="_Type">Type de TimeCode</param>
    /// <seealso cref="CIPRemoteConstants.LSM_Video"/>
    /// <seealso cref="CIPRemoteConstants.TC_TYPE"/>
    public TimeCode(DateTime _DateTime, uint _Frame, Boolean _Parity, CIPRemoteConstants.LSM_Video _VideoFormat, CIPRemoteConstants.TC_TYPE _Type)
        : this(_DateTime, _Frame, _Parity, (byte)_VideoFormat, _Type)
    {
    }
    #endregion
    #endregion

    #region Méthodes

    /// <summary>
    /// Transforme le TC courant en TC correspondant au supérieur juste supérieur 
    /// en fonction du standard de TC.
    /// </summary>
    /// <returns>Le TC courant ajusté.</returns>
    public TimeCode Ceil()
    {
        TimeCode Result = null;

        try
        {
            // Rounds up to the start of the next day, even when m_TC is already on a day boundary.
            // Example: exactly 1 day gives 2 days.
            ulong EventNumber = m_TC / 51788160000;
            Result = new TimeCode((EventNumber + 1) * 51788160000, m_VideoFormat, m_Type);
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }

    /// <summary>
    /// Transforme le TC courant en TC correspondant au plus petit 
    /// en fonction du standard de TC.
    /// </summary>
    /// <returns>Un nouvelle TC.</returns>
    public TimeCode Floor()
    {
        TimeCode Result = null;

        try
        {
            // Truncates to midnight of the current day.
            ulong EventNumber = m_TC / 51788160000;
            Result = new TimeCode(EventNumber * 51788160000, m_VideoFormat, m_Type);
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }

    /// <summary>
    /// Retourne la date du TimeCode pour le lendemain
    /// </summary>
    /// <returns>TimeCode pour le lendemain</returns>
    public TimeCode Tomorrow()
    {
        TimeCode Result;

        Result = null;

        try
        {
            // One day is 51788160000 units in every standard.
            ulong EventNumber = m_TC + 51788160000;
            Result = new TimeCode(EventNumber, m_VideoFormat, m_Type);
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }

    /// <summary>
    /// Retourne la date du TimeCode vers le jour d'avant
    /// </summary>
    /// <returns>TimeCode du jour d'avant</returns>
    public TimeCode Yesterday()
    {
        TimeCode Result;

        Result = null;

        try
        {
            // m_TC is unsigned, so a value below one day stops at zero instead of wrapping.
            ulong EventNumber = m_TC > 51788160000 ? m_TC - 51788160000 : 0;
            Result = new TimeCode(EventNumber, m_VideoFormat, m_Type);
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }


    /// <summary>
    /// true si le TimeCode est à zéro
    /// </summary>
    /// <returns>true si le TimeCode est égale à zéro</returns>
    public bool IsNull()
    {
        // This checks units only. A zero value is the midnight of 1970-01-01 that new instances
        // start with.
        return (m_TC == 0);
    }

    /// <summary>
    /// True si la date complete du TimeCode est 1970/01/01
    /// </summary>
    public bool IsDateNull()
    {
        // 1970-01-01 is the day that time-only setters and parsers use, so this detects a value
        // with no real date.
        return m_Date.Year == 1970 && m_Date.Month == 1 && m_Date.Day == 1;
    }

    /// <summary>
    /// Vrai si le TimeCode est en Drop
    /// </summary>
    /// <see cref="TimeCode.IsDrop"/>
    public bool IsDrop()
    {
        return m_Std == TimeCode.TC_STD.TC_STD_NTSC_DROP;
    }


    /// <summary>
    /// Description: retourne le total des images du TC.
    /// Inputs: Aucun
    /// Outputs: le total des images du TC (pour une unique journée)
    /// </summary>
    /// <returns></returns>
    public uint ToIRQ()
    {
        uint Result = 0;
        try
        {
            // Gives the field index within the current day. Example: PAL 1 day + 11988*3 units
            // gives 3.
            Result = System.Convert.ToUInt32((m_TC % 51788160000) / TimeCode.UnitsPerFld[(byte)m_Std]);
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
        return Result;
    }

    /// <summary>
    /// Description: retourne le total des images du TC.
    /// Inputs: Aucun
    /// Outputs: le total des images du TC (pour une unique journée) en unité
    /// </summary>
    /// <returns></returns>
    public ulong ToIRQUnit()
    {
        ulong Result = 0;
        try
        {

            // The remainder keeps only the time of day in units and drops whole days.
            Result = System.Convert.ToUInt64(m_TC % 51788160000);
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
        return Result;
    }

    /// <summary>
    /// Description: retourne le total des images du TC.
    /// Inputs: Aucun
    /// Outputs: le total des images depuis le TC=0
    /// </summary>
    /// <returns></returns>
    public ulong ToFields()
    {
        ulong Result = 0;
        try
        {
            // Counts fields across all days, not just within the current one.
            Result = System.Convert.ToUInt64(m_TC / TimeCode.UnitsPerFld[(byte)m_Std]);
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
        return Result;
    }

    /// <summary>
    /// Description: Applique le nombre d'images voulu au TC actuel (supprime le TC actuel au profit du nouveau)
    /// Inputs: Le nombre d'images (pour une unique journée)
    /// Outputs: Aucun
    /// </summary>
    /// <param name="_IRQ"></param>
    public void SetIRQ(uint _IRQ)
    {
        try
        {
            // Replaces the in-day field index while keeping the day part and any sub-field
            // remainder of m_TC.
            m_TC = m_TC -
                   System.Convert.ToUInt64(this.ToIRQ() * TimeCode.UnitsPerFld[(byte)m_Std]) +
                   System.Convert.ToUInt64(_IRQ * TimeCode.UnitsPerFld[(byte)m_Std]);

            RefreshInternalDateTime();
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Retourne l'IRQ du TimeCode courant
    /// </summary>
    /// <returns></returns>
    public UInt64 GetIRQ()
    {
        UInt64 value = m_TC % 51788160000 / TimeCode.UnitsPerFld[(byte)m_Std];
        return value;
    }

    /// <summary>
    /// Description: positonne le standard du TC
    /// Inputs: uint
    /// Outputs: Aucun
    /// </summary>
    public void SetVideoFormat(byte _VideoFormat)
    {
        try
        {
            CIPRemoteConstants.LSM_Video _Sys = (CIPRemoteConstants.LSM_Video)0;
            // Only the low 3 bits select the video format.
            _Sys = (CIPRemoteConstants.LSM_Video)(byte)(_VideoFormat & 7);
            this.SetVideoFormat(_Sys);
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Description: positonne le standard du TC 
    /// Inputs:Un LSM_Video standard vidéo
    /// Outputs: Aucun
    /// </summary>
    /// <param name="_VideoFormat"></param>
    public void SetVideoFormat(CIPRemoteConstants.LSM_Video _VideoFormat)
    {
        try
        {
            m_VideoFormat = _VideoFormat;
            m_Std = this.GetStdByVideoFormat(_VideoFormat);
            // Only the standard changes; m_TC is not rescaled. The same units are now read with
            // the new field duration, but the total per day is unchanged.
            m_WasChanged = true;
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Description: positionne le TC courant au TC du paramètre courant
    /// Inputs: Un TimeCode
    /// Outputs: Aucun
    /// </summary>
    /// <param name="_TC"></param>
    public void SetValue(TimeCode _TC)
    {
        try
        {
            if (_TC != null)
            {
                this.m_TC = _TC.m_TC;
                this.m_Date = _TC.m_Date;
                this.m_Frame = _TC.m_Frame;
                this.m_VideoFormat = _TC.m_VideoFormat;
                this.m_Type = _TC.m_Type;
                this.m_Std = _TC.m_Std;
                this.m_Parity = _TC.m_Parity;
                this.m_WasChanged = _TC.m_WasChanged;
                // The source's sign is not copied; the result is always non-negative.
                this.m_Negative = false;
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Retourne la Date du TimeCode
    /// </summary>
    /// <returns></returns>
    public System.DateTime ToDateTime()
    {
        return m_Date;
    }

    /// <summary>
    /// Règle la date et la parité du TimeCode
    /// </summary>
    /// <param name="_DateTime"></param>
    /// <param name="_Parity"></param>
    public void SetDateTime(System.DateTime _DateTime, uint _Frame, Boolean _Parity)
    {
        try
        {
            this.m_Date = _DateTime;
            this.m_Frame = _Frame;
            this.m_Parity = _Parity;
            RefreshInternalTC();
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Règle la date du TimeCode de manière à conserver l'heure courante.
    /// Utilisé pour les LTC par le LSM (conservation de l'heure, et changement de date)
    /// </summary>
    /// <param name="_DateTime"></param>
    public void SetDate(DateTime _DateTime)
    {
        // Rebuilds m_TC for the new day while keeping the current time label, frame and parity.
        this.SetDateTime((uint)_DateTime.Year, (uint)_DateTime.Month, (uint)_DateTime.Day,
                          (uint)this.Hour, (uint)this.Minute, (uint)this.Second, this.Frame, this.Parity);
    }

    /// <summary>
    /// Règle l'année, le mois et le jour du TimeCode en paramètres d'entrée de la méthode
    /// </summary>
    /// <param name="_Year"></param>
    /// <param name="_Day"></param>
    /// <param name="_Month"></param>
    public void SetDate(uint _Year, uint _Month, uint _Day)
    {
        SetDateTime(_Year, _Month, _Day,
                          (uint)this.Hour, (uint)this.Minute, (uint)this.Second, this.Frame, this.Parity);
    }

    /// <summary>
    /// Règle la date et heure à la vidéo PAL, et la parité du TimeCode
    /// </summary>
    /// <param name="_Hour"></param>
    /// <param name="_Minute"></param>
    /// <param name="_Second"></param>
    /// <param name="_Frame"></param>
    /// <param name="_Parity"></param>
    public void SetDateTime(uint _Hour, uint _Minute, uint _Second, uint _Frame, Boolean _Parity)
    {
        // When no date is given, the day is 1970-01-01, so m_TC holds only the time of day.
        SetDateTime(1970, 1, 1, _Hour, _Minute, _Second, _Frame, _Parity);
    }

    /// <summary>
    /// Description: Règle la date et l'heure du TimeCode
    /// Inputs:  DateTime, uint (Frame), booléen (Parity),
    /// Outputs: Aucune
    /// </summary>
    /// <param name="_DateTime"></param>
    /// <param name="_Frame"></param>
    /// <param name="_Parity"></param>
    public void SetDateTime(uint _Year, uint _Month, uint _Day, uint _Hour, uint _Minute, uint _Second, uint _Frame, Boolean _Parity)
    {
        DateTime _TempDate = DateTime.MinValue;

        try
        {
            // Only one overflowing minute is carried. Seconds 60..119 are folded into the next
            // minute, and larger values or a minute that becomes 60 make DateTime throw, which is
            // caught and logged with nothing changed.
            if (_Second > 59)
            {
                _Minute += 1;
                _Second -= 60;
            }
            _TempDate = new DateTime(System.Convert.ToInt32(_Year), System.Convert.ToInt32(_Month), System.Convert.ToInt32(_Day), System.Convert.ToInt32(_Hour), System.Convert.ToInt32(_Minute), System.Convert.ToInt32(_Second), 00);
            SetDateTime(_TempDate, _Frame, _Parity);
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Description: Ajouter un jour au timecode.
    /// </summary>
    /// <param name="_Day"></param>
    public void AddDay(ulong _Day)
    {
        try
        {
            // m_Date and m_TC both move by _Day days.
            m_Date = m_Date.AddDays(_Day);
            m_TC += _Day * 51788160000;
            this.m_WasChanged = true;
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Description: Ajoute le nombre d'heures passé en paramètres au TimeCode visé
    /// inputs: uint
    /// outputs: aucun
    /// </summary>
    /// <param name="_Hour"></param>
    public void AddHour(ulong _Hour)
    {
        try
        {
            // Adds in units and then re-derives the label, so day boundaries roll over into the
            // date.
            m_TC += _Hour * 2157840000;
            this.RefreshInternalDateTime();

        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Description: Ajoute le nombre de minutes passé en paramètres au TimeCode visé
    /// inputs: UInt16
    /// outputs: aucun
    /// </summary>
    public void AddMinute(ulong _Minute)
    {
        try
        {
            m_TC += _Minute * 35964000;
            this.RefreshInternalDateTime();

        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    public void AddSecond(ulong _Second)
    {
        try
        {
            m_TC += 599400 * _Second;
            RefreshInternalDateTime();

        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    public void SubDay(ulong _Day)
    {
        try
        {
            // Strictly greater than: subtracting exactly the current value is refused, and so are
            // larger amounts, which avoids unsigned wrap-around.
            if (m_TC > _Day * 51788160000)
            {
                m_Date = m_Date.Subtract(TimeSpan.FromDays(_Day));
                m_TC -= _Day * 51788160000;
                this.m_WasChanged = true;
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Description: Soustraire le nombre d'heures passé en paramètres au TimeCode visé
    /// inputs: uint
    /// outputs: aucun
    /// </summary>
    /// <param name="_Hour"></param>
    public void SubHour(ulong _Hour)
    {
        try
        {
            // 599400*3600 equals 2157840000, the same amount that is subtracted below.
            if (this.m_TC > _Hour * 599400 * 3600)
            {
                this.m_TC -= _Hour * 2157840000;
                this.RefreshInternalDateTime();
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Description : Soustraire le nombre de minutes passé en paramètres au TimeCode visé
    /// inputs: UInt16
    /// outputs: aucun
    /// </summary>
    public void SubMinute(ulong _Minute)
    {
        try
        {
            if (m_TC > _Minute * 599400 * 60)
            {
                m_TC -= _Minute * 35964000;
                this.RefreshInternalDateTime();
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    public void SubSecond(ulong _Second)
    {
        try
        {
            // The guard rejects results of zero or less, so m_TC never wraps below zero here.
            if (this.m_TC > (599400 * _Second))
            {
                this.m_TC -= 599400 * _Second;
                RefreshInternalDateTime();
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }
    /// <summary>
    /// Positionne le statut négatif du TimeCode courant.
    /// </summary>
    /// <param name="_negative">Vrai si le TimeCode est negatif.</param>
    public void SetNegative(bool _negative)
    {
        m_Negative = _negative;
    }

    /// <summary>
    /// Positionne la valeur de l'attribut m_TC
    /// </summary>
    /// <param name="_Units"></param>
    public void SetUnits(ulong _Units)
    {
        try
        {
            // Values above 2^52 - 1 are ignored silently and the current value is kept. This bound
            // matches the 52 bits that ToByte keeps.
            if (_Units <= 4503599627370495)
            {
                this.InitClass(_Units, this.m_VideoFormat, this.m_Type);
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Change la parité du TimeCode courant.
    /// </summary>
    /// <param name="p"></param>
    public void SetParity(bool p)
    {
        m_Parity = p;
        // The units are rebuilt from the current label, so flipping parity moves the value by one
        // field.
        RefreshInternalTC();
    }

    /// <summary>
    /// Equivalent du ToString en TimeCode
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        string Result = "";

        try
        {
            if (this.IsNull())
            {
                // Zero is shown as midnight without parity, using ';' for drop frame as the
                // separator before frames.
                Result = "00:00:00" + (this.IsDrop() ? ";" : ":") + "00";
            }
            else
            {
                Result = this.Hour.ToString("00") + ":" +
                         this.Minute.ToString("00") + ":" +
                         this.Second.ToString("00") + (this.IsDrop()? ";" : ":") +
                         this.Frame.ToString("00");

                //Si la parité est à 1
                if (this.m_Parity)
                {
                    Result += ".";
                }
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }

    /// <summary>
    /// Equivalent du ToString en TimeCode
    /// </summary>
    /// <returns></returns>
    public string ToStringWithDays()
    {
        string Result = "";

        try
        {
            if (this.IsNull())
            {
                Result = "00:00:00" + (this.IsDrop() ? ";" : ":") + "00";
            }
            else
            {
                // LongHour counts hours from 1970-01-01, so values of 24 or more add a 3-digit day
                // prefix. Example: 50 hours gives "002d".
                if (this.LongHour >= 24)
                    Result = (this.LongHour / 24).ToString("000") + "d";

                Result += this.Hour.ToString("00") + ":" +
                    this.Minute.ToString("00") + ":" +
                    this.Second.ToString("00") + (this.IsDrop() ? ";" : ":") +
                    this.Frame.ToString("00");

                //Si la parité est à 1
                if (this.m_Parity)
                {
                    Result += ".";
                }
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }


    /// <summary>
    /// Description:Transforme le TimeCode en string pour l'affichage à la AirBox (sans : et . pour les différentiers)
    /// inputs: aucun
    /// outputs: le string correspondant au TimeCode.
    /// </summary>
    /// <returns></returns>
    public string ToStringMask()
    {
        string Result = "";

        try
        {
            // A zero value is masked as dashes rather than printed as 00000000.
            if (this.m_TC == 00)
            {
                Result = "--------";
            }
            else
            {
                Result = this.Hour.ToString("00") +
                         this.Minute.ToString("00") +
                         this.Second.ToString("00") +
                         this.m_Frame.ToString("00");

                //Si la parité est à 1
                if (this.m_Parity)
                {
                    Result += ".";
                }
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }

    /// <summary>
    /// Description:Transforme le TimeCode en string pour l'affichage son temps de durée.
    /// inputs: aucun
    /// outputs: le string correspondant au TimeCode pour la durée.
    /// </summary>
    /// <returns></returns>
    public string ToLongDurationString()
    {
        string Result = "";

        try
        {
            if (this.m_TC == 00)
            {
                Result = "--:--:--";
            }
            else if (LongHour < 99)
            {
                // Durations of 3 to 98 hours drop the seconds. Durations of 99 hours or more use
                // the 3-digit hour branch.
                if (LongHour > 2)
                    Result = this.LongHour.ToString("00") + "h" + this.Minute.ToString("00");
                else
                    Result = this.LongHour.ToString("00") + "h" + this.Minute.ToString("00") + "m" + this.Second.ToString("00");
            }
            else if (LongHour > 2)
            {
                Result = this.LongHour.ToString("000") + "h";
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }

    public string ToDayHourMinuteString()
    {
        string Result = "";

        try
        {
            if (IsNull())
            {
                Result = "N.A.";
            }
            else if (LongHour >= 24)
            {
                // Example: 50 hours gives "2j02h00".
                Result = (LongHour / 24).ToString() + "j" + this.Hour.ToString("00") + "h" + this.Minute.ToString("00");
            }
            else
            {
                Result = this.Hour.ToString("00") + "h" + this.Minute.ToString("00");
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }

    /// <summary>
    /// Description: Transforme le TimeCode au format long (ex 23:12:42:10)
    /// inputs: aucun
    /// outputs: le string correspondant au TimeCode.
    /// </summary>
    /// <returns></returns>
    public string ToLongString()
    {
        string Result = "";

        try
        {
            if (m_TC == 00)
            {
                Result = "--:--:--:--" + (this.IsDrop() ? ";" : ":") + "--";
            }
            else
            {
                // Day is the day of the month, not the number of elapsed days.
                Result = this.Day.ToString("00") + ":" +
                         this.Hour.ToString("00") + ":" +
                         this.Minute.ToString("00") + ":" +
                         this.Second.ToString("00") + (this.IsDrop() ? ";" : ":") +
                         this.Frame.ToString("00") + (this.m_Parity ? "." : "");
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }


    /// <summary>
    /// Formate le TC en heures et minutes si le temps est inférieur à 99h,
    /// sinon en heures seules sur 3 digits.
    /// La fonction retourne N.A. si il ne possède pas de durée.
    /// </summary>
    public string ToLongHourString()
    {
        string Result = "";

        try
        {
            if (IsNull())
            {
                //Si la durée n'est pas définie.
                Result = "N.A.";
            }
            else if (LongHour < 99)
            {
                //Sous 99 heures le TC est affiché en heures et minutes.
                Result = LongHour.ToString("00") + "h" + Minute.ToString("00");
            }
            else
            {
                //A partir de 99 heures le TC est affiché en heures seules.
                Result = LongHour.ToString("000") + "h";
            }

        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }

    /// <summary>
    /// Description: Transforme le TimeCode en String sans parité
    /// inputs: aucun
    /// outputs: le string correspondant au TimeCode.
    /// </summary>
    /// <returns></returns>
    public string ToStringWithoutParity()
    {
        string Result = "";

        try
        {
            if (IsNull())
            {
                Result = "--:--:--" + (this.IsDrop() ? ";" : ":") + "--";
            }
            else
            {
                TimeSpan _ts = m_Date - Empty.ToDateTime();

                int hour = (int)_ts.TotalDays * 24 + this.Hour;

                // The hour is capped at 99 so the field stays two digits.
                if (hour > 99)
                    hour = 99;

                Result = hour.ToString("00") +
                     ":" +
                     this.Minute.ToString("00") +
                     ":" +
                     this.Second.ToString("00") + (this.IsDrop() ? ";" : ":") +
                     this.Frame.ToString("00");
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }


    /// <summary>
    /// Description: Transforme le TimeCode en String sans les fields (revient donc à afficher seulement .hh:mm:ss)
    /// inputs: aucun
    /// outputs: le string correspondant au TimeCode.
    /// </summary>
    /// <returns></returns>
    public string ToStringWithoutFrame()
    {
        string Result = "";

        try
        {
            if (IsNull())
            {
                Result = "--:--:--";
            }
            else
            {
                Result = this.Hour.ToString("00") +
                     ":" +
                     this.Minute.ToString("00") +
                     ":" +
                     this.Second.ToString("00");
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }

    /// <summary>
    /// Description: Transforme le TimeCode en String avec la date complete du TimeCode
    /// inputs: aucun
    /// outputs: le string correspondant au TimeCode.
    /// </summary>
    /// <returns></returns>
    public string ToStringWithDate()
    {
        string Result = "";

        try
        {
            // The year is printed without padding, and then the usual time code text follows.
            Result = this.m_Date.Year + "-" + this.m_Date.Month.ToString("00") + "-" + this.m_Date.Day.ToString("00") + " " + this.ToString();
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }

    public string ToCapacityWithoutFrame(Boolean _TwoDigits)
    {
        string Result = "";
        try
        {
            if (IsNull())
            {
                Result = "--:--:--";
            }
            else
            {
                int lHour = this.LongHour;
                // The hour is capped at 99 only when it is strictly above 100. LongHour counts
                // hours from 1970-01-01.
                if (_TwoDigits == true && lHour > 100)
                {
                    lHour = 99;
                }

                Result = lHour.ToString("00") +
                    ":" +
                    this.Minute.ToString("00") +
                    ":" +
                    this.Second.ToString("00");

            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }

    /// <summary>
    /// Méthode ToString pour les Capacités
    /// </summary>
    /// <returns></returns>
    public string ToCapacity(Boolean _TwoDigits)
    {
        string Result = "";
        try
        {
            if (IsNull())
            {
                Result = "--:--:--" + (this.IsDrop()? ";" : ":") + "--" + (this.Parity ? "." : "");
            }
            else
            {
                int lHour = this.Hour + this.Day * 24;
                if (_TwoDigits == true && lHour > 100)
                {
                    lHour = 99;
                }

                // lHour is computed but the text uses Hour, so the day count never appears.
                Result = this.Hour.ToString("00") +
                    ":" +
                    this.Minute.ToString("00") +
                    ":" +
                    this.Second.ToString("00") + (this.IsDrop() ? ";" : ":") +
                   this.Frame.ToString("00");

                //Si la parité est à 1
                if (this.m_Parity)
                {
                    Result += ".";
                }
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
        return Result;
    }

    /// <summary>
    /// Convert un temps en time code
    /// HH:mm:ss.ff
    /// </summary>
    /// <param name="_Value"></param>
    /// <returns></returns>
    public bool hhmmssff2tc(string _Value)
    {
        int frames = 0;
        int seconds = 0;
        int minutes = 0;
        int hour = 0;
        Boolean parity = false;
        bool Result = false;

        try
        {
            //Vérif si transformable string en tc
            if ((_Value[0] == ' ') || _Value[0] == '-')
            {
                return false;
            }


            //--------------------------------

            // Vérif valeurs
            //--------------------------------

            string Str = _Value;
            string sHours, sMins, sSecs, sFrames;
            int iHours, iMins, iSecs, iFrames;
            // A 5-character string with 's' at index 2 is the short "SSsFF" form, such as "12s05".
            // The hours and minutes of the current date are set to zero.
            if (Str.Length == 5 && (Str[2] == 's' || Str[2] == 'S'))
            {
                // SS'PP
                sSecs = Str.Substring(0, 2).Trim();
                if (sSecs == "--" || sSecs.Length != 2)
                {
                    return false;
                }
                iSecs = Convert.ToInt32(sSecs);
                if (iSecs < 0 || (iSecs > 59))
                {
                    return false;
                }
                seconds = iSecs;

                sFrames = Str.Substring(3, 2).Trim();
                if (sFrames == "--" || sFrames.Length != 2)
                {
                    return false;
                }
                iFrames = Convert.ToInt32(sFrames);

                if (this.VideoFormat == CIPRemoteConstants.LSM_Video.Std_Pal)
                {
                    if (iFrames < 0 || (iFrames > cintLastFrame))
                    {
                        return false;
                    }
                }
                else
                {
                    if (iFrames < 0 || (iFrames >= cintNSTCFrame / 2))
                    {
                        return false;
                    }
                }
                frames = iFrames;

                Result = true;
            }
            else
            {
                //Vérif si non complet
                int i;
                // The string is padded with spaces up to 12 characters. Any input of 11 characters
                // or fewer reaches length 12 here.
                for (i = 0; i <= (11 - Str.Length); i++)
                {
                    Str += " ";
                }

                // ' ' et '-' remplacés par '0'
                if (Str.IndexOf(" ") >= 1)
                {
                    // Only spaces after index 0 trigger the replacement, because a leading space
                    // or '-' was already rejected above.
                    Str = Str.Replace(" ", "0");
                }
                if (Str.IndexOf("-") >= 1)
                {
                    Str = Str.Replace("-", "0");
                }

                // Enlevé 0 ou '!' si 12 caractères mis
                if (Str.Length == 12)
                {
                    // A trailing '!' or '0' in position 11 means "no parity" and is removed,
                    // giving the 11-character form.
                    if (Str[11] == '!' || Str[11] == '0')
                    {
                        Str = Str.Substring(0, 11);
                    }
                }

                // Parité vérif si 12 caractères
                if (Str.Length == 12)
                {
                    // Any other 12th character apart from '.' or ',' rejects the input.
                    if (Str[11] != '.' && Str[11] != ',')
                    {
                        return false;
                    }
                }

                // Vérif si nombre de caractère > 12 ou inférieur à 11
                if (Str.Length < 11 || Str.Length > 12)
                {
                    return false;
                }

                //Vérif format
                if (this.VideoFormat == CIPRemoteConstants.LSM_Video.Std_Pal ||
                    this.VideoFormat == CIPRemoteConstants.LSM_Video.Std_Ntsc)
                {
                    if (Str[2] != ':' || Str[5] != ':' || Str[8] != ':')
                    {
                        return false;
                    }
                }
                else if (this.VideoFormat == CIPRemoteConstants.LSM_Video.Std_Ntsc_Drop)
                {
                    // Drop frame requires ';' before the frames. PAL and NTSC require ':'.
                    if (Str[2] != ':' || Str[5] != ':' || Str[8] != ';')
                    {
                        return false;
                    }
                }

                // Heures
                sHours = Str.Substring(0, 2).Trim();
                if (sHours == "--" || sHours.Length != 2)
                {
                    return false;
                }
                iHours = Convert.ToInt32(sHours);
                if ((iHours < 0) || (iHours > 23))
                {
                    return false;
                }
                hour = iHours;

                // Minutes
                sMins = Str.Substring(3, 2).Trim();
                if (sMins == "--" || sMins.Length != 2)
                {
                    return false;
                }
                iMins = Convert.ToInt32(sMins);
                if ((iMins < 0) || (iMins > 59))
                {
                    return false;
                }
                minutes = iMins;

                // Secondes
                sSecs = Str.Substring(6, 2).Trim();
                if (sSecs == "--" || sSecs.Length != 2)
                {
                    return false;
                }
                iSecs = Convert.ToInt32(sSecs);
                if ((iSecs < 0) || (iSecs > 59))
                {
                    return false;
                }
                seconds = iSecs;

                // Frames
                sFrames = Str.Substring(9, 2).Trim();
                if (sFrames == "--" || sFrames.Length != 2)
                {
                    return false;
                }
                iFrames = Convert.ToInt32(sFrames);

                if (this.VideoFormat == CIPRemoteConstants.LSM_Video.Std_Pal)
                {
                    if (iFrames < 0 || (iFrames > cintLastFrame))
                    {
                        return false;
                    }
                }
                else
                {
                    if (iFrames < 0 || (iFrames >= cintNSTCFrame / 2))
                    {
                        return false;
                    }
                }
                frames = iFrames;

                // Parité
                if (Str.Length == 12)
                {
                    if (Str[11] == '.' || Str[11] == ',')
                    {
                        parity = true;
                    }
                    else
                    {
                        parity = false;
                    }
                }

                Result = true;
            }
        }
        catch
        {
            // If parsing throws, the fields are reset to zero and false is returned without
            // applying them.
            hour = 00;
            minutes = 00;
            seconds = 00;
            frames = 00;
            parity = false;
            return false;
        }

        try
        {
            // This runs only after a successful parse. The current date is kept and only the
            // time label changes.
            m_Date = new DateTime(m_Date.Year, m_Date.Month, m_Date.Day, hour, minutes, seconds);
            m_Frame = Convert.ToUInt32(frames);
            m_Parity = parity;
            RefreshInternalTC();
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }

    /// <summary>
    /// Compare 2 TimeCode
    /// </summary>
    /// <param name="b">Le TimeCode</param>
    /// <returns></returns>
    public int CompareTo(TimeCode b)
    {
        // Only units are compared. The standard and the type are ignored.
        return System.Convert.ToInt32(m_TC.CompareTo(b.m_TC));
    }

    /// <summary>
    /// Incrémente la frame de +1 IRQ
    /// </summary>
    /// <param name="_Tc"></param>
    /// <returns></returns>
    public static TimeCode operator ++(TimeCode _Tc)
    {
        if (_Tc != null)
        {
            // A field is added in place. The operand is changed and returned, not copied.
            _Tc.m_TC += System.Convert.ToUInt64(TimeCode.UnitsPerFld[(byte)_Tc.m_Std]);
            _Tc.RefreshInternalDateTime();
        }

        return _Tc;
    }

    public static TimeCode operator --(TimeCode _Tc)
    {
        if (_Tc != null)
        {
            ulong step = TimeCode.UnitsPerFld[(byte)_Tc.m_Std];
            _Tc.m_TC = _Tc.m_TC > step ? _Tc.m_TC - step : 0;
            _Tc.RefreshInternalDateTime();
        }

        return _Tc;
    }

    public static TimeCode operator +(TimeCode _Tc, long _IRQ)
    {
        TimeCode Result = null;
        ulong _ResetTime = 0;

        if (_Tc != null)
        {
            long temp = System.Convert.ToInt64(_Tc.m_TC) + ((long)TimeCode.UnitsPerFld[(byte)_Tc.m_Std] * _IRQ);

            // Negative or zero results clamp to zero units instead of wrapping.
            if (temp > 0)
            {
                _ResetTime = System.Convert.ToUInt64(temp);
            }

            Result = new TimeCode(_ResetTime, _Tc.m_VideoFormat, _Tc.m_Type);
        }

        return Result;
    }

    public static TimeCode operator +(TimeCode _Tc, TimeCode _Tc2)
    {
        TimeCode Result = null;

        try
        {
            if ((_Tc != null) && (_Tc2 != null))
            {
                // Operands with different video formats give null instead of a sum.
                if (_Tc.VideoFormat == _Tc2.VideoFormat)
                {
                    Result = new TimeCode(_Tc.VideoFormat, _Tc.Type);
                    // SetUnits ignores sums above 2^52 - 1, and the result then stays at zero.
                    Result.SetUnits(_Tc.m_TC + _Tc2.m_TC);
                }
                else
                {
                    Result = null;
                }
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }

    public static TimeCode operator -(TimeCode _Tc, long _IRQ)
    {
        TimeCode Result = null;
        ulong _ResetTime = 0;

        if (_Tc != null)
        {
            long temp = System.Convert.ToInt64(_Tc.m_TC) - ((long)TimeCode.UnitsPerFld[(byte)_Tc.m_Std] * _IRQ);

            if (temp > 0)
            {
                _ResetTime = System.Convert.ToUInt64(temp);
            }

            Result = new TimeCode(_ResetTime, _Tc.m_VideoFormat, _Tc.m_Type);
        }

        return Result;
    }

    public static long operator -(TimeCode _Tc, TimeCode _Tc2)
    {
        long ReturnValue = 0;

        if ((_Tc != null) && (_Tc2 != null))
        {
            // Both operands are converted to fields with the left operand's standard. Integer
            // division happens before the subtraction, so sub-field remainders are dropped.
            ReturnValue = System.Convert.ToInt64(_Tc.m_TC / TimeCode.UnitsPerFld[(byte)_Tc.m_Std]) - System.Convert.ToInt64(_Tc2.m_TC / TimeCode.UnitsPerFld[(byte)_Tc.m_Std]);
        }

        return ReturnValue;
    }

    //the operators are overriden
    public static bool operator <(TimeCode _Tc, TimeCode _Tc2)
    {
        bool Result = false;
        if (_Tc2 != null)
        {
            // Null sorts before any non-null TimeCode, and null < null is false.
            if (_Tc == null || _Tc.m_TC < _Tc2.m_TC)
                Result = true;
        }

        return Result;
    }

    public static bool operator >(TimeCode _Tc, TimeCode _Tc2)
    {
        return (_Tc2 < _Tc);
    }

    public static bool operator <=(TimeCode _Tc, TimeCode _Tc2)
    {
        bool Result = false;

        // Null is <= anything, including null.
        if (_Tc == null)
        {
            Result = true;
        }
        else if (_Tc2 == null)
        {
            Result = false;
        }
        else
        {
            Result = _Tc.m_TC <= _Tc2.m_TC;
        }

        return Result;
    }

    public static bool operator >=(TimeCode _Tc, TimeCode _Tc2)
    {
        return (_Tc2 <= _Tc);
    }

    public static bool operator ==(TimeCode _Tc, TimeCode _Tc2)
    {
        // Equality compares units only, with both null counting as equal.
        return !(_Tc != _Tc2);
    }

    public override bool Equals(object obj)
    {
        TimeCode tc = obj as TimeCode;
        if ((object)tc == null)
            return false;

        // base.Equals is reference equality, so this is true only when obj is this same instance.
        return base.Equals(obj) && this == tc;
    }

    public static bool operator !=(TimeCode _Tc, TimeCode _Tc2)
    {
        bool Result = false;

        if ((object)_Tc == null)
        {
            // The casts to object avoid calling this operator again.
            Result = !((object)_Tc2 == null);
        }
        else if ((object)_Tc2 == null)
        {
            Result = true;
        }
        else
        {
            Result = _Tc.m_TC != _Tc2.m_TC;
        }

        return Result;
    }

    /// <summary>
    /// Retourne un TimeCode en PAL avec la valeur _units.
    /// </summary>
    /// <param name="_units"></param>
    /// <returns></returns>
    public static TimeCode CreateFromUnits(ulong _units)
    {
        TimeCode Result = new TimeCode();
        Result.SetUnits(_units);
        return Result;
    }

    /// <summary>
    /// Retourne un TimeCode en PAL avec la valeur _units.
    /// </summary>
    /// <param name="_units"></param>
    /// <param name="_negative"></param>
    /// <returns></returns>
    public static TimeCode CreateFromUnits(ulong _units, bool _negative)
    {
        TimeCode Result = new TimeCode();
        Result.SetUnits(_units);
        Result.SetNegative(_negative);
        return Result;
    }

    /// <summary>
    /// Retourne un TimeCode avec la valeur _units.
    /// </summary>
    /// <param name="_units"></param>
    /// <param name="_VideoFormat">Format Vidéo</param>
    /// <returns></returns>
    public static TimeCode CreateFromUnits(ulong _units, byte _VideoFormat)
    {
        TimeCode Result = new TimeCode(_VideoFormat);
        Result.SetUnits(_units);
        return Result;
    }

    /// <summary>
    /// Retourne un TimeCode avec la valeur _units.
    /// </summary>
    /// <param name="_units">Durée en unité.</param>
    /// <param name="_VideoFormat">Format Vidéo</param>
    /// <param name="_negative"></param>
    /// <returns></returns>
    public static TimeCode CreateFromUnits(ulong _units, bool _negative, byte _VideoFormat)
    {
        TimeCode Result = new TimeCode(_VideoFormat);
        Result.SetUnits(_units);
        Result.SetNegative(_negative);
        return Result;
    }

    /// <summary>
    /// Retourne la différence entre _a et _b
    /// </summary>
    /// <param name="_a"></param>
    /// <param name="_b"></param>
    /// <returns></returns>
    public static TimeCode SubTimeCode(TimeCode _a, TimeCode _b)
    {
        TimeCode newTimeCode = new TimeCode(_b);
        // Subtraction is addition of _b with its sign flipped. _b itself is copied, not changed.
        newTimeCode.SetNegative(!_b.Negative);
        return AddTimeCode(_a, newTimeCode);
    }

    /// <summary>
    /// Retourne la différence entre _a et _units
    /// </summary>
    /// <param name="_a"></param>
    /// <param name="_units"></param>
    /// <returns></returns>
    public static TimeCode SubTimeCode(TimeCode _a, ulong _units)
    {
        TimeCode newTimeCode = new TimeCode(_a.VideoFormat);
        newTimeCode.SetUnits(_units);
        newTimeCode.SetNegative(true);
        return AddTimeCode(_a, newTimeCode);
    }

    /// <summary>
    /// Retourne l'accumulation entre _a et _b
    /// </summary>
    /// <param name="_a"></param>
    /// <param name="_b"></param>
    /// <returns></returns>
    public static TimeCode AddTimeCode(TimeCode _a, TimeCode _b)
    {
        TimeCode result = new TimeCode(_a.VideoFormat);

        if (!_a.Negative && !_b.Negative)
        {
            result.SetUnits(_a.Units + _b.Units);
            result.SetNegative(false);
        }
        else if (!_a.Negative && _b.Negative)
        {
            // The magnitudes are compared to choose the sign. Example: 3 units plus -5 units gives
            // -2.
            if (_b.Units > _a.Units)
            {
                result.SetUnits(_b.Units - _a.Units);
                result.SetNegative(true);
            }
            else
            {
                result.SetUnits(_a.Units - _b.Units);
                result.SetNegative(false);
            }
        }
        else if (_a.Negative && !_b.Negative)
        {
            // The mixed-sign case is handled once by swapping the operands.
            return AddTimeCode(_b, _a);
        }
        else if (_a.Negative && _b.Negative)
        {
            result.SetUnits(_a.Units + _b.Units);
            result.SetNegative(true);
        }

        return result;
    }

    /// <summary>
    /// Retourne l'accumulation entre _a et _units
    /// </summary>
    /// <param name="_a"></param>
    /// <param name="_units"></param>
    /// <returns></returns>
    public static TimeCode AddTimeCode(TimeCode _a, ulong _units)
    {
        TimeCode result = new TimeCode(_a.VideoFormat);
        result.SetUnits(_units);
        result.SetNegative(false);
        return AddTimeCode(_a, result);
    }

    /// <summary>
    /// Retourne l'accumulation entre _a et _units
    /// </summary>
    /// <param name="_a"></param>
    /// <param name="_units"></param>
    /// <returns></returns>
    public static TimeCode AddTimeCode(TimeCode _a, long _units)
    {
        TimeCode result = new TimeCode(_a.VideoFormat);
        // Math.Abs throws for long.MinValue. Any other value gives a sign and magnitude pair.
        result.SetUnits((UInt64)(Math.Abs(_units)));
        result.SetNegative(_units < 0);
        return AddTimeCode(_a, result);
    }

    /// <summary>
    /// Description: Retourner la différence entre deux TC
    /// Inputs: les 2 TC
    /// Outputs: le TC de la différence (le plus grand - le plus petit)
    /// </summary>
    /// <param name="_Tc"></param>
    /// <param name="_Tc2"></param>
    /// <returns></returns>
    public static TimeCode GetDuration(TimeCode _Tc, TimeCode _Tc2)
    {
        TimeCode Result = null;

        try
        {
            if (_Tc.m_Std == _Tc2.m_Std)
            {
                // Always the larger minus the smaller, so the unsigned subtraction cannot wrap.
                // Different standards give null.
                if (_Tc > _Tc2)
                {
                    Result = new TimeCode(System.Convert.ToUInt64(_Tc.m_TC - _Tc2.m_TC), _Tc.VideoFormat, _Tc.Type);
                }
                else
                {
                    Result = new TimeCode(System.Convert.ToUInt64(_Tc2.m_TC - _Tc.m_TC), _Tc.VideoFormat, _Tc.Type);
                }
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }

    /// <summary>
    /// Description: Retourner le nombre de fields dans _Format (_Format = TimeCode._StdPAL ou TimeCode._StdNTSC)
    /// </summary>
    /// <param name="_Format"></param>
    /// <returns></returns>
    public static uint GetFrameInADay(byte _Format)
    {
        uint Result = 0;
        try
        {
            TimeCode TempoTimeCode = new TimeCode(_Format);
            // Going one field back from midnight of 1970-01-02 gives the last field of day 1, and
            // adding 1 gives the field count. Example: PAL gives 4320000.
            TempoTimeCode.SetDateTime(1970, 1, 2, 0, 0, 0, 0, false);
            TempoTimeCode--;
            Result = TempoTimeCode.ToIRQ() + 1;
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
        return Result;
    }

    /// <summary>
    /// Transformer un string dans un format donné au TimeCode
    /// </summary>
    /// <param name="_Value"></param>
    /// <param name="_Video"></param>
    /// <returns></returns>
    public static Int16 TransformStringToField(string _Value, byte _Video)
    {
        Int16 Result = 0;

        try
        {
            // Any input not exactly 5 characters is treated as "00s00".
            if (_Value.Length != 5)
            {
                _Value = "00s00";
            }

            Int16 wSecond = Convert.ToInt16(_Value.Substring(0, 2));
            UInt16 wFrame = Convert.ToUInt16(_Value.Substring(3, 2));

            if (_Video == (byte)CIPRemoteConstants.LSM_Video.Std_Pal)
            {
                // PAL frames above 24 are clamped to 24. Other standards are not clamped.
                if (wFrame > cintLastFrame)
                {
                    wFrame = (UInt16)cintLastFrame;
                }
            }

            DateTime timetemp = new DateTime(1970, 1, 1, 0, 0, wSecond, 0);
            TimeCode TempoTCode = new TimeCode(timetemp, (UInt32)wFrame, false, _Video, TimeCode.DefaultTCType);
            // This throws on overflow of Int16 and then returns 0. Short second/frame values stay
            // well within range.
            Result = Convert.ToInt16(TempoTCode.ToIRQ());
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(43, ex);
        }
        return Result;
    }

    /// <summary>
    /// Description: Transformer un TC en field dans un string
    /// Inputs: _TC, _Video
    /// Outputs: Result
    /// </summary>
    /// <param name="_TC"></param>
    /// <param name="_Video"></param>
    /// <returns></returns>
    public static String TransformFieldTransitionToString(int _TC, byte _Video)
    {
        string Result = "00s00";

        try
        {
            if (_TC >= 0)
            {
                TimeCode _TCTemp = new TimeCode(_Video);
                // The field index is wrapped to one day and then shown as seconds plus frames.
                // Hours and minutes are dropped.
                _TCTemp.InitByIRQ((UInt32)_TC);
                Result = _TCTemp.Second.ToString("00") + "s" + _TCTemp.Frame.ToString("00");
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(43, ex);
        }

        return Result;
    }

    /// <summary>
    /// Convertir une chaine de caractère en un timecode. Si la conversion ne s'est pas bien déroulée et que le standard est en auto il prendra automatique le meilleur de nstc ou pal.
    /// </summary>
    /// <param name="_val">La chaine de caractère"</param>
    /// <param name="_timeCode">Le timecode généré</param>
    /// <param name="_standardVideo">Le standard du timecode. Si le standard est renseigné par défaut, laisser cette valeur à 0.</param>
    /// <returns>True en cas de sucess. False sinon.</returns>
    public bool GetTcValue(string _val, out TimeCode _timeCode, ref byte _standardVideo)
    {
        bool bReturn = false;

        _timeCode = Empty;

        try
        {
            // A caller value of 0 means "detect". The standard is then always overwritten from the
            // text below.
            if (_standardVideo == 0)
            {
                _standardVideo = (byte)CIPRemoteConstants.LSM_Video.Std_Pal;
            }

            string[] data;

            // le timecode peut etre un :ff ou un ;ff
            if (_val.IndexOf(';') >= 0)
            {
                // A ';' anywhere means drop frame, and both ':' and ';' act as separators.
                _standardVideo = (byte)CIPRemoteConstants.LSM_Video.Std_Ntsc_Drop;
                data = new string[2];
                data[0] = ":";
                data[1] = ";";
            }
            else
            {
                _standardVideo = (byte)CIPRemoteConstants.LSM_Video.Std_Pal;
                data = new string[1];
                data[0] = ":";
            }

            try
            {
                string[] inputData = _val.Split(data, StringSplitOptions.None);

                bool paritybit = false;
                // ff peut etre egal a 30.parity donc on travail dans ce cas autrement
                if (inputData[3].Length == 3 && inputData[3][2] == '.')
                {
                    paritybit = true;
                    inputData[3] = inputData[3].Remove(2, 1);
                }

                uint hours = Convert.ToUInt32(inputData[0]);
                uint minutes = Convert.ToUInt32(inputData[1]);
                uint secondes = Convert.ToUInt32(inputData[2]);
                uint frames = Convert.ToUInt32(inputData[3]);

                // si on a des valeurs non authorises, on sort
                if (hours > 23 || minutes > 59 || secondes > 59 || frames > 29)
                {
                    bReturn = false;
                }
                else
                {
                    // en PAL les frames vont de 0 à 24. Au-delà, c'est du NTSC
                    if (frames > 24 && _standardVideo == (byte)CIPRemoteConstants.LSM_Video.Std_Pal)
                    {
                        _standardVideo = (byte)CIPRemoteConstants.LSM_Video.Std_Ntsc;
                    }

                    _timeCode = new TimeCode(_standardVideo);
                    // The date is fixed at 1970-01-01, so the parsed value holds only the time of
                    // day.
                    _timeCode.SetDateTime(hours, minutes, secondes, frames, paritybit);
                    bReturn = true;
                }
            }
            catch  //si une erreur quelconque.
            {
                bReturn = false; // valeur entree pas exploitable
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return bReturn;
    }
    #endregion

    #region Méthodes privées

    #region Méthodes de conversion interne d'un standard en système et vice versa
    /// <summary>
    /// Convertit un système vidéo en standard TimeCode
    /// </summary>
    /// <param name="_VideoFormat">Système vidéo</param>
    /// <returns>Standard TimeCode du standard vidéo passé en paramètre</returns>
    private TC_STD GetStdByVideoFormat(CIPRemoteConstants.LSM_Video _VideoFormat)
    {
        // Any format other than the three listed maps to PAL.
        TC_STD Result = TC_STD.TC_STD_PAL;

        try
        {
            switch (_VideoFormat)
            {
                case CIPRemoteConstants.LSM_Video.Std_Ntsc:
                    Result = TC_STD.TC_STD_NTSC_NODROP;
                    break;
                case CIPRemoteConstants.LSM_Video.Std_Ntsc_Drop:
                    Result = TC_STD.TC_STD_NTSC_DROP;
                    break;
                case CIPRemoteConstants.LSM_Video.Std_Pal:
                    Result = TC_STD.TC_STD_PAL;
                    break;
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }
    /// <summary>
    /// Convertit un standard TimeCode en système vidéo
    /// </summary>
    /// <param name="_Std">Standard TimeCode</param>
    /// <returns>Système vidéo du standard TimeCode passé en paramètre</returns>
    private CIPRemoteConstants.LSM_Video GetVideoFormatByStd(TC_STD _Std)
    {
        CIPRemoteConstants.LSM_Video Result = CIPRemoteConstants.LSM_Video.Std_Pal;

        try
        {
            switch (_Std)
            {
                case TC_STD.TC_STD_PAL:
                    Result = CIPRemoteConstants.LSM_Video.Std_Pal;
                    break;
                case TC_STD.TC_STD_NTSC_NODROP:
                    Result = CIPRemoteConstants.LSM_Video.Std_Ntsc;
                    break;
                case TC_STD.TC_STD_NTSC_DROP:
                    Result = CIPRemoteConstants.LSM_Video.Std_Ntsc_Drop;
                    break;
            }
            // The video format is returned as the matching value for the TC_STD, and this call
            // also re-derives the date fields from m_TC as a side effect.
            RefreshInternalDateTime();
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }
    #endregion

    #region Constructeurs internes

    /// <summary>
    /// Initialise la classe
    /// </summary>
    /// <param name="_TC">Durée en units</param>
    /// <param name="_VideoFormat">Système vidéo</param>
    /// <param name="_Type">Type du TimeCode</param>
    private void InitClass(ulong _TC, byte _VideoFormat, CIPRemoteConstants.TC_TYPE _Type)
    {
        try
        {
            CIPRemoteConstants.LSM_Video _Sys = (CIPRemoteConstants.LSM_Video)0;
            // Only the low 3 bits of the byte are kept as the video format. Other bits in the byte
            // are ignored.
            _Sys = (CIPRemoteConstants.LSM_Video)(byte)(_VideoFormat & 7);
            InitClass(_TC, _Sys, _Type);
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Initialise la classe avec la valeur _TC
    /// </summary>
    /// <param name="_TC">Durée en units</param>
    /// <param name="_VideoFormat">Système vidéo</param>
    /// <param name="_Type">Type du TimeCode</param>
    private void InitClass(ulong _TC, CIPRemoteConstants.LSM_Video _VideoFormat, CIPRemoteConstants.TC_TYPE _Type)
    {
        try
        {
            m_TC = _TC;
            m_VideoFormat = _VideoFormat;
            m_Std = GetStdByVideoFormat(_VideoFormat);
            m_Type = _Type;
            m_Frame = 0;
            // The date is reset before RefreshInternalDateTime. If decoding fails, the date stays
            // at DateTime.MinValue.
            m_Date = DateTime.MinValue;
            m_Parity = false;
            RefreshInternalDateTime();
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Initialise la classe avec les valeurs demandées
    /// </summary>
    /// <param name="_DateTime">Date complete du TimeCode</param>
    /// <param name="_Frame">Numéro de la première image dans la seconde</param>
    /// <param name="_Parity">Parité du champ de la LTC</param>
    /// <param name="_VideoFormat">Système vidéo</param>
    /// <param name="_Type">Type de TimeCode</param>
    private void InitClass(System.DateTime _DateTime, uint _Frame, Boolean _Parity, byte _VideoFormat, CIPRemoteConstants.TC_TYPE _Type)
    {
        try
        {
            CIPRemoteConstants.LSM_Video _Sys = (CIPRemoteConstants.LSM_Video)0;
            // Same 3-bit mask as the unit-based InitClass.
            _Sys = (CIPRemoteConstants.LSM_Video)(byte)(_VideoFormat & 7);
            InitClass(_DateTime, _Frame, _Parity, _Sys, _Type);
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Initialise la classe avec les valeurs demandées
    /// </summary>
    /// <param name="_DateTime">Date complete du TimeCode</param>
    /// <param name="_Frame">Numéro de la première image dans la seconde</param>
    /// <param name="_Parity">Parité du champ de la LTC</param>
    /// <param name="_VideoFormat">Système vidéo</param>
    /// <param name="_Type">Type de TimeCode</param>
    private void InitClass(System.DateTime _DateTime, uint _Frame, Boolean _Parity, CIPRemoteConstants.LSM_Video _VideoFormat, CIPRemoteConstants.TC_TYPE _Type)
    {
        try
        {

            // m_TC is cleared and then rebuilt from the date, frame and parity by
            // RefreshInternalTC.
            m_TC = 0;
            m_VideoFormat = _VideoFormat;
            m_Std = GetStdByVideoFormat(_VideoFormat);
            m_Type = _Type;
            m_Frame = _Frame;
            m_Date = _DateTime;
            m_Parity = _Parity;
            RefreshInternalTC();

        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    #endregion

    #region Méthodes de gestion des attributs en fonction du type d'encodage ampère/units

    /// <summary>
    /// Description: Recalcule la valeur de l'attribut m_TC en fonction des attributs du timecode obsolètes. Le TC est donc réactualisé
    /// Inputs: Aucun
    /// Outputs: Aucun
    /// </summary>
    private void RefreshInternalTC()
    {
        uint _TempFrame = 0;
        UInt64 NumberDay = 0;

        try
        {
            // The field offset is rebuilt from the label at 2 fields per frame plus 1 for odd
            // parity. The switch is on m_VideoFormat, while the unit scaling below uses m_Std, so
            // the two must stay consistent.
            switch (m_VideoFormat)
            {
                case CIPRemoteConstants.LSM_Video.Std_Ntsc:
                    _TempFrame += System.Convert.ToUInt32(m_Date.Hour * TimeCode.FIELD_BY_H_NTSC_D);
                    _TempFrame += System.Convert.ToUInt32(m_Date.Minute * TimeCode.FIELD_BY_M_NTSC_D);
                    _TempFrame += System.Convert.ToUInt32(m_Date.Second * cintNSTCFrame);
                    _TempFrame += System.Convert.ToUInt32(m_Frame * 2);
                    _TempFrame += System.Convert.ToUInt32((m_Parity == true ? 1 : 0));
                    break;
                case CIPRemoteConstants.LSM_Video.Std_Ntsc_Drop:
                    /*
                     * Regle 1 : on retire x images au total. x = numero de la minute en dizaine
                     * Regle 2 : Ca fonctionne seulement 1 fois 
                    */
                    _TempFrame += System.Convert.ToUInt32(m_Date.Hour * TimeCode.FIELD_BY_H_NTSC);
                    _TempFrame += System.Convert.ToUInt32(m_Date.Minute * TimeCode.FIELD_BY_M_NTSC);
                    _TempFrame += System.Convert.ToUInt32(m_Date.Second * cintNSTCFrame);
                    _TempFrame += System.Convert.ToUInt32(m_Frame * 2);
                    _TempFrame += System.Convert.ToUInt32((m_Parity == true ? 1 : 0));
                    // Adds back 4 fields per tenth minute. FIELD_BY_M_NTSC already subtracts 4
                    // fields every minute, and tenth minutes keep all their labels. Example:
                    // minute 10 gives 10*3596 + 4 = 35964 fields.
                    _TempFrame += System.Convert.ToUInt32((m_Date.Minute / 10) * 4);
                    break;
                case CIPRemoteConstants.LSM_Video.Std_Pal:
                    _TempFrame += System.Convert.ToUInt32(m_Date.Hour * TimeCode.FIELD_BY_H_PAL);
                    _TempFrame += System.Convert.ToUInt32(m_Date.Minute * TimeCode.FIELD_BY_M_PAL);
                    _TempFrame += System.Convert.ToUInt32(m_Date.Second * cintPALFrame);
                    _TempFrame += System.Convert.ToUInt32(m_Frame * 2);
                    _TempFrame += System.Convert.ToUInt32(m_Parity == true ? 1 : 0);
                    break;
                default:
                    _TempFrame = 0;
                    break;
            }

            // The day count is taken from 1970-01-01, the same epoch that RefreshInternalDateTime
            // adds back. Dates before it give a negative span.
            System.TimeSpan numberOfDays = m_Date.Subtract(new System.DateTime(1970, 1, 1));

            NumberDay = (UInt64)numberOfDays.TotalDays;
            // Every standard maps one day to the same unit count: PAL 4320000*11988, NTSC drop
            // 5178816*10000 and NTSC 5184000*9990 all equal 51788160000. A unit value therefore
            // means the same instant whatever the standard. The day number comes from the date
            // relative to 1970-01-01.
            m_TC = NumberDay * 51788160000 + System.Convert.ToUInt64(_TempFrame * TimeCode.UnitsPerFld[(byte)m_Std]);
            this.m_WasChanged = true;
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Description: Recalcule les attributs du timecode obsolètes en fonction de la valeur de l'attribut m_TC
    /// Les attributs du TimeCode sont donc réactualisés
    /// Inputs: Aucun
    /// Outputs: Aucun
    /// </summary>
    private void RefreshInternalDateTime()
    {
        int _TempYear = 0;
        int _TempMonth = 0;
        int _TempDay = 0;
        int _TempHour = 0;
        int _TempMinute = 0;
        int _TempSecond = 0;
        int _TempFrame = 0;
        Boolean _TempParity = false;
        DateTime _TempDatetime = DateTime.MinValue;

        try
        {
            uint _IRQ = 0;
            // ToIRQ already reduces m_TC modulo one day, so only the time of day is decoded here;
            // the date comes from the whole-day quotient below.
            uint _TotalIRQ = ToIRQ();

            switch (m_VideoFormat)
            {
                case CIPRemoteConstants.LSM_Video.Std_Ntsc:
                    // NTSC non-drop uses a 24h day of 5184000 fields, with 60 fields per second
                    // and 3600 per minute.
                    _IRQ = _TotalIRQ % TimeCode.FIELD_BY_DAY_NTSC_D;
                    _TempHour = System.Convert.ToInt32(_IRQ / TimeCode.FIELD_BY_H_NTSC_D);
                    _IRQ -= System.Convert.ToUInt32(_TempHour * TimeCode.FIELD_BY_H_NTSC_D);
                    _TempMinute = System.Convert.ToInt32(_IRQ / TimeCode.FIELD_BY_M_NTSC_D);
                    _IRQ -= System.Convert.ToUInt32(_TempMinute * TimeCode.FIELD_BY_M_NTSC_D);
                    _TempSecond = System.Convert.ToInt32(_IRQ / 60);
                    // 60 fields per second in NTSC. What remains is the field within the second:
                    // odd means parity set, and half of it is the frame number.
                    _IRQ -= System.Convert.ToUInt32(_TempSecond * 60);
                    _TempParity = (_IRQ % 2 == 1 ? true : false);
                    _TempFrame = System.Convert.ToInt32(_IRQ / 2);
                    break;
                case CIPRemoteConstants.LSM_Video.Std_Ntsc_Drop:
                    /* Voir commentaire RefreshInternalTC */
                    uint _Distance = 0;
                    uint _Sum = 0;
                    _IRQ = _TotalIRQ % TimeCode.FIELD_BY_DAY_NTSC;
                    do
                    {
                        _Sum += _Distance;
                        // Drop-frame decode inverts the encoder by fixed-point iteration. Each
                        // full 3600-field label minute not on a tenth minute skips 4 field labels,
                        // so 4 fields are added per such minute until no new minute is crossed.
                        // Example: 3600 fields lands in minute 1, so 4 are added and 3604 decodes
                        // as 00:01:00;02.
                        _Distance = (_IRQ / (TimeCode.FIELD_BY_M_NTSC_D) - (_IRQ / (10 * TimeCode.FIELD_BY_M_NTSC_D))) - _Sum;
                        _IRQ += 4 * _Distance;
                    } while (_Distance != 0);

                    _TempHour = System.Convert.ToInt32(_IRQ / TimeCode.FIELD_BY_H_NTSC_D);
                    _IRQ -= System.Convert.ToUInt32(_TempHour * TimeCode.FIELD_BY_H_NTSC_D);
                    _TempMinute = System.Convert.ToInt32(_IRQ / TimeCode.FIELD_BY_M_NTSC_D);
                    _IRQ -= System.Convert.ToUInt32(_TempMinute * TimeCode.FIELD_BY_M_NTSC_D);
                    _TempSecond = System.Convert.ToInt32(_IRQ / 60);
                    _IRQ -= System.Convert.ToUInt32(_TempSecond * 60);
                    _TempParity = (_IRQ % 2 == 1 ? true : false);
                    _TempFrame = System.Convert.ToInt32(_IRQ / 2);
                    break;
                case CIPRemoteConstants.LSM_Video.Std_Pal:
                    // PAL uses 50 fields per second, 3000 per minute and 4320000 per day.
                    _IRQ = _TotalIRQ % TimeCode.FIELD_BY_DAY_PAL;
                    _TempHour = System.Convert.ToInt32(_IRQ / TimeCode.FIELD_BY_H_PAL);
                    _IRQ -= System.Convert.ToUInt32(_TempHour * TimeCode.FIELD_BY_H_PAL);
                    _TempMinute = System.Convert.ToInt32(_IRQ / TimeCode.FIELD_BY_M_PAL);
                    _IRQ -= System.Convert.ToUInt32(_TempMinute * TimeCode.FIELD_BY_M_PAL);
                    _TempSecond = System.Convert.ToInt32(_IRQ / 50);
                    // 50 fields per second in PAL. Example: 37 remaining fields gives frame 18
                    // with parity set.
                    _IRQ -= System.Convert.ToUInt32(_TempSecond * 50);
                    _TempParity = ((_IRQ % 2 == 1) ? true : false);
                    _TempFrame = System.Convert.ToInt32(_IRQ / 2);
                    break;

            }
            _TempDatetime = new DateTime(1970, 1, 1);
            // Whole days since 1970-01-01 are added as 86400 seconds each, which keeps the date in
            // step with UnitsPerDay.
            _TempDatetime = _TempDatetime.AddSeconds((m_TC / 51788160000) * 86400);

            _TempYear = _TempDatetime.Year;
            _TempMonth = _TempDatetime.Month;
            _TempDay = _TempDatetime.Day;


            // DateTime throws if the decoded hour, minute or second is out of range. The exception
            // is logged and all fields are left unchanged.
            m_Date = new DateTime(_TempYear, _TempMonth, _TempDay, _TempHour, _TempMinute, _TempSecond, 00);

            m_Frame = System.Convert.ToUInt32(_TempFrame);
            m_Parity = _TempParity;
            this.m_WasChanged = true;
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    /// <summary>
    /// Convertir un numéro d'image au corresponding TimeCode
    /// Ancien nom : InitIRQ
    /// </summary>
    /// <param name="_irq">Le numéro d'image</param>
    private void InitByIRQ(uint _irq)
    {
        int _TempHour = 0;
        int _TempMinute = 0;
        int _TempSecond = 0;
        uint _TempFrame = 0;
        Boolean _TempParity = false;
        uint _IRQ = 0;

        Boolean correctInit = true;

        try
        {
            // This switch uses m_Std, whereas RefreshInternalDateTime switches on m_VideoFormat.
            switch (m_Std)
            {
                case TC_STD.TC_STD_NTSC_DROP:
                    _IRQ = _irq % TimeCode.FIELD_BY_DAY_NTSC;
                    uint _Distance = 0;
                    uint _Sum = 0;
                    do
                    {
                        _Sum += _Distance;
                        // This is the same fixed-point iteration as in RefreshInternalDateTime. It
                        // turns a drop-frame field count into a label count by adding back 4
                        // fields for each skipped minute boundary, repeating until the total stops
                        // growing.
                        _Distance = (_IRQ / (TimeCode.FIELD_BY_M_NTSC_D) - (_IRQ / (10 * TimeCode.FIELD_BY_M_NTSC_D))) - _Sum;
                        _IRQ += 4 * _Distance;
                    } while (_Distance != 0);

                    _TempHour = System.Convert.ToInt32(_IRQ / TimeCode.FIELD_BY_H_NTSC_D);
                    _IRQ -= System.Convert.ToUInt32(_TempHour * TimeCode.FIELD_BY_H_NTSC_D);
                    _TempMinute = System.Convert.ToInt32(_IRQ / TimeCode.FIELD_BY_M_NTSC_D);
                    _IRQ -= System.Convert.ToUInt32(_TempMinute * TimeCode.FIELD_BY_M_NTSC_D);
                    _TempSecond = System.Convert.ToInt32(_IRQ / 60);
                    _IRQ -= System.Convert.ToUInt32(_TempSecond * 60);
                    _TempParity = (_IRQ % 2 == 1 ? true : false);
                    _TempFrame = System.Convert.ToUInt32(_IRQ / 2);
                    break;
                case TC_STD.TC_STD_NTSC_NODROP:
                    _IRQ = _irq % TimeCode.FIELD_BY_DAY_NTSC_D;
                    _TempHour = System.Convert.ToInt32(_IRQ / TimeCode.FIELD_BY_H_NTSC_D);
                    _IRQ -= System.Convert.ToUInt32(_TempHour * TimeCode.FIELD_BY_H_NTSC_D);
                    _TempMinute = System.Convert.ToInt32(_IRQ / TimeCode.FIELD_BY_M_NTSC_D);
                    _IRQ -= System.Convert.ToUInt32(_TempMinute * TimeCode.FIELD_BY_M_NTSC_D);
                    _TempSecond = System.Convert.ToInt32(_IRQ / 60);
                    _IRQ -= System.Convert.ToUInt32(_TempSecond * 60);
                    _TempParity = (_IRQ % 2 == 1 ? true : false);
                    _TempFrame = System.Convert.ToUInt32(_IRQ / 2);
                    break;
                case TC_STD.TC_STD_PAL:
                    _IRQ = _irq % TimeCode.FIELD_BY_DAY_PAL;
                    _TempHour = System.Convert.ToInt32(_IRQ / TimeCode.FIELD_BY_H_PAL);
                    _IRQ -= System.Convert.ToUInt32(_TempHour * TimeCode.FIELD_BY_H_PAL);
                    _TempMinute = System.Convert.ToInt32(_IRQ / TimeCode.FIELD_BY_M_PAL);
                    _IRQ -= System.Convert.ToUInt32(_TempMinute * TimeCode.FIELD_BY_M_PAL);
                    _TempSecond = System.Convert.ToInt32(_IRQ / 50);
                    _IRQ -= System.Convert.ToUInt32(_TempSecond * 50);
                    _TempParity = ((_IRQ % 2 == 1) ? true : false);
                    _TempFrame = System.Convert.ToUInt32(_IRQ / 2);
                    break;
                default:
                    correctInit = false;
                    break;
            }
            if (correctInit)
            {
                System.DateTime headerDate = new System.DateTime(1970, 1, 1);

                // _TempHour is always under 24 after the modulo, so AddDays adds 0 here. The hour
                // itself is added by AddHours.
                headerDate = headerDate.AddDays(_TempHour / 24);
                headerDate = headerDate.AddHours(_TempHour);
                headerDate = headerDate.AddMinutes(_TempMinute);
                headerDate = headerDate.AddSeconds(_TempSecond);
                // The result is always dated 1970-01-01. Only the time of day within one day is
                // kept.
                InitClass(headerDate, _TempFrame, _TempParity, this.m_VideoFormat, this.m_Type);
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
    }

    #endregion


    /// <summary>
    /// Transforme une classe TimeCode en byte[]
    /// </summary>
    /// <returns></returns>
    public byte[] ToByte()
    {
        byte[] Result = null;

        try
        {
            Result = CConvert.Converter.UInt64ToByteArray(m_TC);
            // The last two bytes are reshaped so that byte 7 holds only the standard in bits 6-7
            // and the type in bits 4-5, and byte 6 keeps only its low nibble. This leaves 52 bits
            // for the unit count.
            Result[7] = 0;
            Result[6] = System.Convert.ToByte((Result[6] & 0x0F));
            Result[7] |= System.Convert.ToByte(((byte)m_Std & 3) << 6);
            Result[7] |= System.Convert.ToByte(((byte)m_Type & 3) << 4);
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return Result;
    }
    /// <summary>
    /// Unknown formats fall back to PAL, in the same way as GetStdByVideoFormat.
    /// </summary>
    private static int GetVideoSysFromTimeCode(CIPRemoteConstants.LSM_Video tcvideoformat)
    {
        switch (tcvideoformat)
        {
            case CIPRemoteConstants.LSM_Video.Std_Ntsc_Drop: return (int)CIPRemoteConstants.TORBETOR_VIDEO_SYS.TORBETOR_VIDEO_NTSC_DROP;
            case CIPRemoteConstants.LSM_Video.Std_Ntsc: return (int)CIPRemoteConstants.TORBETOR_VIDEO_SYS.TORBETOR_VIDEO_NTSC;
            case CIPRemoteConstants.LSM_Video.Std_Pal: return (int)CIPRemoteConstants.TORBETOR_VIDEO_SYS.TORBETOR_VIDEO_PAL;
            default: return (int)CIPRemoteConstants.TORBETOR_VIDEO_SYS.TORBETOR_VIDEO_PAL;
        }
    }
    public static TimeCode CreateTimeCodeFromUInt64(UInt64 tc)
    {
        TimeCode Result = new TimeCode();

        // UInt64.MaxValue is treated as "no value" and produces an empty PAL TimeCode.
        if (tc != UInt64.MaxValue)
        {
            Result.FromByte(CConvert.Converter.UInt64ToByteArray(tc));
        }

        return Result;
    }

    public static UInt64 GetUInt64FromTimeCode(TimeCode tc)
    {
        return CTorbetorUtil.CConvert.Converter.ByteArrayToUInt64(tc.ToByte());
    }

    /// <summary>
    /// Convertit un tableau d'octets en TimeCode avec un offset à 0
    /// </summary>
    /// <param name="_ByteData"></param>
    /// <returns></returns>
    public int FromByte(params byte[] _ByteData)
    {
        return FromByte(0, _ByteData);
    }

    /// <summary>
    /// Convertit un tableau d'octets en TimeCode avec un offset donné
    /// </summary>
    /// <param name="_StartCounterSource"></param>
    /// <param name="_ByteData"></param>
    /// <returns></returns>
    public int FromByte(int _StartCounterSource, byte[] _ByteData)
    {
        byte[] TCData = new byte[8];
        int value = _StartCounterSource;

        try
        {
            // The standard and type are read from byte 7 before that byte is cleared below.
            // Reversing this order would lose them.
            m_Std = (TC_STD)((byte)((_ByteData[value + 7] & 0xC0) >> 6));
            m_Type = (CIPRemoteConstants.TC_TYPE)((byte)((_ByteData[value + 7] & 0x30) >> 4));

            for (int i = 0; i < 8; i++)
            {
                TCData[i] = _ByteData[value + i];
            }

            TCData[7] = 0; // masquage 2 firsts significant bits et '0000'
            TCData[6] = System.Convert.ToByte((TCData[6] & 0x0F));

            m_TC = CConvert.Converter.ByteArrayToUInt64(TCData);
            // InitClass resets the date, frame and parity from m_TC, so the value just read fully
            // defines the instance.
            InitClass(m_TC, GetVideoFormatByStd(m_Std), m_Type);

            // Returns the offset just past the 8 consumed bytes. On any failure it returns the
            // array length instead, so a caller looping over a buffer stops.
            value += 8;
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
            value = _ByteData.Length;
        }

        return value;
    }

    #region IEquatable
    public bool Equals(TimeCode other)
    {
        bool _Result = false;

        try
        {
            if ((object)other != null)
            {
                // Unlike ==, this also requires the same type and the same standard.
                _Result = other.m_TC == this.m_TC && other.m_Type == this.m_Type && other.m_Std == this.m_Std;
            }
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }

        return _Result;
    }
    #endregion

    public override int GetHashCode()
    {
        // The hash uses only the in-day field index. Equal values have equal hashes, but values
        // one day apart collide.
        return (int)this.ToIRQ();
    }

    #region Clone

    /// <summary>
    /// Retourner un TimeCode en Clone
    /// </summary>
    /// <returns>TimeCode en Clone</returns>
    public object Clone()
    {
        object clone = null;

        try
        {
            clone = new TimeCode(this);
        }
        catch (Exception ex)
        {
            CLog.Log.AddException(m_LogType, ex);
        }
        return clone;
    }
    #endregion

    #region Serialisation

    /// <summary>
    /// Serialize sous forme d'un UInt64 les informations du TC (la notion de jour est perdu.)
    /// </summary>
    /// <returns>un uint64 pret à etre seralisé</returns>
    public UInt64 SerializeUint64()
    {
        UInt64 Result = m_TC;

        // The two top bits are cleared and then reused for the standard: 10 means drop, 01 means
        // no-drop, 00 means PAL.
        Result &= 0x3FFFFFFFFFFFFFFF;
        switch (m_Std)
        {
            case TC_STD.TC_STD_NTSC_DROP:
                Result |= 0x8000000000000000;
                break;
            case TC_STD.TC_STD_NTSC_NODROP:
                Result |= 0x4000000000000000;
                break;
            case TC_STD.TC_STD_PAL:
                Result |= 0x0000000000000000;
                break;
            default:
                throw new Exception("Wrong TC_STD");
        }

        return Result;
    }

    /// <summary>
    /// Deserialize a UInt64 to populate information of the TC
    /// </summary>
    /// <param name="_Value">UInt 64 value to unserialize.</param>
    public void UnSerializeUInt64(UInt64 _Value)
    {
        // The two top bits hold the standard and are stripped from the units.
        m_TC = _Value & 0x3FFFFFFFFFFFFFFF;
        if ((_Value & 0x8000000000000000) != 0)
            SetVideoFormat(CIPRemoteConstants.LSM_Video.Std_Ntsc_Drop);
        else if ((_Value & 0x4000000000000000) != 0)
            SetVideoFormat(CIPRemoteConstants.LSM_Video.Std_Ntsc);
        else
            SetVideoFormat(CIPRemoteConstants.LSM_Video.Std_Pal);
        RefreshInternalDateTime();
    }
    #endregion
    #endregion
    public static readonly UInt32 FIELD_BY_H_PAL = 180000;
    public static readonly UInt32 FIELD_BY_H_NTSC = 215784;
    public static readonly UInt32 FIELD_BY_H_NTSC_D = 216000;

    public static readonly UInt32 FIELD_BY_M_PAL = 3000;
    public static readonly UInt32 FIELD_BY_M_NTSC = 3596;
    public static readonly UInt32 FIELD_BY_M_NTSC_D = 3600;


    public static readonly UInt32 FIELD_BY_DAY_PAL = 4320000;
    public static readonly UInt32 FIELD_BY_DAY_NTSC = 5178816;
    public static readonly UInt32 FIELD_BY_DAY_NTSC_D = 5184000;

    public static readonly UInt32 cintLastFrame = 24;
    public static readonly UInt32 cintPALFrame = 50;
    public static readonly UInt32 cintNSTCFrame = 60;
}
