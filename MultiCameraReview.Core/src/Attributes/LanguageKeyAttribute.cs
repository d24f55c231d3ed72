using System;

namespace MultiCameraReview.Core.Attributes
{
    /// <summary>
    /// language Key  spcific Convert Key Need to Check Currnet language exist Or not
    /// default for Default Value if ConvertKey is not existed
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LanguageKeyAttribute:Attribute
    {
        /// <summary>
        /// Key is the language entry looked up in the current language; DefaultValue is used when
        /// that key is missing there.
        /// </summary>
        public LanguageKeyAttribute(string key, string defaultValue)
        {
            Key = key;
            DefaultValue = defaultValue;
        }

        public string Key { get; private set; }
        public string DefaultValue { get; private set; }
    }
}
