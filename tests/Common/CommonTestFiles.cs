using System.Collections.Generic;
using System.IO;
using MultiCameraReview.Core.Helper;

namespace Tests.Common
{
    /// <summary>
    /// Files of the program's configuration folder that a test writes: the folder is the program's
    /// own (IOHelper.BaseBaseDirectory); what stood there before is put back afterwards.
    /// </summary>
    internal sealed class CommonTestFiles
    {
        private readonly Dictionary<string, byte[]> _saved = new Dictionary<string, byte[]>();

        /// <summary>
        /// The file as the program names it ("Config\\x"), in this system's path form.
        /// </summary>
        public static string PathOf(string relative)
        {
            return Path.Combine(IOHelper.BaseBaseDirectory, relative).Replace('\\', Path.DirectorySeparatorChar);
        }

        public string Keep(string relative)
        {
            var path = PathOf(relative);
            if (!_saved.ContainsKey(path))
            {
                _saved[path] = File.Exists(path) ? File.ReadAllBytes(path) : null;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return path;
        }

        public void Restore()
        {
            foreach (var file in _saved)
            {
                if (file.Value == null)
                {
                    File.Delete(file.Key);
                }
                else
                {
                    File.WriteAllBytes(file.Key, file.Value);
                }
            }
            _saved.Clear();
        }
    }
}
