/*
 * Declares one member that produces a Uri from a resource string, keeping callers apart from how
 * that Uri is built.
 */
namespace MultiCameraReview.Controls
{
    using MultiCameraReview.Common;
    using MultiCameraReview.Common.Message;
    using MultiCameraReview.Core;
    using MultiCameraReview.Core.Core;
    using MultiCameraReview.Core.Helper;
    using MultiCameraReview.Core.MediaToolKit;
    using MultiCameraReview.DataModel;
    using ObroRen;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO.IsolatedStorage;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Xml.Serialization;


    public interface IResourceManager
    {
        /// <summary>
        /// Takes a resource string and returns a Uri for it.
        /// </summary>
        Uri BuildResourceUriM(string resource);
    }
}
