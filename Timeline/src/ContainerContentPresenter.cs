using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Timeline
{
    /// <summary>
    /// Shows the panel template named by ContentTemplatePropertyName of the templated control T and
    /// hands the panel to T as a host (SetHost).
    /// </summary>
    public abstract class ContainerContentPresenter<T> : ContentPresenter where T : Control
    {
        protected ContainerContentPresenter()
        {
            Loaded += (sender, e) =>
            {
                var owner = TemplatedParent as T;
                if (owner == null)
                {
                    return;
                }
                SetBinding(ContentTemplateProperty, new Binding(ContentTemplatePropertyName) { Source = owner });
                ApplyTemplate();
                var panel = VisualTreeHelper.GetChildrenCount(this) > 0 ? VisualTreeHelper.GetChild(this, 0) as Panel : null;
                if (panel != null)
                {
                    SetHost(owner, panel);
                }
            };
        }

        protected abstract void SetHost(T control, Panel panel);

        protected abstract string ContentTemplatePropertyName { get; }
    }
}
