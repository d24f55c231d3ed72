/*
 * Why a time-code field asks to move the cursor to a neighbour.
 */
namespace Lib.Controls
{
    public enum TimeCodeMoveType
    {
        None,
        BackKey,
        InputNumKey,
    }
}
