/*
 * Restricts a TextBox to an hh:mm:ss time typed into the fixed mask "00:00:00". The text is kept
 * in step with a MaskedTextProvider that is created when the box loads. Typed characters, Space,
 * Backspace, Ctrl+X, Delete and paste are all intercepted. Each edits the provider rather than the
 * text box, then writes the provider's display string back and places the caret.
 * IsValidInputCharacter checks each digit against its slot and its neighbour, so hours stay at 23
 * or below and minutes and seconds at 59 or below. Text changes made from outside are pushed into
 * the provider through a value-changed hook.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace AttachedBehaviours
{
	public class TextBoxInputMaskBehavior : Behavior<System.Windows.Controls.TextBox>
	{
		/// <summary>
		/// This character marks an emptied slot when Space, Backspace, Delete or a selection clears
		/// it, and it is also the default PromptChar.
		/// </summary>
		private const char DefaultInputMaskCharacter = '-';
		/// <summary>
		/// Each '0' needs a digit and the colons are literals at indexes 2 and 5, so the edit
		/// positions are 0, 1, 3, 4, 6 and 7.
		/// </summary>
		private const string _inputMask = "00:00:00";

		public static readonly DependencyProperty PromptCharProperty = DependencyProperty.Register("PromptChar", typeof(char), typeof(TextBoxInputMaskBehavior), new PropertyMetadata(DefaultInputMaskCharacter));

		public char PromptChar
		{
			get
			{
				return (char) GetValue(PromptCharProperty);
			}
			set { SetValue(PromptCharProperty, value); } 
		}

		/// <summary>
		/// This is assigned in the Loaded handler, not in OnAttached.
		/// </summary>
		public MaskedTextProvider Provider { get; private set; }

		protected override void OnAttached()
		{
			base.OnAttached();

			AssociatedObject.Loaded += AssociatedObjectLoaded;

			AssociatedObject.PreviewTextInput += AssociatedObjectPreviewTextInput;
			AssociatedObject.PreviewKeyDown += AssociatedObjectPreviewKeyDown;

			DataObject.AddPastingHandler(AssociatedObject, Pasting);
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();

			AssociatedObject.Loaded -= AssociatedObjectLoaded;

			AssociatedObject.PreviewTextInput -= AssociatedObjectPreviewTextInput;
			AssociatedObject.PreviewKeyDown -= AssociatedObjectPreviewKeyDown;

			DataObject.RemovePastingHandler(AssociatedObject, Pasting);
		}

		private void AssociatedObjectLoaded(object sender, RoutedEventArgs e)
		{
			Provider = new MaskedTextProvider(_inputMask, CultureInfo.InvariantCulture);
			// The existing text is loaded before PromptChar is set, and ToDisplayString then shows
			// empty slots with that prompt character.
			Provider.Set(AssociatedObject.Text);
			Provider.PromptChar = PromptChar;
			AssociatedObject.Text = Provider.ToDisplayString();

			DependencyPropertyDescriptor textProp = DependencyPropertyDescriptor.FromProperty(System.Windows.Controls.TextBox.TextProperty, typeof(System.Windows.Controls.TextBox));
			if (textProp != null)
			{
				// External Text changes, such as from a binding, go through UpdateText. Changes
				// made by SetText come back here too, but they stop at UpdateText's equality
				// check.
				textProp.AddValueChanged(AssociatedObject, (s, args) =>
				{
					UpdateText();
				});
			}
		}

		/// <summary>
		/// Position 0 allows 0-2, or only 0-1 when the hour's second digit is above 3. Position 1
		/// allows only 0-3 after a leading 2. Example: with "2-" typed, a 5 at position 1 is
		/// refused. Positions 2, 5 and any beyond 7 return false.
		/// </summary>
		private bool IsValidInputCharacter(string currentInputStr, char chr, int position)
		{
			bool charVal = false;

			switch (position)
			{
				case 0:
					if (currentInputStr[1] > '3')
						charVal = (chr >= '0' && chr <= '1');
					else
						charVal = (chr >= '0' && chr <= '2');
					break;
				case 1:
					if (currentInputStr[0] == '2') 
						charVal = (chr >= '0' && chr <= '3');
					else
						charVal = true;
					break;
				case 3: charVal = (chr >= '0' && chr <= '5'); break;
				case 4: charVal = true; break;
				case 6: charVal = (chr >= '0' && chr <= '5'); break;
				case 7: charVal = true; break;
			}

			return charVal;
		}

		private void AssociatedObjectPreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			// Any selection is blanked in the provider first, so the typed character replaces it.
			ProcessSelectedText();

			// The caret skips forward over a colon, so typing at index 2 writes index 3.
			int pos = GetNextCharacterPosition(AssociatedObject.SelectionStart);

			// The neighbour rules read the text box's current text, not the provider.
			if (!IsValidInputCharacter(AssociatedObject.Text, e.Text[0], pos))
			{
				e.Handled = true;
				return;
			}

			if (Provider.Replace(e.Text, pos))
			{
				pos++;
			}
			pos = GetNextCharacterPosition(pos);

			RefreshText(pos);

			// Handled is always set, so the TextBox never inserts the character itself.
			e.Handled = true;
		}

		private void AssociatedObjectPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Space)
			{
				if (ProcessSelectedText())
				{
					RefreshText(AssociatedObject.SelectionStart);
				}
				else
				{
					int nextCharPosition = GetNextCharacterPosition(AssociatedObject.SelectionStart);

					// With no selection, Space blanks the next slot and moves the caret past it.
					if (Provider.Replace(DefaultInputMaskCharacter, nextCharPosition))
						RefreshText(++nextCharPosition);
				}
				e.Handled = true;
				return;
			}
			else if (e.Key == Key.Back || (((Keyboard.Modifiers & ModifierKeys.Control) != 0) && e.Key == Key.X))
			{
				if (((Keyboard.Modifiers & ModifierKeys.Control) != 0) && e.Key == Key.X)
				{
					// Ctrl+X copies the selection to the clipboard, then blanks it the same way
					// Backspace does.
					Clipboard.SetText(((System.Windows.Controls.TextBox)sender).SelectedText);
				}

				if (ProcessSelectedText())
				{
					RefreshText(AssociatedObject.SelectionStart);
				}
				else
				{
					if (AssociatedObject.SelectionStart == 0)
						return;

					// Example: with the caret at 3 after "12:", index 2 is a colon rather than an
					// edit position, so Backspace steps back to 1 and blanks the hour's second
					// digit.
					int previousCharPosition = AssociatedObject.SelectionStart - 1;

					if (!Provider.IsEditPosition(previousCharPosition))
						previousCharPosition--;

					if (Provider.Replace(DefaultInputMaskCharacter, previousCharPosition))
						RefreshText(previousCharPosition);
				}

				e.Handled = true;
				return;
			}
			else if (e.Key == Key.Delete)
			{
				if (ProcessSelectedText())
				{
					RefreshText(AssociatedObject.SelectionStart);
				}
				else
				{
					int caretPosition = AssociatedObject.SelectionStart;

					if (Provider.IsEditPosition(caretPosition))
					{
						switch (caretPosition)
						{
							case 0:
							case 3:
							case 6:
								// Delete shifts the second digit of a pair left into the first. A
								// leading hour digit above 2, or a leading minute or second digit
								// above 5, is refused, since it would give 30 or more hours, or 60
								// or more minutes or seconds.
								if (((caretPosition == 0) && (AssociatedObject.Text[caretPosition + 1] > '2')) || ((caretPosition != 0) && (AssociatedObject.Text[caretPosition + 1] > '5'))) // Prevent 30+ hours, 60+ minutes or seconds
									Provider.Replace(DefaultInputMaskCharacter, caretPosition);
								else
									Provider.Replace(AssociatedObject.Text[caretPosition + 1], caretPosition);
								caretPosition++;
								break;
						}

						// Example: with "12:34" and the caret at 3, slot 3 becomes 4 and slot 4 is
						// blanked, giving "12:4-". The caret stays where it was.
						if (Provider.Replace(DefaultInputMaskCharacter, caretPosition))
							RefreshText(AssociatedObject.SelectionStart);
					}
				}

				e.Handled = true;
				return;
			}
		}

		private void Pasting(object sender, DataObjectPastingEventArgs e)
		{
			//When data is pasted in the textbox try inserting it, if successful set the text manually
			if (e.DataObject.GetDataPresent(typeof(string)))
			{
				string clipboard = (string)e.DataObject.GetData(typeof(string));
				int pos = GetNextCharacterPosition(AssociatedObject.SelectionStart);

				//lets make sure the text to be pasted is insertable first
				//we don't want the user manually entering some crazy invalid string like: "!@#!$#"
				var tempText = new StringBuilder(_inputMask.Length);
				// The paste check runs against all zeros, so the neighbour rules for positions 0
				// and 1 see a 0, not the current text.
				tempText.Insert(0, "0", _inputMask.Length);

				// Each pasted character is checked at the index it would land on. A character
				// landing beyond index 7 fails the check and cancels the paste.
				for (int i = pos; i < pos + clipboard.Length; i++)
				{
					if (clipboard[i - pos] != ':')	// ':' is always valid
					{
						if (!IsValidInputCharacter(tempText.ToString(), clipboard[i - pos], i))
						{
							e.CancelCommand();
							return;
						}
					}
				}

				if (Provider.Replace(clipboard, pos))
				{
					RefreshText(pos + clipboard.Length);
				}
			}

			// The paste command is cancelled in every case, so only the provider's update reaches
			// the text box.
			e.CancelCommand();
		}

		private void UpdateText()
		{
			// This early return ends the cycle in which SetText fires the Text change hook again.
			if (Provider.ToDisplayString().Equals(AssociatedObject.Text))
				return;

			var isValidText = Provider.Set(AssociatedObject.Text);

			// If the provider rejects the new text, the text box keeps the text as given.
			SetText(isValidText ? Provider.ToDisplayString() : AssociatedObject.Text);
		}

		private bool ProcessSelectedText()
		{
			// A full 8-character selection clears the text box, and that Text change goes through
			// UpdateText. This branch still returns false, so callers take their no-selection
			// path.
			if (AssociatedObject.SelectionLength == 8)
			{
				AssociatedObject.Clear();
			}
			else if (AssociatedObject.SelectionLength != 0)
			{
				var temptext = new StringBuilder(AssociatedObject.SelectionLength);
				// The replacement is a run of mask characters as long as the selection, with
				// colons kept at indexes 2 and 5. Example: a selection starting at 1 with length 3
				// gives "-:-".
				temptext.Insert(0, (DefaultInputMaskCharacter).ToString(), AssociatedObject.SelectionLength);

				for (int i = AssociatedObject.SelectionStart; i < AssociatedObject.SelectionStart + AssociatedObject.SelectionLength; i++)
				{
					if (i == 2 || i == 5)
					{
						temptext[i - AssociatedObject.SelectionStart] = ':';
					}
				}

				int characterPosition;
				MaskedTextResultHint hint;
				if (Provider.Replace(temptext.ToString(), AssociatedObject.SelectionStart, AssociatedObject.SelectionStart + AssociatedObject.SelectionLength - 1, out characterPosition, out hint))
				{
					return true;
				}
			}

			return false;
		}

		private void RefreshText(int position)
		{
			SetText(Provider.ToDisplayString());
			// The caret is restored after the text is written, because assigning Text resets the
			// selection.
			AssociatedObject.SelectionStart = position;
		}

		private void SetText(string text)
		{
			//if text has been entirely removed we want empty text, not just spaces and colons
			AssociatedObject.Text = String.IsNullOrWhiteSpace(text) ? string.Empty : text;
		}

		/// <summary>
		/// Example: starting from 2 this returns 3; starting from 8 no edit position is found, so 8
		/// is returned.
		/// </summary>
		private int GetNextCharacterPosition(int startPosition)
		{
			//might be a void position (-1), in which case we want original position
			var position = Provider.FindEditPositionFrom(startPosition, true);
			if (position == -1)
				return startPosition;

			return position;
		}
	}
}
