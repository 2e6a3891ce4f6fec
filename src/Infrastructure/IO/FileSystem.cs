namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// Abstraction for the filesystem class
    /// </summary>
    public sealed class FileSystem
    {
        /// <summary>
        /// Check whether the specified directory exists
        /// </summary>
        /// <param name="filePath">The path of the directory</param>
        /// <returns>True if directory exists</returns>
        public static bool Exists(string filePath)
        {
            // This checks for a directory, so a path to an existing file returns false.
            return Directory.Exists(filePath);
        }

        /// <summary>
        /// Creates a directory
        /// </summary>
        /// <param name="directoryPath">The path of the directory</param>
        public static void CreateDirectory(string directoryPath)
        {
            Directory.CreateDirectory(directoryPath);
        }

        /// <summary>
        /// Check for write access in the specified directory
        /// </summary>
        /// <param name="directoryPath">The path of the directory</param>
        /// <returns>True if it has write access</returns>
        public static bool HasWriteAccess(string directoryPath)
        {
            // Only UnauthorizedAccessException means no access. Other IO errors, such as a missing
            // directory, propagate to the caller.
            try
            {
                // A GUID name keeps the probe from colliding with an existing file in the
                // directory.
                var tempFileName = Guid.NewGuid().ToString();
                var tempFilePath = Path.Combine(directoryPath, tempFileName);

                // The handle is closed before the delete, because an open handle would block the
                // delete.
                File.Create(tempFilePath).Close();
                File.Delete(tempFilePath);
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }

            return true;
        }
    }
}
