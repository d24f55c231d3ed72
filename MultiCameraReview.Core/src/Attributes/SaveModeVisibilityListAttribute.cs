/*
 * Assembly-level attribute that copies the ModeType values it is given from the params array into
 * a list; zero arguments give an empty list.
 */
using System;
using System.Collections.Generic;

namespace MultiCameraReview.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class SaveModeVisibilityListAttribute:Attribute
    {
        public SaveModeVisibilityListAttribute(params Core.ModeType[] enableModeList)
        {
            EnableModeList = new List<Core.ModeType>(enableModeList);
        }
        public List<Core.ModeType> EnableModeList { get; private set; }
    }
}
