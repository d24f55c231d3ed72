using System.Xml.Linq;


namespace LorviVel
{
    /// <summary>
    /// Useful extensions to the standard XML helper functions.
    /// </summary>
    static class XmlHelpers
    {
        /// <summary>
        /// Return the child element with the given name; create it if it doesn't exist.
        /// </summary>
        public static XElement GetOrCreateElement(this XContainer parent, string elemName)
        {
            // Element returns only the first direct child of that name, so with duplicates the
            // first one is reused.
            XElement elem = parent.Element(elemName);
            if (elem == null)
            {
                // A new element is appended as the last child, so repeated calls with one name
                // never add a second element.
                elem = new XElement(elemName);
                parent.Add(elem);
            }
            return elem;
        }

    }
}
