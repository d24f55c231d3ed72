namespace MultiCameraReview.Common
{
    using System;
    using GalaSoft.MvvmLight.Command;
    using MultiCameraReview.Core.Core;

    /// <summary>
    /// A window model that the view closes through the command it hands in.
    /// </summary>
    /// <typeparam name="TResult">Return type</typeparam>
    public interface ICloseWindow<TResult>
    {
        RelayCommand<Tuple<DialogResults, TResult>> CloseDialog { set; }
    }
}
