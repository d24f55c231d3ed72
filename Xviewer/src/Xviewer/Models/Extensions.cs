/*
 * Keeps the file extensions the viewer accepts, in two lists: one for video and one for still
 * pictures. A single shared instance builds both lists from semicolon-separated strings when it is
 * created. It then answers whether a dropped or opened file has an accepted extension. It also
 * builds the filter strings for open and save file dialogs. When both lists are empty, each filter
 * method falls back to a plain "All Files" filter.
 */
namespace Xviewer.Models
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows;

    using static Xviewer.Log.CLog;

    /// <summary>
    /// A singleton class used for storing the extensions
    /// </summary>
    internal class Extensions
    {
        #region Fields
        /// <summary>
        /// Created once when the type is initialized and handed out through Instance, so every
        /// caller shares the same two lists.
        /// </summary>
        private static readonly Extensions instance = new Extensions();
        /// <summary>
        /// Each entry is stored with a leading dot, such as ".mov", so it can be compared directly
        /// with FileInfo.Extension and prefixed with "*" in dialog filters.
        /// </summary>
        private List<String> m_VideoValidExtensions = new List<String>();
        private List<String> m_StillValidExtensions = new List<String>();

       // must be ended with a semicolon !
        private String VideoSupportedExtensions = "mov;mxf;dv;dif;es;ps;ts;mpd;mp3;mp4;mpg;wav;";
        private String StillSupportedExtensions = "jpg;jpeg;bmp;png;tga;tiff;";

        #endregion

        #region Constructors
        /// <summary>
        /// Extensions class constructor
        /// </summary>
        internal Extensions()
        {
            // Gets all video supported formats
            String[] Extensions = VideoSupportedExtensions.Split(
                new Char[]{ ';' }, 
                StringSplitOptions.RemoveEmptyEntries);
            // RemoveEmptyEntries drops the empty piece after the final semicolon. Each remaining
            // piece is trimmed, loses any leading dots and gets exactly one dot back, so "mp4" and
            // " .mp4" both become ".mp4".
            foreach (var item in Extensions)
            {
                m_VideoValidExtensions.Add(
                    String.Format(".{0}", item.Trim().TrimStart(new Char[] { '.' })));
            }

            // Gets all still supported formats
            Extensions = StillSupportedExtensions.Split(
                new Char[] { ';' },
                StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in Extensions)
            {
                m_StillValidExtensions.Add(
                    String.Format(".{0}", item.Trim().TrimStart(new Char[] { '.' })));
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// True only when neither list holds an extension; both dialog-filter methods then return
        /// the generic all-files filter instead.
        /// </summary>
        internal Boolean IsEmpty
        {
            get
            {
                return (m_VideoValidExtensions.Count == 0)
                    && (m_StillValidExtensions.Count == 0);
            }
        }

        public static Extensions Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Check the validity of the current file 
        /// </summary>
        /// <param name="fullFileNames">the names of the files</param>
        /// <returns>true if the file is valid, false otherwise</returns>
        internal Boolean IsValidExtension(String[] fullFileNames)
        {
            // Only the first name in the array is checked. A null array, an empty array or a blank
            // first name counts as not valid.
            if (fullFileNames == null) return false;
            if (fullFileNames.Length == 0) return false;
            if (String.IsNullOrEmpty(fullFileNames[0].Trim())) return false;

            // Any name ending in "ES.XML", in any letter case, is accepted before its extension is
            // examined.
            if (fullFileNames[0].ToUpper().EndsWith("ES.XML"))
                return true;

            // Get the file type
            var fi = new FileInfo(fullFileNames[0]);
            // Extension includes the dot, so "clip.MP4" yields ".MP4". That matches ".mp4" below
            // because the comparison ignores case.
            var extension = fi.Extension;
            
            // Checking if the extension is valid
            foreach (var transmodXExt in m_VideoValidExtensions)
                if (transmodXExt.Equals(extension, StringComparison.OrdinalIgnoreCase))
                    return true;
            foreach (var transmodXExt in m_StillValidExtensions)
                if (transmodXExt.Equals(extension, StringComparison.OrdinalIgnoreCase))
                    return true;

            return false;
        }

        /// <summary>
        /// Gets the file dialog filters for all existing extensions 
        /// </summary>
        /// <returns></returns>
        internal String GetOpenFileDialogFilter()
        {
            if (this.IsEmpty)
            {
                return "All Files (*.*)|*.*";
            }

            var stringBuilder = new StringBuilder();

            // With both lists filled, the result reads "Video Files |*.mov;*.mxf;…;*.wav;|Still
            // Picture Files |*.jpg;…;*.tiff;|All Files |*.*". Label and pattern entries alternate,
            // separated by "|".
            if (m_VideoValidExtensions.Count > 0)
            {
                stringBuilder.Append("Video Files |");
                foreach (var extension in m_VideoValidExtensions)
                {
                    stringBuilder.Append("*");
                    stringBuilder.Append(extension);
                    stringBuilder.Append(";");
                }
                // The separator goes in only when a still-picture group follows, so the string
                // never holds two "|" in a row.
                if (m_StillValidExtensions.Count > 0) stringBuilder.Append("|");
            }

            if (m_StillValidExtensions.Count > 0)
            {
                stringBuilder.Append("Still Picture Files |");
                foreach (var extension in m_StillValidExtensions)
                {
                    stringBuilder.Append("*");
                    stringBuilder.Append(extension);
                    stringBuilder.Append(";");
                }
            }

            stringBuilder.Append("|All Files |*.*");

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Gets the filter in the format suited for the Microsoft.Win32.SaveFileDialog object
        /// </summary>
        /// <returns></returns>
        internal String GetSaveFileDialogFilter()
        {
            // Apart from the empty case, the save filter is fixed: it offers BMP, JPEG (with .jpg
            // and .jpeg) and all files, whatever the lists contain.
            if (this.IsEmpty)
            {
                return "All Files (*.*)|*.*";
            }

            var stringBuilder = new StringBuilder();

            stringBuilder.Append("BMP files (*.bmp)|*.bmp|");
            stringBuilder.Append("JPEG files (*.jpg)|*.jpg;*.jpeg|");
            stringBuilder.Append("All Files (*.*)|*.*");

            return stringBuilder.ToString();
        }
        #endregion
    }
}
