/*
 * Reads a license record through a native library, checks a status word protected by a checksum,
 * and reports the outcome either with message boxes or through an event handler. Both public
 * S_CheckLicense overloads take the same path: S_GetLicenseInfo allocates a scratch buffer and
 * calls the native import that matches the process bitness, S_IsLicenseOk checks the returned
 * word, and CTimeToDate converts a nonzero expiry time. No state is kept between calls, and each
 * check starts from zeroed locals.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Lib.License
{
    /// <summary>
    /// Carries the outcome to the event-based S_CheckLicense overload. Message is left null unless
    /// the license is invalid.
    /// </summary>
    public class LicenseValidateResultEventArgs : EventArgs
    {
        public bool IsValid { get; set; }
        public int DaysRemaining { get; set; }
        public string Message { get; set; }

        public LicenseValidateResultEventArgs(bool isValid, int daysRemaining)
        {
            IsValid = isValid;
            DaysRemaining = daysRemaining;
        }
    }

    public class XSAdd32Wrapper
    {
        #region DLL Imports

        /// <summary>
        /// Both imports bind the same entry point in two differently named native libraries, so
        /// only the one matching the process bitness should be called.
        /// </summary>
        [DllImport("XSAdd32", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetLicInfoV")]
        private static extern bool GetLicInfo_32(int AppNB, int ModNB, int DLL_version, IntPtr p_SoftKey, ref bool p_IsThePC, ref long p_CTStart, ref long p_CTExpiration, ref int p_keyType, ref uint p_IsUseKeyOK);

        [DllImport("XSAdd32_x64", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetLicInfoV")]
        private static extern bool GetLicInfo_64(int AppNB, int ModNB, int DLL_version, IntPtr p_SoftKey, ref bool p_IsThePC, ref long p_CTStart, ref long p_CTExpiration, ref int p_keyType, ref uint p_IsUseKeyOK);

        #endregion

        #region Private Methods

        private static bool S_GetLicenseInfo32or64(int AppNB, int ModNB, IntPtr p_SoftKey, ref bool p_IsThePC, ref long p_CTStart, ref long p_CTExpiration, ref int p_keyType, ref uint p_IsUseKeyOK)
        {
            // Determine if the process is 32-bit or 64-bit
            if (IntPtr.Size == 8) // 64-bit
            {
                return GetLicInfo_64(AppNB, ModNB, 0, p_SoftKey, ref p_IsThePC, ref p_CTStart, ref p_CTExpiration, ref p_keyType, ref p_IsUseKeyOK);
            }
            else // 32-bit
            {
                return GetLicInfo_32(AppNB, ModNB, 0, p_SoftKey, ref p_IsThePC, ref p_CTStart, ref p_CTExpiration, ref p_keyType, ref p_IsUseKeyOK);
            }
        }

        /// <summary>
        /// Returns false if the native call throws, because b_RetVal keeps its initial value. The
        /// ref outputs hold whatever the native side wrote before any failure.
        /// </summary>
        private static bool S_GetLicenseInfo(int AppNB, int ModNB, ref bool p_IsThePC, ref long p_CTStart, ref long p_CTExpiration, ref int p_keyType, ref uint p_IsUseKeyOK)
        {
            IntPtr p_SoftKey = IntPtr.Zero;
            bool b_RetVal = false;

            try
            {
                // The native call receives a 60-byte unmanaged scratch buffer that the finally
                // block below frees on every path.
                p_SoftKey = Marshal.AllocHGlobal(60);

                b_RetVal = S_GetLicenseInfo32or64(AppNB, ModNB, p_SoftKey, ref p_IsThePC, ref p_CTStart, ref p_CTExpiration, ref p_keyType, ref p_IsUseKeyOK);

                var s_License = Marshal.PtrToStringAuto(p_SoftKey);
            }
            catch
            {
                // ignored
            }
            finally
            {
                try
                {
                    if (p_SoftKey != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(p_SoftKey);
                    }
                }
                catch
                {
                    // ignored
                }
            }
            return b_RetVal;
        }

        /// <summary>
        /// Accepts the word only if its top byte matches a checksum of the lower three bytes and
        /// one selected bit in the second byte is set.
        /// </summary>
        private static bool S_IsLicenseOk(uint _IsUseKeyOK_U32)
        {
            bool b_Ret = false;

            byte u8_Crc8 = (byte)((_IsUseKeyOK_U32 >> 24) & 0xFF);
            byte u8_CalcCrc8 = 0xB5; // 181
            // Each step multiplies the running byte by 9 (x<<3 plus x), adds the next byte from
            // low to high, and keeps only the low 8 bits. For input 0: 181*9=1629 gives 93,
            // 93*9=837 gives 69, and 69*9=621 gives 109. A zero word would therefore need 109 in
            // its top byte.
            u8_CalcCrc8 = (byte)((u8_CalcCrc8 << 3) + u8_CalcCrc8 + (_IsUseKeyOK_U32 & 0xFF));
            u8_CalcCrc8 = (byte)((u8_CalcCrc8 << 3) + u8_CalcCrc8 + ((_IsUseKeyOK_U32 >> 8) & 0xFF));
            u8_CalcCrc8 = (byte)((u8_CalcCrc8 << 3) + u8_CalcCrc8 + ((_IsUseKeyOK_U32 >> 16) & 0xFF));

            if (u8_CalcCrc8 == u8_Crc8) // CRC Ok!
            {
                // Each of the seven flag bits below that is set raises the index by one, so the
                // tested bit falls in the range 8 to 15. With no flags set, bit 8 decides the
                // result. With flags 1 and 3 set, bit 10 decides it.
                byte u8_Shift = 8;

                if ((_IsUseKeyOK_U32 & (1 << 22)) != 0) { u8_Shift++; } // A Bit 
                if ((_IsUseKeyOK_U32 & (1 << 16)) != 0) { u8_Shift++; } // B Bit 
                if ((_IsUseKeyOK_U32 & (1 << 6)) != 0) { u8_Shift++; } // C Bit 
                if ((_IsUseKeyOK_U32 & (1 << 3)) != 0) { u8_Shift++; } // D bit
                if ((_IsUseKeyOK_U32 & (1 << 19)) != 0) { u8_Shift++; } // E bit 
                if ((_IsUseKeyOK_U32 & (1 << 1)) != 0) { u8_Shift++; } // F bit 
                if ((_IsUseKeyOK_U32 & (1 << 5)) != 0) { u8_Shift++; } // G bit 

                b_Ret = (_IsUseKeyOK_U32 & (1 << u8_Shift)) != 0;
            }

            return b_Ret;
        }

        /// <summary>
        /// Convert "C-Style Time" to "DateTime" Format
        /// </summary>
        /// <param name="_CTime_S64">C-Style Time</param>
        /// <returns>Time "DateTime" Format</returns>
        private static DateTime CTimeToDate(long _CTime_S64)
        {
            // The value is treated as seconds since the Unix epoch and multiplied by 10^7 ticks
            // per second, so 86400 adds exactly one day. The result has an unspecified Kind and is
            // later compared with UtcNow.
            TimeSpan ts = TimeSpan.FromTicks(_CTime_S64 * 10000000);
            DateTime dt_RetVal = new DateTime(1970, 1, 1).Add(ts);

            return dt_RetVal;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Check license Valid
        /// </summary>
        /// <returns>bool</returns>
        [Obsolete]
        public static bool S_CheckLicense(string _pAppName_c, int _App_i, int _Module_i)
        {
            bool b_IsValid = false;
            bool b_IsThePC = false;
            long CTime_Start = 0;
            long CTime_End = 0;
            int i_KeyType = 0;
            uint u32_Licence = 0;

            // S_IsLicenseOk runs only when the native call reports success. Otherwise the license
            // counts as invalid.
            if (S_GetLicenseInfo(_App_i, _Module_i, ref b_IsThePC, ref CTime_Start, ref CTime_End, ref i_KeyType, ref u32_Licence))
            {
                b_IsValid = S_IsLicenseOk(u32_Licence);
            }

            // The message boxes are modal, so this method does not return until the user dismisses
            // them.
            if (!b_IsValid)
            {
                MessageBox.Show(string.Format("XSECURE codes are not valid to operate {0} software.\r\n Please generate a License Key File via XSECURE Manager and send your request to support@torbetor.example", _pAppName_c), "License Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (CTime_End != 0)
            {
                DateTime licence_Expire_Date = CTimeToDate(CTime_End);
                double i_DayToLicESpire = (licence_Expire_Date - DateTime.UtcNow).TotalDays;
                // A date already in the past gives a negative count, so an expired but otherwise
                // valid license also triggers this warning.
                if (i_DayToLicESpire < 15)
                {
                    MessageBox.Show(string.Format("License Expiration Management.\r\n" +
                          "The {0} license will expire within two weeks ({1}), please contact TORBETOR to request a license extension.\r\n" +
                          "Phone: +00 0 000 00 00\r\n" +
                          "Fax:       +00 0 000 00 99\r\n" +
                          "e-mail:  support@torbetor.example", _pAppName_c, licence_Expire_Date.ToShortDateString()), "License Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            return b_IsValid;
        }

        /// <summary>
        /// Gathers the same information as the other overload but shows no UI. It delivers the
        /// result through validateHandler instead.
        /// </summary>
        public static void S_CheckLicense(string _pAppName_c, int _App_i, int _Module_i, EventHandler<LicenseValidateResultEventArgs> validateHandler)
        {
            // DaysRemaining stays 0 when the license is invalid and also when the expiry time is
            // 0.
            LicenseValidateResultEventArgs result = new LicenseValidateResultEventArgs(false, 0);
            var b_IsThePC = false;
            var b_IsValid = false;
            long CTime_Start = 0;
            long CTime_End = 0;
            int i_KeyType = 0;
            uint u32_Licence = 0;
            
            if (S_GetLicenseInfo(
                _App_i,
                _Module_i,
                ref b_IsThePC,
                ref CTime_Start,
                ref CTime_End,
                ref i_KeyType,
                ref u32_Licence))
            {
                b_IsValid = S_IsLicenseOk(u32_Licence);
            }

            result.IsValid = b_IsValid;

            if (!b_IsValid)
            {
                result.Message = $"XSECURE codes are not valid to operate {_pAppName_c} software.\r\nPlease generate a License Key File via XSECURE Manager and send your request to support@torbetor.example.";
            }
            else if (CTime_End != 0)
            {
                DateTime licence_Expire_Date = CTimeToDate(CTime_End);
                double i_DayToLicESpire = (licence_Expire_Date - DateTime.UtcNow).TotalDays;
                // Ceiling rounds partial days up: 2.1 becomes 3, -0.5 becomes 0, and -1.5 becomes
                // -1.
                result.DaysRemaining = (int)Math.Ceiling(i_DayToLicESpire);
            }

            // The handler runs synchronously on the calling thread with a null sender. If the
            // handler is null, the result is discarded.
            validateHandler?.Invoke(null, result);
        }

        #endregion
    }
}
