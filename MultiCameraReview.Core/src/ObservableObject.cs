using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace MultiCameraReview
{
    /// <summary>
    /// MvvmLight 4's ObservableObject with RaisePropertyChanging(() => Property), which MvvmLight
    /// 5.4.1.1 lacks. Classes under namespace MultiCameraReview that derive from ObservableObject
    /// get this one.
    /// </summary>
    public class ObservableObject : GalaSoft.MvvmLight.ObservableObject, INotifyPropertyChanging
    {
        public event PropertyChangingEventHandler PropertyChanging;

        protected void RaisePropertyChanging<T>(Expression<Func<T>> propertyExpression)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(GetPropertyName(propertyExpression)));
        }
    }
}
