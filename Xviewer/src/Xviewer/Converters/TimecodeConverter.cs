/*
 * Converts between 64-bit timecode values, typed HMSF strings and display text for WPF bindings.
 * The clip's video standard comes from the player controller's media description. Static helpers
 * call Convert and ConvertBack on one shared instance, so bindings and code share the same
 * formatting and parsing. Each call passes a three-element array of controller, metadata view
 * model and value. The static TimeCodeType field sets the timecode mode for all string parsing,
 * both in ConvertHMSFStringToLegacy and in ConvertBack.
 */
namespace Xviewer.Converters
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Windows.Data;
    using TORBETOR.Player.WPF;
    using TORBETOR.SoftwarePlayer.Api.Enums;
    using Xviewer.ViewModels;

    public class TimecodeConverter : IMultiValueConverter
    {
        /// <summary>
        /// Shared by every caller. Changing it changes how ConvertHMSFStringToLegacy and
        /// ConvertBack parse strings for all bindings at once.
        /// </summary>
        public static TimeCode.tctype TimeCodeType = TimeCode.tctype.TC_NDF;
        /// <summary>
        /// Static helpers run Convert and ConvertBack on this instance. The converter keeps no
        /// per-instance state, so one instance serves all calls.
        /// </summary>
        private static TimecodeConverter m_MyOwnInstance = new TimecodeConverter();
        /// <summary>
        /// Marks an unset date. A CTime or CDate value equal to DateTime.MinValue is shown as empty
        /// text.
        /// </summary>
        private static readonly DateTime nullDate = DateTime.MinValue;

        /// <summary>
        /// Equal kinds return the input unchanged. For a Relative source, the offset from the
        /// clip's TcIn is added to the clip's In timecode read in the target kind. For example, a
        /// fromValue of 150 with a TcIn of 100 gives a diff of 50, so the result is the target-kind
        /// In point advanced by 50. Throws ArgumentNullException for a null controller.
        /// </summary>
        public static ulong ConvertTcToAnotherTcKind(IPlayerController playerController, ulong fromValue, VideoTimecodeKind fromTcKind, VideoTimecodeKind toTcKind)
        {
            if (playerController == null)
            {
                throw new ArgumentNullException("playerController");
            }

            var newVal = (ulong)0;
            if (fromTcKind == toTcKind)
            {
                return fromValue;
            }

            if (fromTcKind == VideoTimecodeKind.Relative)
            {
                // Signed subtraction, so a value before TcIn gives a negative diff instead of
                // wrapping as unsigned arithmetic would.
                long diff = (long)fromValue - (long)playerController.MediaDescription.TcIn;
                newVal = (ulong)0;
                // GetTimecode fills newVal through the ref argument, which is why it is reset to 0
                // just before.
                playerController.GetTimecode(TimecodePos.In, toTcKind, ref newVal);
                global::TimeCode timeCode = global::TimeCode.CreateTimeCodeFromUInt64(newVal);
                timeCode += diff;
                newVal = global::TimeCode.GetUInt64FromTimeCode(timeCode);
            }

            return newVal;
        }

        /// <summary>
        /// Parses a typed string and returns it as a Legacy field count on the clip's scale. The
        /// string's field value, minus the first timecode read in the given kind, is added to
        /// FirstTC. Throws ArgumentNullException for a null controller. The metadataViewModel
        /// argument is not read here.
        /// </summary>
        public static ulong ConvertHMSFStringToLegacy(IPlayerController playerController, MetadataViewModel metadataViewModel, string str, VideoTimecodeKind timecodeKind)
        {
            if (playerController == null)
            {
                throw new ArgumentNullException("playerController");
            }

            // The video standard taken from the controller and the shared TimeCodeType decide how
            // the string is read.
            ulong value = TcConverters.ConvertFromStringToUInt64(str, (CIPRemoteConstants.LSM_Video)(byte)getVideoStandart(playerController), TimeCodeType);
            global::TimeCode newTc = global::TimeCode.CreateTimeCodeFromUInt64(value);
            ulong iNewTc = newTc.ToFields();

            // These defaults remain the bounds for the Relative and Legacy kinds.
            ulong iFirstTc = playerController.FirstTC;
            ulong iLastTc = playerController.LastTC;
            // For the other kinds (TOD, user: 64-bit timecodes), the clip bounds are read in that
            // kind. Both are pinned to the same date so that their field values compare by time of
            // day only. Legacy, like FirstTC and LastTC, counts fields.
            if (timecodeKind != VideoTimecodeKind.Relative && timecodeKind != VideoTimecodeKind.Legacy)
            {
                var vNewFirstTc = (ulong)0;
                playerController.GetTimecode(TimecodePos.In, timecodeKind, ref vNewFirstTc);
                global::TimeCode tcNewFirstTc = global::TimeCode.CreateTimeCodeFromUInt64(vNewFirstTc);
                tcNewFirstTc.SetDate(new DateTime(1970, 1, 1));
                iFirstTc = tcNewFirstTc.ToFields();

                var vNewLastTc = (ulong)0;
                playerController.GetTimecode(TimecodePos.Out, timecodeKind, ref vNewLastTc);
                global::TimeCode tcNewLastTc = global::TimeCode.CreateTimeCodeFromUInt64(vNewLastTc);
                tcNewLastTc.SetDate(new DateTime(1970, 1, 1));
                iLastTc = tcNewLastTc.ToFields();
            }

            // The clip wraps midnight when the last timecode is below the first. A typed time
            // at or below the last one then belongs to the next day, so one day is added before
            // the offset is taken.
            if (iLastTc < iFirstTc && iNewTc <= iLastTc)
            {
                // A TimeCode of the clip's standard, advanced by one day, supplies the field count
                // of a whole day for that standard.
                var oneDay = new global::TimeCode((byte)getVideoStandart(playerController));
                oneDay.AddDay(1);
                iNewTc += oneDay.ToFields();
            }

            // The offset from the clip start in the chosen kind is rebased onto FirstTC. For
            // example, iFirstTc 1000, iNewTc 1500 and FirstTC 200 give 700.
            ulong retTcFields = iNewTc - iFirstTc + playerController.FirstTC;
            return retTcFields;
        }

        /// <summary>
        /// Goes through Convert on the shared instance. It returns empty text when Convert's checks
        /// fail, such as metadata not ready or zero duration.
        /// </summary>
        public static string ConvertFromTcToString(IPlayerController playerController, MetadataViewModel metadataViewModel, ulong value, VideoTimecodeKind parameter)
        {
            string param = null;
            // TOD and user values are shown as an absolute short timecode. Relative and Legacy
            // (field counts) keep a null parameter and fall through to the frame-count formatting
            // in Convert.
            if (parameter != VideoTimecodeKind.Relative && parameter != VideoTimecodeKind.Legacy)
            {
                param = "ShortTimeCode";
            }

            return m_MyOwnInstance.Convert(new object[] { playerController, metadataViewModel, value }, null, param, null) as string;
        }

        /// <summary>
        /// Param picks the format: "FullTimeCode", "ShortTimeCode", or any other value for the
        /// relative formatting at the end of Convert.
        /// </summary>
        public static string ConvertFromTcToString(IPlayerController playerController, MetadataViewModel metadataViewModel, ulong value, string param)
        {
            return m_MyOwnInstance.Convert(new object[] { playerController, metadataViewModel, value }, null, param, null) as string;
        }

        /// <summary>
        /// Only "CTime" and "CDate" give date text here. With any other param the DateTime is not a
        /// ulong, so Convert returns "00:00:00:00".
        /// </summary>
        public static string ConvertFromTcToString(IPlayerController playerController, MetadataViewModel metadataViewModel, DateTime value, string param)
        {
            return m_MyOwnInstance.Convert(new object[] { playerController, metadataViewModel, value }, null, param, null) as string;
        }

        /// <summary>
        /// Runs ConvertBack with a null parameter, so the string is parsed as a timecode. A null
        /// controller yields 0.
        /// </summary>
        public static ulong ConvertFromStringToTc(IPlayerController playerController, MetadataViewModel metadataViewModel, string value)
        {
            object[] valuesForTc = m_MyOwnInstance.ConvertBack(new object[] { playerController, metadataViewModel, value }, null, null, null);
            return (ulong)valuesForTc[2];
        }

        /// <summary>
        /// Needs a non-null controller whose MediaDescription is set.
        /// </summary>
        public static TimeCode.videostandart getVideoStandart(IPlayerController playerController)
        {
            return ConvertVideoSystemToVideoStandart(playerController.MediaDescription.VideoSystem);
        }

        /// <summary>
        /// SystemUnknown and the Pal systems map to VS_625. Ntsc2997 and NtscP5994 map to
        /// VS_525_DF, and Ntsc30 and NtscP60 map to VS_525. Any value not listed keeps the VS_625
        /// default.
        /// </summary>
        public static TimeCode.videostandart ConvertVideoSystemToVideoStandart(VideoSystemEnum sys)
        {
            var vs = TimeCode.videostandart.VS_625;

            VideoSystemEnum test = sys;
           
            switch (test)
            {
                case VideoSystemEnum.SystemUnknown:
                case VideoSystemEnum.Pal2398:
                case VideoSystemEnum.Pal24:
                case VideoSystemEnum.Pal25:
                case VideoSystemEnum.PalP50:
                    vs = TimeCode.videostandart.VS_625;
                    break;
                case VideoSystemEnum.Ntsc2997:
                case VideoSystemEnum.NtscP5994:
                    vs = TimeCode.videostandart.VS_525_DF;
                    break;
                case VideoSystemEnum.Ntsc30:
                case VideoSystemEnum.NtscP60:
                    vs = TimeCode.videostandart.VS_525;
                    break;
            }

            return vs;
        }

        /// <summary>
        /// Expects values as [controller, metadata view model, value]. It returns empty text if the
        /// count, the first two types or the metadata readiness check fail. CTime and CDate need a
        /// DateTime; every other parameter needs a ulong.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 3)
            {
                return string.Empty;
            }

            var vPlayerController = values[0] as IPlayerController;
            if (vPlayerController == null)
            {
                return string.Empty;
            }

            var blueBinderModel = values[1] as MetadataViewModel;
            if (blueBinderModel == null)
            {
                return string.Empty;
            }

            var timeCode = values[2];
            if (!ViewModelsUtil.AreMetadataReady(vPlayerController, blueBinderModel))
            {
                return string.Empty;
            }

            // The parameter must be null or a string, since these casts throw on other types.
            if ((string)parameter == "CTime" || (string)parameter == "CDate")
            {
                var cTime = timeCode as DateTime?;
                if (!cTime.HasValue)
                {
                    return string.Empty;
                }

                if (cTime.Value == nullDate)
                {
                    return string.Empty;
                }

                if ((string)parameter == "CTime")
                {
                    return cTime.Value.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                }

                // No format provider is given, so month names follow the current culture.
                return string.Format("{0:dd MMM yyyy}", cTime);
            }

            var tc = timeCode as ulong?;
            if (!tc.HasValue)
            {
                // A missing or non-ulong value shows a zero timecode instead of empty text.
                return "00:00:00:00";
            }

            // A clip with zero duration shows nothing for any timecode format.
            if (vPlayerController.MediaDescription.Duration == 0)
            {
                return string.Empty;
            }

            // The value is decoded as a 64-bit timecode and shown with its date.
            if ((string)parameter == "FullTimeCode")
            {
                global::TimeCode newTc = global::TimeCode.CreateTimeCodeFromUInt64(tc.Value);
                return newTc.ToStringWithDate();
            }

            // The same decoding as FullTimeCode, but shown without the date.
            if ((string)parameter == "ShortTimeCode")
            {
                global::TimeCode newTc2 = global::TimeCode.CreateTimeCodeFromUInt64(tc.Value);
                return newTc2.ToString();
            }

            // The default format treats the value as a count added to an empty timecode of the
            // clip's standard. This is how Relative and Legacy values are shown.
            global::TimeCode newRelTc = new global::TimeCode((byte)getVideoStandart(vPlayerController));
            newRelTc += (long)tc.Value;
            return newRelTc.ToString();
        }

        /// <summary>
        /// The value must be an enumerable of at most three items: controller, view model and text.
        /// A fourth item overflows the array. With fewer items the text slot stays null and becomes
        /// 0.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            object[] arrayOfParameters = new object[3];
            var enumerable = value as IEnumerable;
            int i = 0;
            foreach (object val in enumerable)
            {
                arrayOfParameters[i++] = val;
            }

            // Anything other than text becomes 0, so the branches below only ever parse strings.
            if (!(arrayOfParameters[2] is string))
            {
                arrayOfParameters[2] = (ulong)0;
            }

            if ((string)parameter == "CTime" || (string)parameter == "CDate")
            {
                // DateTime.TryParse reads the text with the current culture. Unparsable text
                // leaves 0 in the value slot.
                if (DateTime.TryParse(arrayOfParameters[2] as string, out var timeCodeAsDateTime))
                {
                    arrayOfParameters[2] = timeCodeAsDateTime;
                }
                else
                {
                    arrayOfParameters[2] = 0;
                }
            }
            else
            {
                var vPlayerController = arrayOfParameters[0] as IPlayerController;
                // With no controller there is no video standard to parse against, so the value is
                // 0.
                if (vPlayerController == null || !(arrayOfParameters[2] is string))
                {
                    arrayOfParameters[2] = (ulong)0;
                    return arrayOfParameters;
                }

                // Parsed the same way as in ConvertHMSFStringToLegacy: the standard from the
                // controller, with the shared TimeCodeType.
                ulong newTc = TcConverters.ConvertFromStringToUInt64((string)arrayOfParameters[2], (CIPRemoteConstants.LSM_Video)(byte)getVideoStandart(vPlayerController), TimeCodeType);
                arrayOfParameters[2] = newTc;
            }

            return arrayOfParameters;
        }
    }
}
