/*
 * Reads license data from a native licensing library and turns it into a yes/no answer with
 * optional WPF message boxes. S_CheckLicense drives the flow: it calls S_GetLicenseInfo, which
 * calls S_GetLicenseInfo32or64 to pick the library matching the process bitness. It then passes
 * the returned status word to S_IsLicenseOk, which checks a checksum byte and a flag-selected bit.
 * When the license is valid and has a non-zero expiration, CTimeToDate converts it so a warning
 * can be shown near expiry.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace Xsecure {

    public class XSAdd32Wrapper
    {
        /// <summary>
        /// Format-style logging callback, used like string.Format with a format string and its
        /// arguments.
        /// </summary>
        public delegate void log(string message, params object[] values);

        /// <summary>
        /// Both imports bind the same entry point GetLicInfoV, one from each library build, so the
        /// managed signature must match both.
        /// </summary>
        [DllImport("XSAdd32", EntryPoint = "GetLicInfoV", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool GetLicInfo_32(int AppNB, int ModNB, int DLL_version, IntPtr p_SoftKey, ref bool p_IsThePC, ref long p_CTStart, ref long p_CTExpiration, ref int p_keyType, ref uint p_IsUseKeyOK);
        [DllImport("XSAdd32_x64", EntryPoint = "GetLicInfoV", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool GetLicInfo_64(int AppNB, int ModNB, int DLL_version, IntPtr p_SoftKey, ref bool p_IsThePC, ref long p_CTStart, ref long p_CTExpiration, ref int p_keyType, ref uint p_IsUseKeyOK);

        /// <summary>
        /// IntPtr.Size is 8 only in a 64-bit process, which selects the x64 library; the
        /// DLL_version argument is passed as 0 either way.
        /// </summary>
        private static bool S_GetLicenseInfo32or64(int AppNB, int ModNB, IntPtr p_SoftKey, ref bool p_IsThePC, ref long p_CTStart, ref long p_CTExpiration, ref int p_keyType, ref uint p_IsUseKeyOK)
        {
            if (IntPtr.Size == 8)
            {
                return GetLicInfo_64(AppNB, ModNB, 0, p_SoftKey, ref p_IsThePC, ref p_CTStart, ref p_CTExpiration, ref p_keyType, ref p_IsUseKeyOK);
            }
            else
            {
                return GetLicInfo_32(AppNB, ModNB, 0, p_SoftKey, ref p_IsThePC, ref p_CTStart, ref p_CTExpiration, ref p_keyType, ref p_IsUseKeyOK);
            }

        }

        /// <summary>
        /// The out parameters are filled by the native call, and the boolean result is passed
        /// through unchanged. If anything throws, the exception is caught and false is returned.
        /// </summary>
        private static bool S_GetLicenseInfo(int AppNB, int ModNB, ref bool p_IsThePC, ref long p_CTStart, ref long p_CTExpiration, ref int p_keyType, ref uint p_IsUseKeyOK)
        {
            IntPtr ptr = IntPtr.Zero;
            bool res = false;
            string SoftKey = string.Empty;

            try
            {
                // Unmanaged 60-byte buffer into which the native call writes the soft key string;
                // the finally block frees it whether or not the call succeeds.
                ptr = Marshal.AllocHGlobal(60);
                res = S_GetLicenseInfo32or64(AppNB, ModNB, ptr, ref p_IsThePC, ref p_CTStart, ref p_CTExpiration, ref p_keyType, ref p_IsUseKeyOK);
                SoftKey = Marshal.PtrToStringAuto(ptr);
            }
            catch (Exception e)
            {
                SoftKey = e.Message;
            }
            finally
            {
                try
                {
                    if (ptr != IntPtr.Zero)
                        Marshal.FreeHGlobal(ptr);
                }
                catch
                {
                }
            }

            return res;
        }

        /// <summary>
        /// The status word is valid only if its top byte equals a checksum of its low three bytes,
        /// and the bit chosen by the feature flags is set.
        /// </summary>
        private static bool S_IsLicenseOk(uint _IsUseKeyOK_U32, log log)
        {
            bool res = false;
            byte CheckCRC_U8 = (byte)(_IsUseKeyOK_U32 >> 24);
            byte CRC_U8 = 0xB5;

            try
            {
                // Each step computes 9*CRC + byte, truncated to 8 bits. For example, with all
                // three low bytes zero: 181*9 mod 256 = 93, then 93*9 mod 256 = 69, then 69*9 mod
                // 256 = 109, so the top byte must be 0x6D.
                CRC_U8 = (byte)((CRC_U8 << 3) + CRC_U8 + ((_IsUseKeyOK_U32 >> 0) & 0x000000FF));
                CRC_U8 = (byte)((CRC_U8 << 3) + CRC_U8 + ((_IsUseKeyOK_U32 >> 8) & 0x000000FF));
                CRC_U8 = (byte)((CRC_U8 << 3) + CRC_U8 + ((_IsUseKeyOK_U32 >> 16) & 0x000000FF));

                if (CRC_U8 == CheckCRC_U8)
                {
                    // Starts at 8 and rises by one for each of the seven flags that is set, so the
                    // checked bit ranges from 8 to 15. With only 0x00400000 and 0x00000002 set it
                    // becomes 10, so bit 0x400 must be set.
                    byte Bitpos_to_check = 8;  //un appel à l'API d'AVOM
                    if ((_IsUseKeyOK_U32 & 0x00400000) != 0) Bitpos_to_check++;  //Acquisition
                    if ((_IsUseKeyOK_U32 & 0x00010000) != 0) Bitpos_to_check++;  //Tachy
                    if ((_IsUseKeyOK_U32 & 0x00000040) != 0) Bitpos_to_check++;  //Outils Avancés
                    if ((_IsUseKeyOK_U32 & 0x00000008) != 0) Bitpos_to_check++;  //Calcul RMS
                    if ((_IsUseKeyOK_U32 & 0x00080000) != 0) Bitpos_to_check++;  //Temp
                    if ((_IsUseKeyOK_U32 & 0x00000002) != 0) Bitpos_to_check++;  //Avomop
                    if ((_IsUseKeyOK_U32 & 0x00000020) != 0) Bitpos_to_check++;  //Mesures AutoOmega

                    res = (((Int64)(UInt64)_IsUseKeyOK_U32 & (1 << Bitpos_to_check)) != 0);
                }
            }
            catch (Exception e)
            {
                log(e.Message);
            }

            return res;
        }

        /// <summary>
        /// Treats the value as seconds since the 1970 epoch, multiplying by 10,000,000 ticks per
        /// second. For example, 86400 gives one day past the epoch, which is then converted to
        /// local time.
        /// </summary>
        public static DateTime CTimeToDate(long _CTime_S64)
        {
            TimeSpan span = TimeSpan.FromTicks(_CTime_S64 * 10000000);
            DateTime date_time = new DateTime(1970, 1, 1).Add(span);

            return TimeZone.CurrentTimeZone.ToLocalTime(date_time);
        }

        /// <summary>
        /// Returns the validity result from S_IsLicenseOk. It stays false if the native query
        /// fails.
        /// </summary>
        public static bool S_CheckLicense(string name, int application, int module, bool showErrorMsgBox, log log)
        {
            bool _IsThePC_B = false;
            bool IsUseKeyOk_B = false;
            Int64 _CTStart_S64 = 0;
            Int64 _CTExpiration_S64 = 0;
            int _KeyType_S32 = 0;
            uint IsUseKeyOk_U32 = 0;
            DateTime d = DateTime.Now;

            log("Checking license for \"{0}\" application={1} module={2}", name, application, module);

            if (S_GetLicenseInfo(application, module, ref _IsThePC_B, ref _CTStart_S64, ref _CTExpiration_S64, ref _KeyType_S32, ref IsUseKeyOk_U32))
            {
                IsUseKeyOk_B = S_IsLicenseOk(IsUseKeyOk_U32, log);

                if (IsUseKeyOk_B)
                {
                    log("License OK for \"{0}\" application={1} module={2}", name, application, module);
                }
                else
                {
                    log("Error. License expired for \"{0}\" application={1} module={2}", name, application, module);
                }
            }
            else
            {
                log("Error. Could not check License for \"{0}\" application={1} module={2}", name, application, module);
            }

            // The error box appears only when showErrorMsgBox is true, but the expiry warning
            // below is shown regardless of that flag.
            if (!IsUseKeyOk_B)
            {
                if (showErrorMsgBox)
                {
                    MessageBox.Show(String.Format("You are not allowed to use the {0} application, please contact TORBETOR.\r\nPhone: +00 0 000 00 00\r\nFax:       +00 0 000 00 01\r\ne-mail:  support@vendor.example", name), "License Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    log("You are not allowed to use the {0} application, please contact TORBETOR.\r\nPhone: +00 0 000 00 00\r\nFax:       +00 0 000 00 01\r\ne-mail:  support@vendor.example", name);
                }
            }
            else if (_CTExpiration_S64 != 0)
            {
                d = CTimeToDate(_CTExpiration_S64);
                TimeSpan t = d - DateTime.Now;
                // Also true when the date has already passed, since the span is then negative.
                if (t.TotalDays < 15)
                {
                    MessageBox.Show(String.Format("License Expiration Management.\r\nThe {0} license will expire within two weeks ({1}), please contact TORBETOR to request a license extension.\r\nPhone: +00 0 000 00 00\r\nFax:       +00 0 000 00 01\r\ne-mail:  support@vendor.example", name, d.ToShortDateString()), "License Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    log("License Expiration Management.\r\nThe {0} license will expire within two weeks ({1}), please contact TORBETOR to request a license extension.\r\nPhone: +00 0 000 00 00\r\nFax:       +00 0 000 00 01\r\ne-mail:  support@vendor.example", name, d.ToShortDateString());
                }
            }

            return IsUseKeyOk_B;
        }
    }
}
