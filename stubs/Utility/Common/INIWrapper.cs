// Stand-in for the product's INI file wrapper (TrackIt.Utility.Common), which is not available here:
// parsing and writing hand on to the ini-parser-netstandard package.
using System.IO;
using IniParser;
using IniParser.Model;

namespace TrackIt.Utility.Common
{
    /// <summary>
    /// A temporary INI file made by <see cref="INIHandler"/>.
    /// </summary>
    public class INIWrapper
    {
        private readonly FileIniDataParser _parser = new FileIniDataParser();

        internal INIWrapper(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }

        /// <summary>
        /// The key's value, or "" when the section or key is missing.
        /// </summary>
        public string GetINIValue(string section, string key)
        {
            KeyDataCollection keys = _parser.ReadFile(FilePath)[section];
            return keys == null ? "" : keys[key] ?? "";
        }

        public void WriteINIValue(string section, string key, string value)
        {
            IniData data = _parser.ReadFile(FilePath);
            data.Sections.AddSection(section);
            data[section][key] = value;
            _parser.WriteFile(FilePath, data);
        }

        /// <summary>
        /// Deletes the file and its temporary folder.
        /// </summary>
        public void DeleteTemporaryINIFile()
        {
            Directory.Delete(Path.GetDirectoryName(FilePath), true);
        }
    }
}
