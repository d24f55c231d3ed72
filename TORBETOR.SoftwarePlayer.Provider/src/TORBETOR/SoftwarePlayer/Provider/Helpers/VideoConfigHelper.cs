/*
 * Converts between a space-separated option string and a VideoConfig object, in both directions.
 * Create builds a private instance, runs Parse over each space-separated token, then copies the
 * collected fields into a new VideoConfig through To. ToString works the other way: it loads the
 * fields with From and joins the fragment for each option in ToConfigString. The five private
 * fields are the only shared state, and each public method works on a fresh instance, so no values
 * carry over between calls.
 */
using System;
using System.Globalization;
using TORBETOR.SoftwarePlayer.Api;
using TORBETOR.SoftwarePlayer.Api.Enums;

namespace TORBETOR.SoftwarePlayer.Provider.Helpers
{
    public class VideoConfigHelper
    {
        /// <summary>
        /// When an option is absent from the parsed string, its field keeps the type default:
        /// false, 0 or the enum's zero value.
        /// </summary>
        private bool isSkipField;
        private int outputWidth;
        private int outputHeight;
        private ResizingMode resizeMode;
        private FieldType fieldType;

        #region Constructors
        private VideoConfigHelper()
        {
        }

        private VideoConfigHelper(string config)
        {
            // config must not be null, because Split is called on it directly.
            Parse(config);
        }

        public static VideoConfig Create(string config)
        {
            var vch = new VideoConfigHelper(config);
            VideoConfig videoConfig = vch.To();
            return videoConfig;
        }

        public static string ToString(VideoConfig config)
        {
            var vch = new VideoConfigHelper();
            vch.From(config);
            return vch.ToConfigString();
        }

        private void Parse(string config)
        {
            var extendedParametersSeparator = new[] { ' ' };
            // Only single spaces separate tokens, so repeated spaces produce empty tokens; these
            // match no option and are ignored.
            string[] splittedConfigs = config.Split(extendedParametersSeparator);

            // Every token is offered to every parser, and each parser looks only for its own
            // marker, so token order does not matter. If an option appears more than once, the
            // last occurrence wins.
            foreach (string splittedConfig in splittedConfigs)
            {
                ParseSkipField(splittedConfig);
                ParseOutputWidth(splittedConfig);
                ParseOutputHeight(splittedConfig);
                ParseResizing(splittedConfig);
                ParseFieldType(splittedConfig);
            }
        }
        #endregion

        #region Parse
        private void ParseSkipField(string param)
        {
            // This is a substring match, and no token can set the flag back to false.
            if (param.Contains("-skipfield"))
            {
                isSkipField = true;
            }
        }

        private void ParseOutputWidth(string param)
        {
            if (!param.Contains("-outputwidth"))
            {
                return;
            }

            // Only the "-outputwidth=" prefix is removed before int.Parse reads the rest, so
            // "-outputwidth=1280" gives 1280. A token without "=" or with a non-numeric value
            // makes int.Parse throw.
            string strValue = param.Replace("-outputwidth=", "");
            outputWidth = int.Parse(strValue);
        }

        private void ParseOutputHeight(string param)
        {
            if (!param.Contains("-outputheight"))
            {
                return;
            }

            // Same rule as for the width: "-outputheight=720" gives 720, and any other remainder
            // makes int.Parse throw.
            string strValue = param.Replace("-outputheight=", "");
            outputHeight = int.Parse(strValue);
        }

        private void ParseResizing(string param)
        {
            if (!param.Contains("-resizing"))
            {
                return;
            }

            string strParam = param.Replace("-resizing=", "");

            // Any unrecognized value, such as "-resizing=lanczos", falls to NONE.
            switch (strParam)
            {
                case "bicubic":
                    resizeMode = ResizingMode.BICUBIC;
                    break;
                case "bilinear":
                    resizeMode = ResizingMode.BILINEAR;
                    break;
                case "fast_bicubic":
                    resizeMode = ResizingMode.FAST_BICUBIC;
                    break;
                case "fast_bilinear":
                    resizeMode = ResizingMode.FAST_BILINEAR;
                    break;
                default:
                    resizeMode = ResizingMode.NONE;
                    break;
            }
        }

        private void ParseFieldType(string param)
        {
            // Unlike the other parsers, this needs an exact token match, and a token that matches
            // nothing leaves fieldType unchanged.
            switch (param)
            {
                case "-top":
                    fieldType = FieldType.TOP;
                    break;
                case "-bottom":
                    fieldType = FieldType.BOTTOM;
                    break;
                case "-both":
                    fieldType = FieldType.BOTH;
                    break;
            }
        }
        #endregion

        #region ToString

        private string IsSkipFieldToConfigString()
        {
            string skipField = "";
            if (isSkipField)
            {
                skipField = "-skipfield";
            }
            return skipField;
        }

        private string OutputWidthToConfigString()
        {
            string outWidth = "";
            // Zero counts as unset and produces no option, so a width of 0 is 0 again after a
            // round trip.
            if (outputWidth != 0)
            {
                // InvariantCulture keeps the number as plain digits whatever the thread culture.
                outWidth = "-outputwidth=" + outputWidth.ToString(CultureInfo.InvariantCulture);
            }
            return outWidth;
        }

        private string OutputHeightToConfigString()
        {
            string outHeight = "";
            if (outputHeight != 0)
            {
                outHeight = "-outputheight=" + outputHeight.ToString(CultureInfo.InvariantCulture);
            }
            return outHeight;
        }
         
        private string ResizingToConfigString()
        {
            string resize = "-resizing=";
            switch (resizeMode)
            {
                case ResizingMode.BICUBIC:
                    resize += "bicubic";
                    break;
                case ResizingMode.BILINEAR:
                    resize += "bilinear";
                    break;
                case ResizingMode.FAST_BILINEAR:
                    resize += "fast_bilinear";
                    break;
                case ResizingMode.FAST_BICUBIC:
                    resize += "fast_bicubic";
                    break;
                default:
                    // NONE and any other value leave the option out entirely, so parsing the
                    // output leaves resizeMode at its field default.
                    resize = "";
                    break;
            }
            return resize;
        }

        private string FieldTypeToConfigString()
        {
            string field;
            switch (fieldType)
            {
                case FieldType.BOTTOM:
                    field = "-bottom";
                    break;
                case FieldType.BOTH:
                    field = "-both";
                    break;
                default:
                    // TOP and any other value write "-top", so the output always carries a field
                    // option even when the source had none.
                    field = "-top";
                    break;
            }
            return field;
        }

        private string ToConfigString()
        {
            // Fragments are joined with single spaces even when they are empty. For example, only
            // a width of 640 with TOP gives " -outputwidth=640   -top", and Parse accepts this
            // because the empty tokens match nothing.
            return IsSkipFieldToConfigString() + " " +
                   OutputWidthToConfigString() + " " +
                   OutputHeightToConfigString() + " " +
                   ResizingToConfigString() + " " +
                   FieldTypeToConfigString();
        }
        #endregion

        #region To & From

        private VideoConfig To()
        {
            // outputWidth and outputHeight become DisplayWidth and DisplayHeight on the result.
            var videoConfig = new VideoConfig
            {
                IsSkipField = isSkipField,
                DisplayWidth = outputWidth,
                DisplayHeight = outputHeight,
                ResizeMode = resizeMode,
                FieldType = fieldType,
            };
            return videoConfig;
        }

        private void From(VideoConfig videoConfig)
        {
            // This is the reverse of To, copying all five properties back into the fields that
            // ToConfigString reads.
            isSkipField = videoConfig.IsSkipField;
            outputWidth = videoConfig.DisplayWidth;
            outputHeight = videoConfig.DisplayHeight;
            resizeMode = videoConfig.ResizeMode;
            fieldType = videoConfig.FieldType;
        }
        #endregion
    }
}
