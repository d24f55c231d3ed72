using System;
using System.Reflection;

namespace MultiCameraReview.UnitTest
{
    /// <summary>
    /// 共通 : MCRのためのKeyValue型
    /// </summary>
    [MultiCameraReview.Common.SerializationDescription("Only used in MCR, to set message dispares timer .")]
    public class KeyValue
    {
        /// <summary>
        /// メッセージの表示を行う時間.
        /// </summary>
        public Int32 Timer { get; set; }

        /// <summary>
        /// メッセージ本文.
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// MemberTypes
        /// </summary>
        public MemberTypes MemberType { get; set; }

    }

}
