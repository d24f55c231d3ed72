/*
 * Assembly-level attribute whose ModeType arguments are copied into a new list at construction, so
 * passing none leaves an empty list.
 */
using System;
using System.Collections.Generic;

namespace MultiCameraReview.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ShiftEFunctionEnableAttribute:Attribute
    {
        public ShiftEFunctionEnableAttribute(params Core.ModeType[] enableModeList)
        {
            EnableModeList = new List<Core.ModeType>(enableModeList);
        }
        public List<Core.ModeType> EnableModeList { get; private set; }
    }
}
