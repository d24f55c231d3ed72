/*
 * A WPF control that shows one icon glyph: setting Icon, or applying the template, writes the enum
 * value as a single character into the template's PART_TextBlock, or clears it for _none.
 */
using System.Windows;
using System.Windows.Controls;

namespace TORBETOR.Font.Icons.WPF
{
  [TemplatePart(Name = PART_TextBlock, Type = typeof(TextBlock))]
  public class TorbetorIcon : Control
  {
    // constant
    #region constant

    private const string PART_TextBlock = "PART_TextBlock";

    #endregion

    // fields
    #region fields

    private TextBlock textBlock;

    #endregion

    // properties
    #region properties

    public IconType Icon
    {
      get { return (IconType)GetValue(IconProperty); }
      set { SetValue(IconProperty, value); }
    }

    #endregion

    // dependency properties
    #region dependency properties

    public static readonly DependencyProperty IconProperty =
      DependencyProperty.Register("Icon", typeof(IconType), typeof(TorbetorIcon),
        new PropertyMetadata(IconType._none, OnIconChanged));

    #endregion

    // constructors
    #region constructors

    public TorbetorIcon() { }

    static TorbetorIcon()
    {
      // Makes WPF look up the default style, and so the template, by this control's own type
      // rather than Control's.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(TorbetorIcon), new FrameworkPropertyMetadata(typeof(TorbetorIcon)));
    }

    #endregion

    // public methods
    #region public methods

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // Stays null when the template has no TextBlock named PART_TextBlock; Invalidate then does
      // nothing.
      textBlock = GetTemplateChild(PART_TextBlock) as TextBlock;
      // Needed because Icon may have been set before the template existed, when Invalidate
      // returned early.
      Invalidate();
    }

    #endregion
    // private static methods
    #region private static methods

    private static void OnIconChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var icon = d as TorbetorIcon;
      if (icon != null)
        icon.Invalidate();
    }

    #endregion
    // private methods
    #region private methods

    private void Invalidate()
    {
      if (textBlock == null)
        return;

      string result = "";
      if (Icon != IconType._none)
      {
        // The enum's numeric value is taken as the UTF-16 code of the glyph.
        char c = (char)Icon;
        result = c.ToString();
      }
      textBlock.Text = result;
    }

    #endregion
  }
}
