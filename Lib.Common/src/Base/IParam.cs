namespace Lib.Base
{
    /// <summary>
    /// A view model that takes the parameters of the view it is bound to.
    /// </summary>
    public interface IParam
    {
        void SetParams(object t);
    }
}
