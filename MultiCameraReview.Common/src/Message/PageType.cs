/*
 * Lists the player pages and binds each one to a function key through ShortKeyMapping: F1 to F10
 * alone give PageOne to PageTen, and Shift with F1 to F10 gives PageEleven to PageTwenty. PageOne
 * is 0 and PageTwenty is 19, so Count is 20, the number of real pages.
 */
namespace MultiCameraReview.Common.Message
{
    using MultiCameraReview.Core.Attributes;
    using System.Windows.Input;

    /// <summary>
    /// Player page info
    /// </summary>
    public enum PageType
    {
        /// <summary>
        /// At -1, PageNone is not default(PageType); that default is PageOne. Its mapping is the
        /// only one whose first argument is false.
        /// </summary>
        [ShortKeyMapping(false, Key.A, ModifierKeys.None)]
        PageNone = -1,

        [ShortKeyMapping(true, Key.F1, ModifierKeys.None)]
        PageOne,

        [ShortKeyMapping(true, Key.F2, ModifierKeys.None)]
        PageTwo,

        [ShortKeyMapping(true, Key.F3, ModifierKeys.None)]
        PageThree,

        [ShortKeyMapping(true, Key.F4, ModifierKeys.None)]
        PageFour,

        [ShortKeyMapping(true, Key.F5, ModifierKeys.None)]
        PageFive,

        [ShortKeyMapping(true, Key.F6, ModifierKeys.None)]
        PageSix,

        [ShortKeyMapping(true, Key.F7, ModifierKeys.None)]
        PageSeven,

        [ShortKeyMapping(true, Key.F8, ModifierKeys.None)]
        PageEight,

        [ShortKeyMapping(true, Key.F9, ModifierKeys.None)]
        PageNine,

        [ShortKeyMapping(true, Key.F10, ModifierKeys.None)]
        PageTen,

        /// <summary>
        /// Keys repeat from here on with Shift, so a lookup that ignores the modifier would confuse
        /// PageOne with PageEleven.
        /// </summary>
        [ShortKeyMapping(true, Key.F1, ModifierKeys.Shift)]
        PageEleven,

        [ShortKeyMapping(true, Key.F2, ModifierKeys.Shift)]
        PageTwelve,

        [ShortKeyMapping(true, Key.F3, ModifierKeys.Shift)]
        PageThirteen,

        [ShortKeyMapping(true, Key.F4, ModifierKeys.Shift)]
        PageFourteen,

        [ShortKeyMapping(true, Key.F5, ModifierKeys.Shift)]
        PageFifteen,

        [ShortKeyMapping(true, Key.F6, ModifierKeys.Shift)]
        PageSixteen,

        [ShortKeyMapping(true, Key.F7, ModifierKeys.Shift)]
        PageSeventeen,

        [ShortKeyMapping(true, Key.F8, ModifierKeys.Shift)]
        PageEighteen,

        [ShortKeyMapping(true, Key.F9, ModifierKeys.Shift)]
        PageNineteen,

        [ShortKeyMapping(true, Key.F10, ModifierKeys.Shift)]
        PageTwenty,

        Count = PageTwenty + 1
    }
}
