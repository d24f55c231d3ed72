using System;
using System.IO;
using System.Security.Cryptography;

namespace Lib.Verification
{
    /// <summary>
    /// Signs a file by keeping the SHA-256 of its content in "&lt;file&gt;.sign" beside it, and
    /// tells whether the file has changed since.
    /// </summary>
    public static class FileVerification
    {
        private const string SignExtension = ".sign";

        /// <summary>
        /// Writes the signature of the file; errorMessage is empty on success. When hidden is
        /// true the signature file is marked hidden.
        /// </summary>
        public static bool GenerateVerification(string filePath, out string errorMessage, bool hidden)
        {
            errorMessage = string.Empty;
            try
            {
                var signPath = filePath + SignExtension;
                if (File.Exists(signPath))
                {
                    File.SetAttributes(signPath, FileAttributes.Normal);
                }
                File.WriteAllText(signPath, ComputeHash(filePath));
                if (hidden)
                {
                    File.SetAttributes(signPath, FileAttributes.Hidden);
                }
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = string.Format("GenerateVerification {0} failed: {1}", filePath, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// True when the file no longer matches its signature, or has none; message says why.
        /// </summary>
        public static bool VerificationChanged(string filePath, ref string message)
        {
            var signPath = filePath + SignExtension;
            try
            {
                if (!File.Exists(signPath))
                {
                    message = string.Format("{0} is not signed.", filePath);
                    return true;
                }
                if (File.ReadAllText(signPath).Trim() != ComputeHash(filePath))
                {
                    message = string.Format("{0} was changed after it was signed.", filePath);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                message = string.Format("VerificationChanged {0} failed: {1}", filePath, ex.Message);
                return true;
            }
        }

        private static string ComputeHash(string filePath)
        {
            using (var sha = SHA256.Create())
            using (var stream = File.OpenRead(filePath))
            {
                return BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", string.Empty);
            }
        }
    }
}
