/*
 * Tab step directions whose values sit in separate hexadecimal digits.
 */
namespace MultiCameraReview.Core.Core
{
    public enum TabTypes
    {
        Decress = 0x0001,
        Incress = 0x0010
    }
}
