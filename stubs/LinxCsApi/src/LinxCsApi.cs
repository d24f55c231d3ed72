// STAND-IN for the vendor LinX API (class LinxCsApi.LinxCsApi), which cannot be had here.
// Written from its callers (Lib.LinXApi, MultiReviewDiagnosticTools), with only the members they use:
// - timecode calls do the field arithmetic for real: ADD/SUB of a field count, DIFF of two timecodes,
//   for PAL (25 fps), NTSC (29.97 fps drop-frame) and NTSC_30 (30 fps), carrying the date across midnight;
// - LINX_DiscoverServer answers from a setting listing the servers on this machine: appSettings key
//   "LinxServers" (or environment variable LINX_SERVERS), entries "serial,name,mtpcIp,gbeIp,machines"
//   separated by ';', e.g. "1001,XT1,127.0.0.1,127.0.0.1,2": the first address of a server is its MTPC
//   address (MultiReviewDiagnosticTools reads it by SNMP), the second its GbE address (MultiReviewDiagnosticTools asks it by FTP for a live stream and
//   takes its multicast group from it);
// - the LINX_SetId* calls fill a LINX_ID; Initialize/Shutdown only keep a flag (no network).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Text;

namespace LinxCsApi
{
    public class LinxCsApi
    {
        public const uint LINX_NO_ERROR = 0;
        public const uint LINX_ERROR = 1;

        private static bool mInitialized_B;

        #region Structures

        public struct LINX_INITIALIZE_PARAM
        {
            public string pUserName_c;
            public string pPassword_c;
            public uint NbMaxLinxConnection_U32;
            public byte NonAggressiveCpuUsageMode_U8;
            public bool ActivateEventCallback_B;
            public uint HeartbeatTimeout_U32;
            public byte[] pLocalMtpcIpAddress_U8;

            public LINX_INITIALIZE_PARAM(int _Unused_i)
            {
                pUserName_c = null;
                pPassword_c = null;
                NbMaxLinxConnection_U32 = 0;
                NonAggressiveCpuUsageMode_U8 = 0;
                ActivateEventCallback_B = false;
                HeartbeatTimeout_U32 = 0;
                pLocalMtpcIpAddress_U8 = new byte[4];
            }
        }

        public struct LINX_IPADDRESS
        {
            public byte[] pIpAddress_U8;
            public ushort IpPort_U16;
        }

        public struct LINX_SERVERINFO
        {
            public uint SerialNumber_U32;
            public LINX_IPADDRESS[] pIpAddress_X;
            public string pName_c;
            public uint NumMachineLocal_U32;
        }

        public enum LINX_ID_TYPE
        {
            LINX_ID_TYPE_LSM = 0,
            LINX_ID_TYPE_UNIVERSAL_MEDIA,
            LINX_ID_TYPE_VARIABLE,
            LINX_ID_TYPE_MACHINE,
            LINX_ID_TYPE_PLAYLIST_ELEMENT
        }

        public struct LINX_ID
        {
            public LINX_ID_TYPE IdType_E;
            public byte[] pId_U8;
            public uint IdSize_U32;
            public uint NumMachine_U32;

            /// <summary>
            /// LSM ids read "NNNNNNC/MMM" (number, camera character, machine); the others read as the
            /// text of their bytes.
            /// </summary>
            public override string ToString()
            {
                if (pId_U8 == null)
                    return string.Empty;
                if (IdType_E == LINX_ID_TYPE.LINX_ID_TYPE_LSM)
                    return BitConverter.ToUInt32(pId_U8, 0).ToString("D6") + (char)pId_U8[4] + "/" + NumMachine_U32.ToString("D3");
                return Encoding.ASCII.GetString(pId_U8, 0, (int)Math.Min(IdSize_U32, (uint)pId_U8.Length));
            }
        }

        public enum LINX_TIMECODE_STANDARD
        {
            LINX_TIMECODE_PAL,
            LINX_TIMECODE_NTSC,
            LINX_TIMECODE_NTSC_30
        }

        public enum LINX_TIMECODE_TYPE
        {
            LINX_TIMECODE_HMST
        }

        public enum LINX_TIMECODE_OPERATION
        {
            LINX_TIMECODE_OPERATION_ADD,
            LINX_TIMECODE_OPERATION_SUB,
            LINX_TIMECODE_OPERATION_DIFF
        }

        public struct LINX_TIMECODE
        {
            public LINX_TIMECODE_STANDARD Standard_E;
            public LINX_TIMECODE_TYPE Type_E;
            public byte Day_U8;
            public byte Month_U8;
            public ushort Year_U16;
            public byte Hour_U8;
            public byte Minute_U8;
            public byte Second_U8;
            public byte Frame_U8;
            public byte Parity_U8;
            public ulong UserArg_U64;
        }

        #endregion

        #region Initialisation and discovery

        public static uint LINX_Initialize(ref LINX_INITIALIZE_PARAM _Params_X)
        {
            mInitialized_B = true;
            return LINX_NO_ERROR;
        }

        public static uint LINX_Shutdown()
        {
            mInitialized_B = false;
            return LINX_NO_ERROR;
        }

        /// <summary>
        /// _Count_U32 goes in as the capacity of _pServerList_X and comes back as the number of
        /// entries filled. The setting is read again each time, as servers come and go on a network.
        /// </summary>
        public static uint LINX_DiscoverServer(ref uint _Count_U32, ref LINX_SERVERINFO[] _pServerList_X)
        {
            KeyValueConfigurationElement configured = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["LinxServers"];
            string setting = configured == null ? null : configured.Value;
            if (string.IsNullOrEmpty(setting))
                setting = Environment.GetEnvironmentVariable("LINX_SERVERS");

            List<LINX_SERVERINFO> servers = new List<LINX_SERVERINFO>();
            foreach (string entry in (setting ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = entry.Split(',');
                if (parts.Length < 5)
                    return LINX_ERROR;
                LINX_SERVERINFO info = new LINX_SERVERINFO();
                info.SerialNumber_U32 = uint.Parse(parts[0].Trim());
                info.pName_c = parts[1].Trim();
                info.pIpAddress_X = new LINX_IPADDRESS[2];
                string mtpcIp = parts[2].Trim(), gbeIp = parts[3].Trim();
                info.pIpAddress_X[0].pIpAddress_U8 = IPAddress.Parse(mtpcIp).GetAddressBytes();
                info.pIpAddress_X[1].pIpAddress_U8 = IPAddress.Parse(gbeIp).GetAddressBytes();
                info.NumMachineLocal_U32 = uint.Parse(parts[4].Trim());
                servers.Add(info);
            }

            uint count = Math.Min(_Count_U32, (uint)servers.Count);
            for (int i = 0; i < count; i++)
            {
                _pServerList_X[i] = servers[i];
            }
            _Count_U32 = count;
            return LINX_NO_ERROR;
        }

        #endregion

        #region Ids

        public static uint LINX_SetIdLsm(uint _NumLsm_U32, byte _Camera_U8, uint _NumMachine_U32, ref LINX_ID _Id_X)
        {
            byte[] id = new byte[5];
            Array.Copy(BitConverter.GetBytes(_NumLsm_U32), id, 4);
            id[4] = _Camera_U8;
            return SetId(LINX_ID_TYPE.LINX_ID_TYPE_LSM, id, _NumMachine_U32, ref _Id_X);
        }

        public static uint LINX_SetIdUmID(byte[] _pUmId_U8, ref LINX_ID _Id_X)
        {
            return SetId(LINX_ID_TYPE.LINX_ID_TYPE_UNIVERSAL_MEDIA, (byte[])_pUmId_U8.Clone(), 0, ref _Id_X);
        }

        public static uint LINX_SetIdVar(uint _Size_U32, byte[] _pId_U8, uint _NumMachine_U32, ref LINX_ID _Id_X)
        {
            byte[] id = new byte[_Size_U32];
            Array.Copy(_pId_U8, id, (int)_Size_U32);
            return SetId(LINX_ID_TYPE.LINX_ID_TYPE_VARIABLE, id, _NumMachine_U32, ref _Id_X);
        }

        public static uint LINX_SetMchId(uint _UserNum_U32, ref LINX_ID _Id_X)
        {
            return SetId(LINX_ID_TYPE.LINX_ID_TYPE_MACHINE, BitConverter.GetBytes(_UserNum_U32), _UserNum_U32, ref _Id_X);
        }

        public static uint LINX_SetPlaylistElementId(uint _Position_U32, ref LINX_ID _Id_X)
        {
            return SetId(LINX_ID_TYPE.LINX_ID_TYPE_PLAYLIST_ELEMENT, BitConverter.GetBytes(_Position_U32), 0, ref _Id_X);
        }

        private static uint SetId(LINX_ID_TYPE _Type_E, byte[] _pId_U8, uint _NumMachine_U32, ref LINX_ID _Id_X)
        {
            _Id_X.IdType_E = _Type_E;
            _Id_X.pId_U8 = _pId_U8;
            _Id_X.IdSize_U32 = (uint)_pId_U8.Length;
            _Id_X.NumMachine_U32 = _NumMachine_U32;
            return LINX_NO_ERROR;
        }

        #endregion

        #region Timecode

        public static uint LINX_SetTimecode(LINX_TIMECODE_STANDARD _Standard_E, LINX_TIMECODE_TYPE _Type_E, byte _Day_U8, byte _Month_U8, ushort _Year_U16, byte _Hour_U8, byte _Minute_U8, byte _Second_U8, byte _Frame_U8, byte _Parity_U8, ulong _UserArg_U64, ref LINX_TIMECODE _Timecode_X)
        {
            _Timecode_X.Standard_E = _Standard_E;
            _Timecode_X.Type_E = _Type_E;
            _Timecode_X.Day_U8 = _Day_U8;
            _Timecode_X.Month_U8 = _Month_U8;
            _Timecode_X.Year_U16 = _Year_U16;
            _Timecode_X.Hour_U8 = _Hour_U8;
            _Timecode_X.Minute_U8 = _Minute_U8;
            _Timecode_X.Second_U8 = _Second_U8;
            _Timecode_X.Frame_U8 = _Frame_U8;
            _Timecode_X.Parity_U8 = _Parity_U8;
            _Timecode_X.UserArg_U64 = _UserArg_U64;
            return LINX_NO_ERROR;
        }

        public static uint LINX_SetTimecodeUserArg(ref LINX_TIMECODE _Timecode_X, ulong _UserArg_U64)
        {
            _Timecode_X.UserArg_U64 = _UserArg_U64;
            return LINX_NO_ERROR;
        }

        /// <summary>
        /// ADD and SUB move _Tc1_X by the field count held in the user argument of _Tc2_X; DIFF
        /// returns the fields from _Tc2_X to _Tc1_X in the user argument of the result.
        /// </summary>
        public static uint LINX_TimecodeOperation(ref LINX_TIMECODE _Tc1_X, LINX_TIMECODE_OPERATION _Operation_E, ref LINX_TIMECODE _Tc2_X, ref LINX_TIMECODE _Result_X)
        {
            long fields1 = ToFields(_Tc1_X);
            switch (_Operation_E)
            {
                case LINX_TIMECODE_OPERATION.LINX_TIMECODE_OPERATION_ADD:
                    FromFields(fields1 + (long)_Tc2_X.UserArg_U64, _Tc1_X, ref _Result_X);
                    break;
                case LINX_TIMECODE_OPERATION.LINX_TIMECODE_OPERATION_SUB:
                    FromFields(fields1 - (long)_Tc2_X.UserArg_U64, _Tc1_X, ref _Result_X);
                    break;
                case LINX_TIMECODE_OPERATION.LINX_TIMECODE_OPERATION_DIFF:
                    _Result_X = _Tc1_X;
                    _Result_X.UserArg_U64 = (ulong)(fields1 - ToFields(_Tc2_X));
                    break;
                default:
                    return LINX_ERROR;
            }
            return LINX_NO_ERROR;
        }

        private static bool IsDropFrame(LINX_TIMECODE_STANDARD _Standard_E)
        {
            return _Standard_E == LINX_TIMECODE_STANDARD.LINX_TIMECODE_NTSC;
        }

        private static long FramesPerSecond(LINX_TIMECODE_STANDARD _Standard_E)
        {
            return _Standard_E == LINX_TIMECODE_STANDARD.LINX_TIMECODE_PAL ? 25 : 30;
        }

        /// <summary>
        /// Frames in one day of timecode: drop-frame skips frames 0 and 1 of every minute but each
        /// tenth.
        /// </summary>
        private static long FramesPerDay(LINX_TIMECODE_STANDARD _Standard_E)
        {
            long frames = 86400 * FramesPerSecond(_Standard_E);
            return IsDropFrame(_Standard_E) ? frames - 2 * (1440 - 144) : frames;
        }

        /// <summary>
        /// A timecode without date (year 0) counts from day 0 and wraps at midnight.
        /// </summary>
        private static long ToFields(LINX_TIMECODE _Tc_X)
        {
            long day = _Tc_X.Year_U16 == 0 ? 0 : new DateTime(_Tc_X.Year_U16, _Tc_X.Month_U8, _Tc_X.Day_U8).Ticks / TimeSpan.TicksPerDay;
            long minutes = _Tc_X.Hour_U8 * 60L + _Tc_X.Minute_U8;
            long frames = (minutes * 60 + _Tc_X.Second_U8) * FramesPerSecond(_Tc_X.Standard_E) + _Tc_X.Frame_U8;
            if (IsDropFrame(_Tc_X.Standard_E))
                frames -= 2 * (minutes - minutes / 10);
            return ((day * FramesPerDay(_Tc_X.Standard_E)) + frames) * 2 + (_Tc_X.Parity_U8 != 0 ? 1 : 0);
        }

        private static void FromFields(long _Fields_S64, LINX_TIMECODE _Source_X, ref LINX_TIMECODE _Result_X)
        {
            long framesPerDay = FramesPerDay(_Source_X.Standard_E);
            long frames = _Fields_S64 >> 1;
            long day = frames >= 0 ? frames / framesPerDay : (frames - framesPerDay + 1) / framesPerDay;
            long frameInDay = frames - day * framesPerDay;

            if (IsDropFrame(_Source_X.Standard_E))
            {
                long tenMinutes = frameInDay / 17982;
                long rest = frameInDay % 17982;
                frameInDay += 18 * tenMinutes + (rest > 2 ? 2 * ((rest - 2) / 1798) : 0);
            }

            long fps = FramesPerSecond(_Source_X.Standard_E);
            _Result_X = _Source_X;
            _Result_X.UserArg_U64 = 0;
            _Result_X.Parity_U8 = (byte)(_Fields_S64 & 1);
            _Result_X.Frame_U8 = (byte)(frameInDay % fps);
            long seconds = frameInDay / fps;
            _Result_X.Second_U8 = (byte)(seconds % 60);
            _Result_X.Minute_U8 = (byte)(seconds / 60 % 60);
            _Result_X.Hour_U8 = (byte)(seconds / 3600);

            if (_Source_X.Year_U16 != 0)
            {
                DateTime date = new DateTime(day * TimeSpan.TicksPerDay);
                _Result_X.Year_U16 = (ushort)date.Year;
                _Result_X.Month_U8 = (byte)date.Month;
                _Result_X.Day_U8 = (byte)date.Day;
            }
        }

        #endregion
    }
}
