/*
 * A toggle button that finds a ToggleButton named Expander in its own template and, if
 * ExpanderStyle is set, gives that part the style. Loaded forces ApplyTemplate so the lookup runs
 * once the control is in the tree.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Win32;

namespace Lib.Controls.Primitives
{
	[TemplatePart(Name = EXPANDER_PART, Type=typeof(ToggleButton))]
	public class TreeListViewExpander : ToggleButton
	{
		private const string EXPANDER_PART = "Expander";

		#region ExpanderStyle

		public static readonly DependencyProperty ExpanderStyleProperty;

		public Style ExpanderStyle
		{
			get { return (Style)GetValue(ExpanderStyleProperty); }
			set { SetValue(ExpanderStyleProperty, value);  }
		}
	
		#endregion ExpanderStyle

	#region Construct

		static TreeListViewExpander()
		{
			ExpanderStyleProperty =
				DependencyProperty.Register
					(
						"ExpanderStyle",
						typeof(Style),
						typeof(TreeListViewExpander)
					);
			// Points the default style key at this type, so its look comes from a theme style
			// keyed by TreeListViewExpander.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewExpander), new FrameworkPropertyMetadata(typeof(TreeListViewExpander)));
		}

		public TreeListViewExpander()
		{
			Loaded += (d, e) => ApplyTemplate();
		}
	#endregion Construct

	#region Method

		public override void OnApplyTemplate()
		{
			SetExpander();
			base.OnApplyTemplate();
		}

		private void SetExpander()
		{
			// The part is looked up only while none is cached, and ExpanderStyle is copied at that
			// moment only; a later style or template change is not passed on, since the property
			// has no change callback.
			if (Expander == null)
			{
				Expander = (ToggleButton)Template.FindName(EXPANDER_PART, this);

				if (ExpanderStyle != null)
				{
					Expander.Style = ExpanderStyle;
				}
			}
		}
	#endregion Method

	#region Properties

		ToggleButton Expander { get; set; }

	#endregion Properties
	}
}
