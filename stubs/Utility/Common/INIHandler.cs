// Stand-in for the product's INI helpers (TrackIt.Utility.Common), which are not available here.
using System;
using System.IO;

namespace TrackIt.Utility.Common
{
    /// <summary>
    /// Turns stored INI content into a temporary file that can be read and written by section and
    /// key, and back.
    /// </summary>
    public static class INIHandler
    {
        /// <summary>
        /// Writes the bytes to a file of the given name in a new temporary folder of its own, so two
        /// callers never share a file.
        /// </summary>
        public static INIWrapper ConvertByteArrayToFile(string fileName, byte[] content)
        {
            string folder = Path.Combine(Path.GetTempPath(), "TrackIt.INI." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, fileName);
            File.WriteAllBytes(path, content ?? new byte[0]);
            return new INIWrapper(path);
        }

        public static byte[] ConvertINIFileToByteArray(INIWrapper wrapper)
        {
            return File.ReadAllBytes(wrapper.FilePath);
        }
    }
}
