/*
 * Three states a date-time value can be in: null, invalid or valid.
 */
namespace Lib.Controls
{
    public enum DateTimeStatus
    {
        Null,
        Invalid,
        Valid
    }
}
