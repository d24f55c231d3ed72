/*
 * Static entry point for modal message boxes with an information, warning or error icon. Every
 * public overload funnels into the private Show that takes two actions, which builds a new
 * MessageBoxWindow from the text, button set, icon, caption strings, end-action text and
 * progress-bar flag, then returns what its ShowDialog(action, closeAction) returns. Overloads
 * without an owner pass a null Window, and overloads without actions reach it through the Show
 * that supplies no-op lambdas. Only the information family accepts actions, end-action text and a
 * progress bar, and caption texts default to "Ok", "No" and "Cancel".
 */
using System;
using System.Windows;

namespace Lib.Controls
{
    public static class MessageBoxEx
    {
        public static MessageBoxResultEx ShowInformation(Window owner, string messageBoxText)
        {
            return Show(owner, messageBoxText, MessageBoxButtonEx.Ok, MessageBoxImageEx.Information, "Ok");
        }

        public static MessageBoxResultEx ShowInformation(Window owner, string messageBoxText, MessageBoxButtonEx button, string okText = "Ok", string noText = "No", string cancelText = "Cancel")
        {
            return Show(owner, messageBoxText, button, MessageBoxImageEx.Information, okText, noText, cancelText);
        }

        public static MessageBoxResultEx ShowInformation(string messageBoxText)
        {
            // With a null owner the window has no parent; a single Ok button is shown with the
            // information icon.
            return Show((Window)null, messageBoxText, MessageBoxButtonEx.Ok, MessageBoxImageEx.Information, "Ok");
        }

        public static MessageBoxResultEx ShowInformation(string messageBoxText, MessageBoxButtonEx button, string okText = "Ok", string noText = "No", string cancelText = "Cancel")
        {
            return Show((Window)null, messageBoxText, button, MessageBoxImageEx.Information, okText, noText, cancelText);
        }

        /// <summary>
        /// The action and cancelAction are forwarded as the action and closeAction arguments of the
        /// dialog's ShowDialog. With the defaults, endActionText is empty and showProgressBar is
        /// false, the same values the Show without actions uses.
        /// </summary>
        public static MessageBoxResultEx ShowInformation(string messageBoxText, MessageBoxButtonEx button, Action action, Action cancelAction, string okText = "Ok", string noText = "No", string cancelText = "Cancel", string endActionText = "", bool showProgressBar = false)
        {
            return Show((Window)null, messageBoxText, button, MessageBoxImageEx.Information, action, cancelAction, okText, noText, cancelText, endActionText, showProgressBar);
        }

        public static MessageBoxResultEx ShowWarning(Window owner, string messageBoxText)
        {
            // The ok caption is left out here, so the Show default "Ok" applies, giving the same
            // caption as ShowInformation's explicit "Ok".
            return Show(owner, messageBoxText, MessageBoxButtonEx.Ok, MessageBoxImageEx.Warning);
        }

        public static MessageBoxResultEx ShowWarning(Window owner, string messageBoxText, MessageBoxButtonEx button, string okText = "Ok", string noText = "No", string cancelText = "Cancel")
        {
            return Show(owner, messageBoxText, button, MessageBoxImageEx.Warning, okText, noText, cancelText);
        }

        public static MessageBoxResultEx ShowWarning(string messageBoxText)
        {
            return Show((Window)null, messageBoxText, MessageBoxButtonEx.Ok, MessageBoxImageEx.Warning);
        }

        public static MessageBoxResultEx ShowWarning(string messageBoxText, MessageBoxButtonEx button, string okText = "Ok", string noText = "No", string cancelText = "Cancel")
        {
            return Show((Window)null, messageBoxText, button, MessageBoxImageEx.Warning, okText, noText, cancelText);
        }

        public static MessageBoxResultEx ShowError(Window owner, string messageBoxText)
        {
            return Show(owner, messageBoxText, MessageBoxButtonEx.Ok, MessageBoxImageEx.Error);
        }

        public static MessageBoxResultEx ShowError(Window owner, string messageBoxText, MessageBoxButtonEx button, string okText = "Ok", string noText = "No", string cancelText = "Cancel")
        {
            return Show(owner, messageBoxText, button, MessageBoxImageEx.Error, okText, noText, cancelText);
        }

        public static MessageBoxResultEx ShowError(string messageBoxText)
        {
            return Show((Window)null, messageBoxText, MessageBoxButtonEx.Ok, MessageBoxImageEx.Error);
        }

        public static MessageBoxResultEx ShowError(string messageBoxText, MessageBoxButtonEx button, string okText = "Ok", string noText = "No", string cancelText = "Cancel")
        {
            return Show((Window)null, messageBoxText, button, MessageBoxImageEx.Error, okText, noText, cancelText);
        }

        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="owner">拥有信息框的窗口</param>
        /// <param name="messageBoxText">信息框显示的文字</param>
        /// <param name="button">选择按钮样式值</param>
        /// <param name="icon">图标样式值</param>
        /// <param name="action">可选事件</param>
        /// <param name="closeAction">2次按钮事件</param>
        private static MessageBoxResultEx Show(Window owner, string messageBoxText, MessageBoxButtonEx button, MessageBoxImageEx icon, Action action, Action closeAction, string okText = "Ok", string noText = "No", string cancelText = "Cancel", string endActionText = "", bool showProgressBar = false)
        {
            // A fresh window is constructed for every call, so no dialog state carries over from
            // one message box to the next.
            MessageBoxWindow messageWindow = new MessageBoxWindow(owner, messageBoxText, button, icon, okText, noText, cancelText, endActionText, showProgressBar);

            return messageWindow.ShowDialog(action, closeAction);
        }

        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="owner">拥有信息框的窗口</param>
        /// <param name="messageBoxText">信息框显示的文字</param>
        /// <param name="button">选择按钮样式值</param>
        /// <param name="icon">图标样式值</param>
        private static MessageBoxResultEx Show(Window owner, string messageBoxText, MessageBoxButtonEx button, MessageBoxImageEx icon, string okText = "Ok", string noText = "No", string cancelText = "Cancel", string endActionText = "", bool showProgressBar = false)
        {
            // Empty lambdas stand in for the actions, so the window always receives non-null
            // delegates even when the caller supplies none.
            return Show(owner, messageBoxText, button, icon, () => { }, () => { }, okText, noText, cancelText, endActionText, showProgressBar);
        }
    }
}
