using System;

namespace MultiCameraReview.Core.Attributes
{
    /// <summary>
    ///     apply a Service who implements IService a instance index in  ServiceManager
    /// </summary>
    public class IndexAttribute : Attribute
    {
        /// <summary>
        ///     ctros
        /// </summary>
        /// <param name="index"> </param>
        public IndexAttribute(int index = -1, bool updatePostion = false)
        {
            Index = index;
            UpdatePostion = updatePostion;
        }

        /// <summary>
        ///     get the  index int  that serivice apply
        /// </summary>
        public int Index { get; private set; }

        public bool UpdatePostion { get; private set; }
    }
}
