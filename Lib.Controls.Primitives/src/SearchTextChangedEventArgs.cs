/*
 * Event data holding a search text, set in the constructor and read-only outside the class.
 */
namespace Lib.Controls.Primitives
{
    using System;

    public class SearchTextChangedEventArgs : EventArgs
    {
        public SearchTextChangedEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
