namespace Lib.Base
{
    /// <summary>
    /// A view model that takes typed parameters.
    /// </summary>
    public interface IParam<in T>
    {
        void SetParam(T t);
    }
}
