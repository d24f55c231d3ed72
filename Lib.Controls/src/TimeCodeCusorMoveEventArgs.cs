/*
 * Holds event data for a time code cursor move (a move type plus an optional tag) and extension
 * helpers that move keyboard focus between the text boxes of a panel. The focus helpers look for
 * the current box among the panel's children, then focus the next box in the chosen direction,
 * skipping ":" and ";" separator boxes. If none follows, they rescan from the far end so focus
 * wraps around.
 */
using Lib.Base;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Lib.Controls
{
	public class TimeCodeCusorMoveEventArgs : EventArgs
	{
		public TimeCodeCusorMoveEventArgs(TimeCodeMoveType moveType, object tag = null)
		{
			this.MoveType = moveType;
			this.Tag = tag;
		}
		public TimeCodeMoveType MoveType { get; private set; }
		public object Tag { get; private set; }
	}

	internal static class TimeCodeExtensions
	{
		/// <summary>
		/// 设置选框右侧元素的光标
		/// </summary>
		public static void SetRigthFocus(this TextBox myTextBox, Panel layout, bool isFindSelf, out TextBox rightTextbox)
		{
			//注意：如果是递归调用函数，必须先给此返回值赋默认值
			rightTextbox = null;
			bool isSet = false;
			foreach (TextBox item in layout.Children)
			{
				if (object.Equals(item, myTextBox))
				{
					isFindSelf = true;
				}
				else if (isFindSelf && item.Text != ":" && item.Text != ";")
				{
					item.Focus();
					//set cusor to left 将光标置于左侧(SelectionStart属性始终为Text属性中的下标加1 如： 5的下标为1，则长度1为对应的光标)
					item.SelectionStart = 0;
					isSet = true;
					rightTextbox = item;
					break;
				}
			}
			if (!isSet)
			{
				// Rescanning with isFindSelf true makes the first non-separator box eligible, so
				// with boxes [HH, ":", MM] and MM current, focus wraps to HH.
				SetRigthFocus(myTextBox, layout, true,out rightTextbox);
			}
		}

		/// <summary>
		/// 设置选框左侧元素的光标
		/// </summary>
		public static void SetLeftFocus(this TextBox myTextBox, Panel layout, bool isFindSelf, out TextBox leftTextbox)
		{
			//注意：如果是递归调用函数，必须先给此返回值赋默认值
			leftTextbox = null;
			bool isSet = false;
			// Walking the children backwards makes the next match the nearest box to the left.
			for (int i = layout.Children.Count - 1; i >= 0; i--)
			{
				TextBox item = (TextBox)layout.Children[i];
				if (object.Equals(item, myTextBox))
				{
					isFindSelf = true;
				}
				else if (isFindSelf && item.Text != ":" && item.Text != ";")
				{
					item.Focus();
					//set cusor to rigth 将光标置于右侧(SelectionStart属性始终为Text属性中的下标加1 如： 5的下标为1，则长度1为对应的光标)
					item.SelectionStart = item.Text.Length;
					isSet = true;
					leftTextbox = item;
					break;
				}
			}
			if (!isSet)
			{
				SetLeftFocus(myTextBox, layout, true, out leftTextbox);
			}
		}

		public static void SetNumRanage(this TimeCodeTextBox textBox, string value)
		{
			// A range such as "0-59" splits into "0" and "59", giving a minimum of 0 and a maximum
			// of 59.
			var tmp = value.Split('-');
			textBox.MinimizeValue = tmp[0].ToUInt32();
			textBox.MaximizeValue = tmp[1].ToUInt32();
		}
	}
}
