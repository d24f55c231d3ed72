namespace Lib.Common.Enum
{
    /// <summary>
    /// The camera of a clip, named by the letter that ends the short LSM id (for example "123A").
    /// </summary>
    public enum CameraType
    {
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
    }
}
