namespace MultiCameraReview.Common
{
    /// <summary>
    /// Represents a view model in MVVM.
    /// </summary>
    public interface IViewModel
    {
        /// <summary>
        /// Load resource
        /// </summary>
        void InitializeResources();
        /// <summary>
        /// Registor message register
        /// </summary>
        void RegistorMessage();
        /// <summary>
        /// Excuted after view load event
        /// </summary>
        void AfterViewLoad();

        /// <summary>
        /// Excuted after SourceInitialized event
        /// </summary>
        void AfterSourceInitialized();
        /// <summary>
        /// Viewmodel cleanup
        /// </summary>
        void Cleanup();
        /// <summary>
        /// Windown validate
        /// </summary>
        bool ValidateData();
        /// <summary>
        /// Viewmodel befor close 
        /// </summary>
        bool BeforeOnClose();

        /// <summary>
        /// Load Resource for UI
        /// </summary>
        void LoadCompontents();
        /// <summary>
        /// Unload Resource for UI
        /// </summary>
        void UnloadCompontents();
    }
}
