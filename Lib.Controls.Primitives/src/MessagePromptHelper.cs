/*
 * Extension methods that show a text prompt on an element through MessagePromptAdorner's attached
 * values. The three shorter overloads pass false for manual removal or null for the placement
 * callback, and each ends in the four-argument form. That form stores the text, the manual-removal
 * flag and the callback first, and only then sets the open flag.
 */
using System.Windows;

namespace Lib.Controls.Primitives
{
    public static class MessagePromptHelper
    {
        /// <summary>
        /// 显示MessagePrompt
        /// </summary>
        /// <param name="control">支持MessagePrompt的控件</param>
        /// <param name="prompt">提示的文本</param>
        public static void ShowMessagePrompt(this FrameworkElement control, string prompt)
        {
            ShowMessagePrompt(control, prompt, false, null);
        }

        /// <summary>
        /// 显示MessagePrompt
        /// </summary>
        /// <param name="control">支持MessagePrompt的控件</param>
        /// <param name="prompt">提示的文本</param>
        /// <param name="manualRemove">是否手动取消MessagePrompt控件</param>
        public static void ShowMessagePrompt(this FrameworkElement control, string prompt, bool manualRemove)
        {
            ShowMessagePrompt(control, prompt, manualRemove, null);
        }

        /// <summary>
        /// 显示MessagePrompt
        /// </summary>
        /// <param name="control">支持MessagePrompt的控件</param>
        /// <param name="prompt">提示的文本</param>
        /// <param name="customPromptPlacementCallback">自定义Prompt的位置回调</param>
        public static void ShowMessagePrompt(this FrameworkElement control, string prompt,
            CustomPromptPlacementCallback customPromptPlacementCallback)
        {
            ShowMessagePrompt(control, prompt, false, customPromptPlacementCallback);
        }

        /// <summary>
        /// 显示MessagePrompt
        /// </summary>
        /// <param name="control">支持MessagePrompt的控件</param>
        /// <param name="prompt">提示的文本</param>
        /// <param name="manualRemove">是否手动取消MessagePrompt控件</param>
        /// <param name="customPromptPlacementCallback">自定义Prompt的位置回调</param>
        public static void ShowMessagePrompt(this FrameworkElement control, string prompt, bool manualRemove,
            CustomPromptPlacementCallback customPromptPlacementCallback)
        {
            // An open prompt is closed first, so the set to true below is a change from false even
            // when a prompt was already showing.
            if (MessagePromptAdorner.GetIsOpenMessagePrompt(control))
            {
                MessagePromptAdorner.SetIsOpenMessagePrompt(control, false);
            }
            // These values are stored before opening, so they are in place when the open flag
            // changes.
            MessagePromptAdorner.SetPromptText(control, prompt);
            MessagePromptAdorner.SetIsManualRemove(control, manualRemove);
            // Set through PromptAdornerBase<MessagePrompt>; a null argument replaces any callback
            // left over from an earlier call.
            PromptAdornerBase<MessagePrompt>.SetCustomPromptPlacementCallback(control, customPromptPlacementCallback);
            MessagePromptAdorner.SetIsOpenMessagePrompt(control, true);
        }
    }
}
