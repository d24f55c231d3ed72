namespace Lib.Controls.Primitives
{
    using System.Reflection;

    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    public class FormattedSlider : Slider
    {
        /// <summary>
        /// Caches the tooltip that the Slider base creates, once it has been read by reflection.
        /// </summary>
        private ToolTip _autoToolTip;

        /// <summary>
        /// The format for the automation tool tip. Uses standard format "String.Format" format specifiers.
        /// </summary>
        public string AutoToolTipFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Retrieves the automation tool tip that is automatically created by the Slider.
        /// </summary>
        protected ToolTip AutoToolTip
        {
            get
            {
                // Reads the Slider's private _autoToolTip field by reflection. If the field is not
                // found, the result stays null and formatting is skipped.
                if (_autoToolTip == null)
                {
                    FieldInfo fi = typeof(Slider).GetField("_autoToolTip", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (fi != null)
                    {
                        _autoToolTip = fi.GetValue(this) as ToolTip;
                    }
                }
                return _autoToolTip;
            }
        }

        protected override void OnThumbDragStarted(DragStartedEventArgs e)
        {
            // The base call writes the raw value into the tooltip first; the override then
            // replaces it with the formatted text.
            base.OnThumbDragStarted(e);
            if (AutoToolTip != null)
            {
                AutoToolTip.Content = FormatAutoToolTipContent(AutoToolTip.Content);
            }
        }

        protected override void OnThumbDragDelta(DragDeltaEventArgs e)
        {
            base.OnThumbDragDelta(e);
            if (AutoToolTip != null)
            {
                AutoToolTip.Content = FormatAutoToolTipContent(AutoToolTip.Content);
            }
        }

        /// <summary>
        /// Formats the String that will be shown in the automation tool tip.
        /// </summary>
        /// <param name="content">Content to be formatted.</param>
        /// <returns>Formatted output.</returns>
        protected virtual object FormatAutoToolTipContent(object content)
        {
            // The raw content is the single argument, so the format uses {0}; for example, "{0} %"
            // turns 42 into "42 %".
            if (!string.IsNullOrEmpty(AutoToolTipFormat))
            {
                return string.Format(AutoToolTipFormat, content);
            }
            return content;
        }
    }
}
