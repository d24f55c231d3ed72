/*
 * Shows a message box by storing its button set, button captions, text and completion handler as
 * attached values on a UIElement, then setting the show flag. The companion check reads that same
 * flag back. The chosen result reaches the handler wrapped in CompletedResultEventArgs.
 */
using System;
using System.Windows;

namespace Lib.Controls.Primitives
{
    public static class AdornerMessageBoxHelper
    {
        public static void ShowAdornerMsgBox(
            UIElement adornerUIElement,
            string content,
            EventHandler<CompletedResultEventArgs> handler,
            AdornerMessageBoxButtonEx button,
            string OkButtonContent = "OK",
            string CancelButtonContent = "Cancel"
            )
        {
            AdornerMessageBox.SetMsgBoxButton(adornerUIElement, button);
            AdornerMessageBox.SetMsgBoxButtonOkContent(adornerUIElement, OkButtonContent);
            AdornerMessageBox.SetMsgBoxButtonCancelContent(adornerUIElement, CancelButtonContent);
            AdornerMessageBox.SetMsgBoxText(adornerUIElement, content);
            AdornerMessageBox.SetCompletedResult(adornerUIElement, handler);
            // Set after all the other values, so they are already stored on the element by the
            // time the show flag becomes true.
            AdornerMessageBox.SetIsShowMsgBox(adornerUIElement, true);
        }

        public static bool IsExistsAdornerMsgBox(UIElement adornerUIElement)
        {
            return AdornerMessageBox.GetIsShowMsgBox(adornerUIElement);
        }
    }

    /// <summary>
    /// Carries the button result to the handler passed to ShowAdornerMsgBox; Result can only be set
    /// through the constructor.
    /// </summary>
    public class CompletedResultEventArgs : EventArgs
    {
        public CompletedResultEventArgs(AdornerMessageBoxResult result)
        {
            this.Result = result;
        }

        public AdornerMessageBoxResult Result
        {
            get;
            private set;
        }
    }
}
