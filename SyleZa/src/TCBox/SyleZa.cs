/*
 * Implements a WPF control that edits a video timecode through a fixed-length input mask inside a
 * templated text box, with a combo box choosing the video standard. A mask string such as
 * "ii:ii:ii:ii" becomes a list of InputMaskChar entries, one per text position. The key,
 * text-input, paste and caret helpers consult that list to keep separators fixed and accept only
 * digits or a single '.'. Changing VideoStandart rebuilds the mask and lays the current TimeCode
 * onto it again. Return commits the edited text to TimeCode only after ValidateTextInternal
 * round-trips it through the timecode converter, and Escape restores the committed value. Template
 * parts are fetched in OnApplyTemplate, and the editing handlers expect PART_TimeCode to be
 * present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace TCBox {
    /// <summary>
    /// The template supplies these named parts, and OnApplyTemplate looks each one up by name; a
    /// missing part leaves its field null.
    /// </summary>
    [TemplatePart(Name = "PART_VideoStandard", Type = typeof(System.Windows.Controls.ComboBox))]
    [TemplatePart(Name = "PART_Valid", Type = typeof(System.Windows.Controls.TextBlock))]
    [TemplatePart(Name = "PART_TimeCode", Type = typeof(System.Windows.Controls.TextBox))]
    public class SyleZa : Control {
        /// <summary>
        /// One position of the mask: either a literal separator stored in Literal, or a placeholder
        /// described by ValidationFlags with Literal left as '\0'.
        /// </summary>
        class InputMaskChar {
            private InputMaskValidationFlags m_ValidationFlags;

            public InputMaskValidationFlags ValidationFlags {
                get { return m_ValidationFlags; }
                set { m_ValidationFlags = value; }
            }

            private char m_Literal;

            public char Literal {
                get { return m_Literal; }
                set { m_Literal = value; }
            }

            /// <summary>
            /// The NUL character marks a placeholder, so any other stored char counts as a literal.
            /// </summary>
            public bool IsLiteral() {
                return Literal != '\0';
            }

            /// <summary>
            /// Placeholders show '-' until typed over and literals show themselves, which is how
            /// GetDefaultText builds "--:--:--:--" from "ii:ii:ii:ii".
            /// </summary>
            public char GetDefaultChar() {
                return IsLiteral() ? Literal : '-';
            }

            public InputMaskChar(InputMaskValidationFlags validationFlags) {
                m_ValidationFlags = validationFlags;
                m_Literal = '\0';
            }

            /// <summary>
            /// Flags keep their default, None, for literal positions.
            /// </summary>
            public InputMaskChar(char literal) {
                m_Literal = literal;
            }

            /// <summary>
            /// Returns '\0' for a placeholder, so comparisons with ':' or ';' match only
            /// separators.
            /// </summary>
            public char ToChar() {
                return m_Literal;
            }
        }

        /// <summary>
        /// Only AllowInteger is ever produced, by IsPlaceholderChar for 'i' or 'I'.
        /// </summary>
        [Flags]
        protected enum InputMaskValidationFlags {
            None = 0,
            AllowInteger = 1,
        }

        /// <summary>
        /// Holds one entry per text position, so Count is the full text length; the caret may also
        /// sit at Count, just after the last char.
        /// </summary>
        private List<InputMaskChar> m_MaskChars = new List<InputMaskChar>();
        /// <summary>
        /// Fallback text for an empty TimeCode; it keeps the colon form even when a PAL mask puts
        /// ';' before the frames.
        /// </summary>
        private const string DefaultTimeCodeText = "--:--:--:--";

        public static readonly DependencyProperty IsValidTCProperty;
        public static DependencyProperty VideoStandartProperty;
        public static DependencyProperty TimeCodeProperty;

        /// <summary>
        /// Backed by a bool property that defaults to true; Text_CoerceValue writes it only when
        /// the validity actually differs.
        /// </summary>
        public System.Nullable<bool> IsValidTC {
            get { return GetValue(IsValidTCProperty) as System.Nullable<bool>; }
            set {
                SetValue(IsValidTCProperty, value);
            }
        }

        /// <summary>
        /// Holds the video standard by its enum name; the combo box binds its SelectedValue to this
        /// property, and each change rebuilds the mask.
        /// </summary>
        public string VideoStandart {
            get { return GetValue(VideoStandartProperty) as string; }
            set {
                SetValue(VideoStandartProperty, value);
            }
        }

        /// <summary>
        /// The committed value, set on Return after validation. The text box holds in-progress
        /// edits, and Escape or a failed Return restores the box from this value.
        /// </summary>
        public string TimeCode {
            get { return GetValue(TimeCodeProperty) as string; }
            set {
                SetValue(TimeCodeProperty, value);
            }
        }

        /// <summary>
        /// Each property's change callback runs on the owning control. Overriding DefaultStyleKey
        /// makes WPF look up the control's style by its own type.
        /// </summary>
        static SyleZa() {
            IsValidTCProperty = DependencyProperty.Register
            (
                "IsValidTC",
                typeof(bool),
                typeof(SyleZa),
                new PropertyMetadata(true, IsValidTC_Changed)
            );

            VideoStandartProperty = DependencyProperty.Register
            (
                "VideoStandart",
                typeof(string),
                typeof(SyleZa),
                new PropertyMetadata("PAL", VideoStandart_Changed)
            );

            TimeCodeProperty = DependencyProperty.Register
            (
                "TimeCode",
                typeof(string),
                typeof(SyleZa),
                new PropertyMetadata(DefaultTimeCodeText, TimeCode_Changed)
            );

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(SyleZa), new FrameworkPropertyMetadata(typeof(SyleZa)));
        }

        /// <summary>
        /// The mask is built here, so m_MaskChars is not empty from construction on. The template
        /// is not applied yet, so UpdateInputMask finds no text box to clear.
        /// </summary>
        public SyleZa() {
            //  Handle text pasting events.
            DataObject.AddPastingHandler(this, MaskedTextBox_Paste);
            UpdateInputMask("ii:ii:ii:ii");
        }

        public bool IsBusy = false;

        /// <summary>
        /// These fields are null until OnApplyTemplate sets them; the key, text-input and paste
        /// handlers use TimeCodeTextBox without null checks.
        /// </summary>
        public System.Windows.Controls.TextBox TimeCodeTextBox;
        public System.Windows.Controls.ComboBox VideoStandardComboBox;
        public System.Windows.Controls.TextBlock ValidTextBlock;
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            TimeCodeTextBox = GetTemplateChild("PART_TimeCode") as System.Windows.Controls.TextBox;
            if (TimeCodeTextBox != null) {
                // An empty, collapsed menu stands in for the text box's built-in one, so
                // right-clicking shows no menu.
                if (TimeCodeTextBox.ContextMenu == null) {
                    TimeCodeTextBox.ContextMenu = new System.Windows.Controls.ContextMenu();
                    TimeCodeTextBox.ContextMenu.Visibility = Visibility.Collapsed;
                }

                string displayText;
                // Text already present in the template is kept only if it validates, and it is
                // then shown in display form; otherwise the placeholder text is shown.
                if (TimeCodeTextBox.Text.Length > 0 &&
                    ValidateTextInternal(TimeCodeTextBox.Text, out displayText, true)) {
                    TimeCodeTextBox.Text = displayText;
                } else {
                    TimeCodeTextBox.Text = GetDefaultText();
                }
            }
            VideoStandardComboBox =
                GetTemplateChild("PART_VideoStandard") as System.Windows.Controls.ComboBox;
            if (VideoStandardComboBox != null) {
                // With SelectedValuePath set to "Content", the binding picks the item whose
                // Content equals VideoStandart, and a user selection writes that Content back.
                Binding binding = new Binding("VideoStandart");
                binding.Source = this;
                VideoStandardComboBox.SelectedValuePath = "Content";
                VideoStandardComboBox.SetBinding(System.Windows.Controls.ComboBox.SelectedValueProperty, binding);
                // The handler also sets VideoStandart, but only after checking that the name
                // parses.
                VideoStandardComboBox.SelectionChanged += m_VideoStandardComboBox_SelectionChanged;
            }

            ValidTextBlock =
                GetTemplateChild("PART_Valid") as System.Windows.Controls.TextBlock;
        }

        private static void IsValidTC_Changed(DependencyObject obj,
            DependencyPropertyChangedEventArgs e) {

        }

        /// <summary>
        /// Mirrors TimeCode into the text box once the template exists; changes made before that
        /// are not copied.
        /// </summary>
        private static void TimeCode_Changed(DependencyObject obj,
            DependencyPropertyChangedEventArgs e) {
            SyleZa __this = obj as SyleZa;
            if (__this == null) { return; }
            if (__this.TimeCodeTextBox == null) { return; }

            string newTimeCode = e.NewValue as string;
            // A short value is padded with the rest of the default text: "10:00" (5 chars) plus
            // ":--:--" gives "10:00:--:--". A value at least as long as the mask is shown
            // unchanged.
            if (!string.IsNullOrEmpty(newTimeCode)) {
                __this.TimeCodeTextBox.Text = newTimeCode.Length < __this.m_MaskChars.Count
                    ? newTimeCode + __this.GetDefaultText().Substring(newTimeCode.Length) : newTimeCode;
            } else {
                __this.TimeCodeTextBox.Text = DefaultTimeCodeText;
            }
        }

        private void m_VideoStandardComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            try {
                // An empty AddedItems, or an item that is not a ComboBoxItem, throws here, and the
                // catch then leaves VideoStandart unchanged.
                string selectedName = Convert.ToString(((ComboBoxItem)(e.AddedItems[0])).Content);
                // Parsed only to check the name; the item's own name is kept, as the combo box
                // selects by it and aliases share one value.
                Enum.Parse(typeof(Xviewer.TimeCode.videostandart), selectedName);
                VideoStandart = selectedName;
            } catch (Exception exc) {
                // An unknown enum name also ends up here, so that selection is ignored.
                string str = exc.Message;
            }
        }

        /// <summary>
        /// Maps the standard to a mask: the PAL variants use ';' before the frames, while NTSC and
        /// any other value use ':'.
        /// </summary>
        private static void VideoStandart_Changed(DependencyObject obj,
            DependencyPropertyChangedEventArgs e) {
            SyleZa __this = (SyleZa)obj;

            try {
                Xviewer.TimeCode.videostandart standart = (Xviewer.TimeCode.videostandart)
                    Enum.Parse(typeof(Xviewer.TimeCode.videostandart),
                    Convert.ToString(e.NewValue));

                switch (standart) {
                    case Xviewer.TimeCode.videostandart.NTSC_Drop:
                        __this.UpdateInputMask("ii:ii:ii:ii");
                        break;
                    case Xviewer.TimeCode.videostandart.NTSC_NonDrop:
                        __this.UpdateInputMask("ii:ii:ii:ii");
                        break;
                    case Xviewer.TimeCode.videostandart.PAL_Drop:
                        __this.UpdateInputMask("ii:ii:ii;ii");
                        break;
                    case Xviewer.TimeCode.videostandart.PAL_NonDrop:
                        __this.UpdateInputMask("ii:ii:ii;ii");
                        break;
                    default:
                        __this.UpdateInputMask("ii:ii:ii:ii");
                        break;
                }
                // UpdateInputMask blanked the text box, so the committed TimeCode is laid back
                // onto the new mask. For example, "10:00:00:00" becomes "10:00:00;00" under a PAL
                // mask.
                if (__this.TimeCodeTextBox != null) {
                    __this.UpdateTimeCodeAgainstMask(__this.TimeCode);
                }
            } catch (ArgumentException) {
                // A name that does not parse falls back to the colon mask. The relayout is skipped
                // in that case, so the text box stays blank.
                __this.UpdateInputMask("ii:ii:ii:ii");
            } catch (Exception) {
                __this.UpdateInputMask("ii:ii:ii:ii");
            }

        }

        /// <summary>
        /// Strips a trailing '.' from the text box before validating the whole text.
        /// </summary>
        public bool IsTextValid() {
            if (TimeCodeTextBox.Text.EndsWith(".")) {
                TimeCodeTextBox.Text = TimeCodeTextBox.Text.Remove((TimeCodeTextBox.Text.Length - 1));
            }
            string displayText;
            return ValidateTextInternal(TimeCodeTextBox.Text, out displayText, true);
        }

        protected override void OnInitialized(EventArgs e) {
            base.OnInitialized(e);
        }

        /// <summary>
        /// Editing of fixed positions happens here or in OnPreviewTextInput; keys this method does
        /// not mark handled go on to the text box.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);

            //  Return if there is no input mask otherwise we can't handle any input keys.
            if (m_MaskChars.Count == 0) {
                return;
            }

            // Delete clears every position, not just the one at the caret.
            if (e.Key == Key.Delete) {
                //  Reset whole text.
                TimeCodeTextBox.Text = GetDefaultText();
                TimeCodeTextBox.CaretIndex = 0;
                e.Handled = true;
                return;
            } else if (e.Key == Key.Back) {
                //  We can only delete chars if there is at least one char behind the caret or one selected.
                if ((TimeCodeTextBox.CaretIndex > 0) || (TimeCodeTextBox.SelectionLength > 0)) {
                    if (TimeCodeTextBox.SelectionLength > 0) {
                        DeleteSelectedText();
                    } else if (TimeCodeTextBox.CaretIndex < (m_MaskChars.Count + 1)) {
                        // Example: with the caret at 3 in "10:00:00:00", MoveBack skips the ':' at
                        // 2 and lands on 1. Position 1 is reset to '-', giving "1-:00:00:00" with
                        // the caret left at 1.
                        MoveBack();
                        char[] chars = TimeCodeTextBox.Text.ToCharArray();
                        chars[TimeCodeTextBox.CaretIndex] = m_MaskChars[TimeCodeTextBox.CaretIndex].GetDefaultChar();
                        int savedCaretIndex = TimeCodeTextBox.CaretIndex;
                        TimeCodeTextBox.Text = new string(chars);
                        TimeCodeTextBox.CaretIndex = savedCaretIndex;
                    }
                    e.Handled = true;
                    return;
                }
            } else if (e.Key == Key.Left) {
                MoveBack();
                e.Handled = true;
                return;
            } else if (e.Key == Key.Space) {
                //  Delete char if there is at least one char in front of the caret.
                if (TimeCodeTextBox.CaretIndex < m_MaskChars.Count) {
                    // Space blanks the char under the caret and steps to the next placeholder. At
                    // Count it does nothing, and beyond Count it steps back.
                    char[] chars = TimeCodeTextBox.Text.ToCharArray();
                    chars[TimeCodeTextBox.CaretIndex] = m_MaskChars[TimeCodeTextBox.CaretIndex].GetDefaultChar();
                    int saveCaretIndex = TimeCodeTextBox.CaretIndex;
                    TimeCodeTextBox.Text = new string(chars);
                    TimeCodeTextBox.CaretIndex = saveCaretIndex;
                    MoveForward();
                    e.Handled = true;
                    return;
                } else if (TimeCodeTextBox.CaretIndex == m_MaskChars.Count) {
                    e.Handled = true;
                    return;
                } else if (TimeCodeTextBox.CaretIndex > m_MaskChars.Count) {
                    MoveBack();
                    e.Handled = true;
                    return;
                }
            } else if (e.Key == Key.Right) {
                MoveForward();
                e.Handled = true;
                return;
            } else if (e.Key == Key.Return) {
                // Valid text becomes the committed TimeCode, which TimeCode_Changed echoes back
                // into the box; otherwise the edit is discarded.
                if (IsTextValid()) {
                    TimeCode = TimeCodeTextBox.Text;
                } else {
                    TimeCodeTextBox.Text = TimeCode;
                }
                return;
            } else if (e.Key == Key.Escape) {
                // Escape reverts the text without marking the key handled.
                TimeCodeTextBox.Text = TimeCode;
            }
        }

        /// <summary>
        /// Typing always starts at the selection start, so a selection is overwritten from its
        /// first char onward.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e) {
            base.OnPreviewTextInput(e);

            //  Move the caret to the start of the selection.
            TimeCodeTextBox.CaretIndex = TimeCodeTextBox.SelectionStart;

            //  Ignore characters outside of the range.
            if (TimeCodeTextBox.CaretIndex == m_MaskChars.Count) {
                // A caret at Count is after the last position, so the input is swallowed.
                e.Handled = true;
                return;
            }

            if (TimeCodeTextBox.CaretIndex < m_MaskChars.Count) {

                // A caret resting on a separator is first moved to the next placeholder, so the
                // digit lands there.
                if ((TimeCodeTextBox.Text[TimeCodeTextBox.CaretIndex] == ':') ||
                    (TimeCodeTextBox.Text[TimeCodeTextBox.CaretIndex] == ';')) {
                    MoveForward();
                }

                //  Check input character.
                bool validChar = ValidateInputChar(char.Parse(e.Text));
                // Any selection is reset to placeholders first. Then only the char at the caret is
                // replaced, and the caret steps past any separator.
                if (validChar == true) {
                    //  Replace selected text with default char.
                    if (TimeCodeTextBox.SelectionLength > 0) {
                        DeleteSelectedText();
                    }
                    char[] chars = TimeCodeTextBox.Text.ToCharArray();
                    chars[TimeCodeTextBox.CaretIndex] = char.Parse(e.Text);
                    int savedCaretIndex = TimeCodeTextBox.CaretIndex;
                    TimeCodeTextBox.Text = new string(chars);
                    TimeCodeTextBox.CaretIndex = savedCaretIndex;
                    MoveForward();
                }
                // Rejected chars are swallowed too, so the text box never inserts and the text
                // length stays equal to the mask length.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Accepts a char as soon as ValidateCharInternal does; the verdict does not depend on the
        /// flag being looped over.
        /// </summary>
        protected virtual bool ValidateInputChar(char input) {
            bool validInput = false;
            Array flags = Enum.GetValues(typeof(InputMaskValidationFlags));
            foreach (InputMaskValidationFlags flag in flags) {
                if (this.ValidateCharInternal(input)) {
                    validInput = true;
                    break;
                }
            }
            return validInput;
        }

        protected virtual bool ValidateTextInternal(string text, out string displayText, bool final = true) {
            // Starts from the placeholder text, so positions beyond the input stay '-'.
            StringBuilder displayTextBuilder = new StringBuilder(GetDefaultText());

            bool isValidText = !string.IsNullOrEmpty(text) && (text.Length <= m_MaskChars.Count);

            int i;
            // Only placeholder positions are copied, so literal positions keep the mask's
            // separator whatever the input has there. For example, "1" gives the display
            // "1-:--:--:--".
            if (isValidText) {
                for (i = 0; i < text.Length; i++) {
                    if (!m_MaskChars[i].IsLiteral()) {
                        if (ValidateInputChar(text[i])) {
                            displayTextBuilder[i] = text[i];
                        } else {
                            isValidText = false;
                        }
                    }
                }
            }

            displayText = displayTextBuilder.ToString();

            // From here the earlier result is replaced: the display text must survive conversion
            // to a number and back to an identical string.
            if (VideoStandart == string.Empty) { return false; }
            Xviewer.TimeCode.videostandart vs = (Xviewer.TimeCode.videostandart)
                Enum.Parse(typeof(Xviewer.TimeCode.videostandart), VideoStandart);
            Xviewer.TimeCode.tctype ttype = Xviewer.TimeCode.tctype.TC_type_ATC;
            // Converts as ATC, reusing the standard's enum value as the converter's video
            // constant; a result of 0 counts as invalid.
            ulong temp = TcConverters.ConvertFromStringToUInt64(
                displayText, (CIPRemoteConstants.LSM_Video)(int)vs, ttype);
            if (temp == 0) { return false; }
            global::TimeCode c = global::TimeCode.CreateTimeCodeFromUInt64(temp);

            // Only text identical to the formatted timecode passes, and ValidTextBlock's IsEnabled
            // mirrors the result.
            if (displayText == c.ToString()) {
                isValidText = true;
                if (ValidTextBlock != null) {
                    ValidTextBlock.IsEnabled = true;
                }
            } else {
                isValidText = false;
                if (ValidTextBlock != null) {
                    ValidTextBlock.IsEnabled = false;
                }
            }
            return isValidText;
        }

        /// <summary>
        /// Replaces the selected span with the same span of default text, keeping the length.
        /// Selecting "20:30" (start 3, length 5) in "10:20:30:40" yields "10:--:--:40" with the
        /// caret at 3.
        /// </summary>
        protected virtual void DeleteSelectedText() {
            StringBuilder sbText = new StringBuilder(TimeCodeTextBox.Text);
            string defaultText = GetDefaultText();
            int saveSelectionStart = TimeCodeTextBox.SelectionStart;
            int saveSelectionLength = TimeCodeTextBox.SelectionLength;
            sbText.Remove(saveSelectionStart, saveSelectionLength);
            sbText.Insert(saveSelectionStart, defaultText.Substring(saveSelectionStart, saveSelectionLength));
            TimeCodeTextBox.Text = sbText.ToString();
            TimeCodeTextBox.CaretIndex = saveSelectionStart;
        }

        /// <summary>
        /// Only 'i', in either case, is a placeholder; every other mask char becomes a literal.
        /// </summary>
        protected virtual bool IsPlaceholderChar(char character, out InputMaskValidationFlags validationFlags) {
            validationFlags = InputMaskValidationFlags.None;

            //  Convert char to upper char to be case insensitive.
            string characterString = character.ToString().ToUpper();

            //  Check for placeholder chars.
            switch (characterString) {
                case "I": validationFlags = InputMaskValidationFlags.AllowInteger;
                    break;
                default:
                    break;
            }

            return validationFlags != InputMaskValidationFlags.None;
        }

        #region Helpers

        /// <summary>
        /// Coerces a text value: null or empty becomes the placeholder text, anything else becomes
        /// its validated display form, and IsValidTC is written only when it changes.
        /// </summary>
        private static object Text_CoerceValue(DependencyObject obj,
            object value) {
            SyleZa __this = (SyleZa)obj;

            if (value == null || value.Equals(string.Empty)) {
                value = __this.GetDefaultText();
            } else if (value.ToString().Length > 0) {
                string validTimeCode;
                bool isValidTimeCode =
                    __this.ValidateTextInternal(value.ToString(), out validTimeCode);
                value = validTimeCode;
                if (__this.IsValidTC != isValidTimeCode) {
                    __this.IsValidTC = isValidTimeCode;
                }
            }
            return (value);
        }

        /// <summary>
        /// Validates input text after text has been pasted into the text box.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event data.</param>
        private void MaskedTextBox_Paste(object sender, DataObjectPastingEventArgs e) {
            // Get clipboard text
            if (e.DataObject.GetDataPresent(typeof(string))) {
                string clipboardData = e.DataObject.GetData(typeof(string)).ToString();
                // If all are valid then keep them
                string displayText;
                // Validated text replaces the whole box from position 0, whatever the caret or
                // selection. Text longer than the mask, or text failing the round trip, is
                // dropped.
                if (ValidateTextInternal(clipboardData, out displayText)) {
                    TimeCodeTextBox.Text = displayText;
                }
            }
            // Always cancel the paste
            e.CancelCommand();
        }

        /// <summary>
        /// Takes separators from the mask and every other char from timeCode, up to the shorter of
        /// the two lengths. An empty result leaves the text box untouched.
        /// </summary>
        private void UpdateTimeCodeAgainstMask(string timeCode) {
            StringBuilder computedText = new StringBuilder();
            for (int i = 0; i < m_MaskChars.Count && i < timeCode.Length; i++) {
                if ((m_MaskChars[i].ToChar() == ':') || (m_MaskChars[i].ToChar() == ';')) {
                    computedText.Append(m_MaskChars[i].ToChar());
                } else {
                    computedText.Append(timeCode[i]); 
                }
            }

            if (computedText.Length > 0) {
                int restoreCaretIndex = TimeCodeTextBox.CaretIndex;
                TimeCodeTextBox.Text = computedText.ToString();
                TimeCodeTextBox.CaretIndex = restoreCaretIndex;
            }
        }

        /// <summary>
        /// Also blanks the text box, so callers must write new text afterward;
        /// VideoStandart_Changed does this through UpdateTimeCodeAgainstMask.
        /// </summary>
        private void UpdateInputMask(string mask) {
            m_MaskChars.Clear();
            if (TimeCodeTextBox != null) {
                TimeCodeTextBox.Text = string.Empty;
            }
            InputMaskValidationFlags inputMaskValidationFlags = InputMaskValidationFlags.None;
            for (int i = 0; i < mask.Length; i++) {
                bool placeholderChar = IsPlaceholderChar(mask[i], out inputMaskValidationFlags);
                if (placeholderChar) {
                    m_MaskChars.Add(new InputMaskChar(inputMaskValidationFlags));
                } else {
                    m_MaskChars.Add(new InputMaskChar(mask[i]));
                }
            }
        }

        /// <summary>
        /// Accepts ASCII digits, which int.TryParse reads from a one-char string, and accepts '.'
        /// only while the text box holds no '.' yet.
        /// </summary>
        private bool ValidateCharInternal(char input) {
            int result = 0;
            bool validInput = false;
            if ((input == '.') && !TimeCodeTextBox.Text.Contains('.')) {
                validInput = true;
            } else {
                validInput = int.TryParse(input.ToString(), out result);
            }
            return (validInput);
        }

        /// <summary>
        /// The result's length always equals m_MaskChars.Count.
        /// </summary>
        private string GetDefaultText() {
            StringBuilder maskText = new StringBuilder();
            foreach (InputMaskChar item in m_MaskChars) {
                maskText.Append(item.GetDefaultChar());
            }
            return maskText.ToString();
        }

        /// <summary>
        /// Steps right past separators and may stop at Count, after the last char: from 1 it lands
        /// on 3, and from 10 on 11. At Count it does nothing.
        /// </summary>
        private void MoveForward() {
            int caretIndex = TimeCodeTextBox.CaretIndex;
            while (caretIndex < m_MaskChars.Count) {
                caretIndex++;
                if ((caretIndex == m_MaskChars.Count) || !m_MaskChars[caretIndex].IsLiteral()) {
                    TimeCodeTextBox.CaretIndex = caretIndex;
                    return;
                }
            }
        }

        /// <summary>
        /// Steps left past separators but stops at 0 even if that position is a separator; at 0 it
        /// does nothing.
        /// </summary>
        private void MoveBack() {
            int caretIndex = TimeCodeTextBox.CaretIndex;
            while (caretIndex > 0) {
                caretIndex--;
                if ((caretIndex == 0) || !m_MaskChars[caretIndex].IsLiteral()) {
                    TimeCodeTextBox.CaretIndex = caretIndex;
                    return;
                }
            }
        }
        #endregion
    }
}
