/*
 * Declares the contract the view models here follow: an observable object whose lifecycle hooks,
 * message registration and sending, session saving, validation, closing checks and parameter
 * passing are all abstract. Nothing is implemented here, so a concrete subclass or an intermediate
 * base such as ViewModelBase must supply every member.
 */
using Lib.Base;
using Lib.Controls;
using MultiCameraReview.Core;
using MultiCameraReview.Core.Core;
using System;
using System.Linq;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// Simple ViewModel class providing 'N' properties.
    /// Inherit from <see cref="ViewModelBase"/> to use Messaging.
    /// </summary>
    public abstract class ModelBase : GalaSoft.MvvmLight.ObservableObject,  IViewModel
        , IRegistorMessageRecieve
        , ISaveSession
        , IRegistorMessageSender
        , IParam
    {

        public abstract void InitializeResources();
        public abstract void RegistorMessage();
        public abstract void AfterViewLoad();

        public abstract void AfterSourceInitialized();

        public abstract void Cleanup();

        public abstract bool ValidateData();

        #region IViewModel

        public abstract bool BeforeOnClose();

        #endregion IViewModel

        #region IRecieveDispatcher


        public abstract void RegistorRecieveMessage();

        /// <summary>
        /// Registers a handler for messages of type T; UnRegistorMessage is the matching removal.
        /// </summary>
        public abstract void RegistorRecieveMessage<T>(Action<T> callAction);


        public abstract void UnRegistorMessage();
        #endregion IRecieveDispatcher
        #region ISaveSession

        /// <summary>
        ///     Save datat in the session.
        /// </summary>
        public abstract void SaveSession();

        #endregion ISaveSession

        #region ISendDispatcher

        public abstract void SendMessage<T>(T t) where T : class;

        #endregion ISendDispatcher

        /// <summary>
        ///     After mainWindow is exisit.
        /// </summary>
        public abstract Boolean? BeforUnLoad();

        public abstract void LoadCompontents();
        public abstract void UnloadCompontents();

        /// <summary>
        /// Receives the caller's parameter untyped; ViewModelBase casts it to its own argument
        /// type.
        /// </summary>
        public abstract void SetParams(object t);
    }
}
