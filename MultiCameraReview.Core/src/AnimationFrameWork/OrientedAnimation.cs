namespace MultiCameraReview.Core.AnimationFrameWork
{
    /// <summary>
    /// An animation that runs in (from the first value to the second) or out (the reverse).
    /// </summary>
    public abstract class OrientedAnimation : QUAVOVEXAnimation
    {
        public AnimationDirection Direction { get; set; }

        protected T GetValueDependingOnDirection<T>(T inValue, T outValue)
        {
            return Direction == AnimationDirection.In ? inValue : outValue;
        }
    }
}
