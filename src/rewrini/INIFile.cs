/*
 * Reads one value from an INI file by scanning the whole file again on every call.
 */
using System.IO;

namespace rewrini
{
    public class INIFile
    {
        string _path;

        public INIFile(string path)
        {
            _path = path;
        }

        public string Read(string section, string key)
        {
            string current = "";
            foreach (string line in File.ReadAllLines(_path))
            {
                // A header must equal "[section]" exactly, with no spaces. The first matching key
                // wins, a missing key or section gives an empty string, and a missing file throws.
                if (line.StartsWith("["))
                    current = line;
                else if (current == "[" + section + "]" && line.StartsWith(key + "="))
                    return line.Substring(key.Length + 1);
            }
            return "";
        }
    }
}
