namespace MultiCameraReview.Controls
{
    using System;
    using System.Windows;

    /// <summary>
    /// Defines the <see cref="ResourceManager" />
    /// </summary>
    public class ResourceManager : IResourceManager
    {
        #region Static Methods

        /// <summary>
        /// The BuildResourcePath
        /// </summary>
        /// <param name="resource">The resource<see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string BuildResourcePath(string resource)
        {
            // The pack URI points into the MultiCameraReview.Controls assembly's Themes\Images
            // folder, so the image must be compiled there as a Resource; the name is inserted
            // verbatim with no escaping.
            return string.Format("pack://application:,,,/MultiCameraReview.Controls;component/Themes\\Images\\{0}", resource);
        }

        /// <summary>
        /// The BuildResourceUri
        /// </summary>
        /// <param name="resource">The resource<see cref="string"/></param>
        /// <returns>The <see cref="Uri"/></returns>
        public static Uri BuildResourceUri(string resource)
        {
            // Same path as BuildResourcePath, wrapped in an absolute Uri; a malformed resource
            // name throws UriFormatException here rather than when the image loads.
            return new Uri(string.Format("pack://application:,,,/MultiCameraReview.Controls;component/Themes\\Images\\{0}", resource));
        }

        #endregion

        #region IResourceManager implementation

        /// <summary>
        /// The BuildResourceUriM
        /// </summary>
        /// <param name="resource">The resource<see cref="string"/></param>
        /// <returns>The <see cref="Uri"/></returns>
        public Uri BuildResourceUriM(string resource)
        {
            // Instance wrapper so callers holding only IResourceManager get the same URI as the
            // static method.
            return BuildResourceUri(resource);
        }

        /// <summary>
        /// The BuildResource
        /// </summary>
        /// <param name="resourceName">The resourceName<see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string BuildResource(string resourceName)
        {
            // Resolves against the application's base directory on disk, not a pack URI, so the
            // file must be deployed beside the executable under Themes\Document.
            return $"{AppDomain.CurrentDomain.BaseDirectory}\\Themes\\Document\\{resourceName}";
        }

        /// <summary>
        /// 获取应用程序资源。
        /// </summary>
        /// <param name="resourceKey">资源名。</param>
        /// <returns>应用程序资源。</returns>
        public static T GetAppResource<T>(string resourceKey) where T : class
        {
            // FindResource throws when the key is missing; the "as" cast only turns a found
            // resource of the wrong type into null.
            return Application.Current.FindResource(resourceKey) as T;
        }

        #endregion
    }
}
