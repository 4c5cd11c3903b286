// Stand-in for ScriptHookVDotNet's GTA.ScriptSettings: an INI file read and written by the ini-parser package.
// Numbers are kept in the invariant culture and enums by name; a missing file loads empty.
using System;
using System.Globalization;
using System.IO;
using IniParser.Model;
using IniParser.Parser;

namespace GTA
{
    public sealed class ScriptSettings
    {
        private readonly string fileName;
        private readonly IniData data;

        private ScriptSettings(string fileName, IniData data)
        {
            this.fileName = fileName;
            this.data = data;
        }

        public static ScriptSettings Load(string filename) =>
            new ScriptSettings(filename, File.Exists(filename) ? new IniDataParser().Parse(File.ReadAllText(filename)) : new IniData());

        // A missing key, or a value that doesn't read as T, gives the default.
        public T GetValue<T>(string section, string name, T defaultvalue)
        {
            string value = data.Sections.ContainsSection(section) ? data[section][name] : null;
            if (value == null)
            {
                return defaultvalue;
            }
            try
            {
                return typeof(T).IsEnum ? (T)Enum.Parse(typeof(T), value.Trim(), true) : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
            {
                return defaultvalue;
            }
        }

        public void SetValue<T>(string section, string name, T value)
        {
            if (!data.Sections.ContainsSection(section))
            {
                data.Sections.AddSection(section);
            }
            data[section][name] = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public bool Save()
        {
            File.WriteAllText(fileName, data.ToString());
            return true;
        }
    }
}
