namespace MultiCameraReview.Common
{
    using System.Windows;

    /// <summary>
    /// The resource manager extensions.
    /// </summary>
    public static class ResourceManagerExtensions
    {

        /// <summary>
        /// The find resource.
        /// </summary>
        /// <param name="resourceDictionary">
        /// The resource dictionary.
        /// </param>
        /// <param name="resourceKey">
        /// The resource key.
        /// </param>
        /// <param name="isSearchedChild">
        /// The is searched child.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        public static object FindResource(
            this ResourceDictionary resourceDictionary,
            object resourceKey,
            bool isSearchedChild)
        {
            // Checks only this dictionary's own entries; isSearchedChild has no effect, and null
            // is returned when the key is absent.
            if (resourceDictionary.Contains(resourceKey))
            {
                return resourceDictionary[resourceKey];
            }

            return null;
        }
    }
}
