/*
 * Fills in ModelBase's abstract members with defaults that succeed or do nothing, and adds typed
 * parameters, a close-dialog command, localization lookup and messaging. Handlers are registered
 * on and removed from MessengerInstance, while outgoing messages go through the static
 * MessageSender instead. Subclasses override only the hooks they need and must supply LanguageKey.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using MultiCameraReview.Core;
using System.Windows.Threading;
using System.Windows;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Helper;
using Lib.Base;
using MultiCameraReview.Core.Extentions;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// Simple ViewModel class providing 'N' properties.
    /// Inherit from <see cref="ViewModelBase"/> to use Messaging.
    /// </summary>
    /// <typeparam name="TArgs">T type then viewmodel need</typeparam>
    public abstract class ViewModelBase<TArgs, TResult> : ModelBase
    , IParam<TArgs>
        , ICloseWindow<TResult>
    {

        #region protected fields
        #region Public Properties
        /// <summary>
        /// Close the dialog commond.
        /// </summary>
        public RelayCommand<Tuple<DialogResults, TResult>> CloseDialog { private get; set; }
        #endregion Public Properties
        protected abstract string LanguageKey { get; }
        #endregion
        protected IMessenger MessengerInstance
        {
            // Falls back to Messenger.Default when nothing, or null, has been assigned.
            get { return this._messengerInstance ?? Messenger.Default; }
            set { this._messengerInstance = value; }
        }

        private IMessenger _messengerInstance;


        /// <summary>
        ///  combin view finish.
        /// </summary>
        protected bool ViewIsLoad
        {
            get; private set;
        }


        #region Constructor
        /// <summary>
        /// Every view model starts on the default messenger; a subclass can replace it through the
        /// protected setter.
        /// </summary>
        protected ViewModelBase() : this(Messenger.Default)
        {
        }
        private ViewModelBase(IMessenger messenger)
        {
            this.MessengerInstance = messenger;
        }
        #endregion
        #region IViewModel

        /// <summary>
        /// Removes every registration this view model made on its messenger, the same as
        /// UnRegistorMessage.
        /// </summary>
        public override void Cleanup()
        {
            MessengerInstance.Unregister(this);
        }
        protected void PushFrame()
        {
            DispatcherPriority.SystemIdle.PushFrame();
        }
        public override bool ValidateData()
        {
            return true;
        }

        /// <summary>
        /// Views the was loaded.
        /// </summary>
        public override void AfterViewLoad()
        {
            // Stays true from here on; nothing in this class resets it.
            this.ViewIsLoad = true;
        }

        public override void AfterSourceInitialized()
        {
        }

        /// <summary>
        /// Closing is allowed unless a subclass overrides this.
        /// </summary>
        public override bool BeforeOnClose()
        {
            return true;
        }

        public override void LoadCompontents()
        {
        }

        public override void UnloadCompontents()
        {
        }
        #endregion IViewModel

        #region ISaveSession

        public override void SaveSession()
        {
        }

        #endregion ISaveSession



        #region IDialog

        public override Boolean? BeforUnLoad()
        {
            return true;
        }

        public virtual void RollBackSession()
        {
            //No Implement.
        }

        #endregion IDialog
        #region IRecieveDispatcher

        public override void RegistorRecieveMessage()
        {
        }

        public override void RegistorRecieveMessage<T>(Action<T> callAction)
        {
            // Registers with this instance as recipient, so Cleanup or UnRegistorMessage removes
            // the handler again.
            MessengerInstance.Register<T>(this, callAction);
        }

        public override void UnRegistorMessage()
        {
            MessengerInstance.Unregister(this);
        }
        #endregion IRecieveDispatcher

        #region ISendDispatcher

        public override void SendMessage<T>(T t)
        {
            // Sends through MessageSender rather than MessengerInstance, so replacing
            // MessengerInstance does not change where messages go.
            MultiCameraReview.Core.Core.Messenger.MessageSender.SendMessage(t);
        }

        protected void SendMessage<T>(params Object[] args)
            where T : class
        {
            // Builds the message through the constructor of T that matches args; Activator throws
            // MissingMethodException when none matches.
            var msg = (T)Activator.CreateInstance(typeof(T), args);
            SendMessage(msg);
        }

        #endregion ISendDispatcher

        protected void FireCloseDialogCommand(DialogResults result, TResult tresult)
        {
            // The command is read once into a local, and nothing happens when no close command has
            // been assigned.
            var command = CloseDialog;
            command?.Execute(new Tuple<DialogResults, TResult>(result, tresult));
        }

        /// <summary>
        ///     get string of  Localization.
        /// </summary>
        /// <param name="languegeSpace">Language space.</param>
        /// <param name="useLanguageKey">Use key of viewmodel as space.</param>
        protected string LocalizationResource(string key, string value, string languegeSpace = "", bool useLanguageKey = true)
        {
            // The key is the prefix plus key: LanguageKey "Main." and key "Title" give
            // "Main.Title". With useLanguageKey false, languegeSpace is the prefix.
            return LanguageResourceManager.Instance.LocalizationResource(
                $"{(useLanguageKey ? LanguageKey : languegeSpace)}{key}",
                value);
        }

        public override void SetParams(object t)
        {
            // A wrong type throws InvalidCastException, and null throws NullReferenceException
            // when TArgs is a value type.
            SetParam((TArgs)t);
        }

        public virtual void SetParam(TArgs t)
        {

        }
    }

    /// <summary>
    /// Simple ViewModel class providing 'N' properties.
    /// Inherit from <see cref="ViewModelBase"/> to use Messaging.
    /// </summary>
    public abstract class ViewModelBase : ViewModelBase<object, object>
    {
        /// <summary>
        /// Non-generic form for view models that take an object parameter and return an object
        /// result.
        /// </summary>
        protected ViewModelBase() { }
    }
}
