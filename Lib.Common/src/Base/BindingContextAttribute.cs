using System;

namespace Lib.Base
{
    /// <summary>
    /// Names the view model a view binds to, and whether that view model is a singleton (taken
    /// from its static Instance property) or created for each view.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class BindingContextAttribute : Attribute
    {
        public BindingContextAttribute(Type viewModel, bool isSingleTone = false)
        {
            ViewModel = viewModel;
            IsSingleTone = isSingleTone;
        }

        public Type ViewModel { get; private set; }

        public bool IsSingleTone { get; private set; }
    }
}
