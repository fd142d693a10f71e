/*
 * Reads typed settings by section and entry. Subclasses supply the raw lookup and store; the typed
 * GetValue overloads here turn the raw object into a string, int or bool, and fall back to the
 * caller's default when the entry is missing or cannot be read as that type.
 */
using System;

namespace LorvaTia.SysProfile
{
    /// <summary>
    /// Settings kept as entries in named sections. A missing entry reads as the default given.
    /// </summary>
    public abstract class Profile
    {
        private readonly string name;

        protected Profile(string fileName)
        {
            this.name = fileName;
        }

        /// <summary>
        /// The file that holds the settings.
        /// </summary>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// Returns null when the entry is absent; each typed overload below treats that null as the
        /// signal to return its default.
        /// </summary>
        public abstract object GetValue(string section, string entry);

        public abstract void SetValue(string section, string entry, object value);

        public string GetValue(string section, string entry, string defaultValue)
        {
            object value = this.GetValue(section, entry);
            return value == null ? defaultValue : value.ToString();
        }

        public int GetValue(string section, string entry, int defaultValue)
        {
            int result;
            object value = this.GetValue(section, entry);
            // Text that is present but does not parse, e.g. "12a", also gives the default rather
            // than an error.
            return value != null && int.TryParse(value.ToString(), out result) ? result : defaultValue;
        }

        public bool GetValue(string section, string entry, bool defaultValue)
        {
            bool result;
            object value = this.GetValue(section, entry);
            if (value == null)
            {
                return defaultValue;
            }
            string text = value.ToString().Trim();
            // bool.TryParse takes "true" or "false" in any letter case.
            if (bool.TryParse(text, out result))
            {
                return result;
            }
            int number;
            // Integers are accepted too: "0" gives false, any other integer such as "2" or "-1"
            // gives true, and any other text gives the default.
            return int.TryParse(text, out number) ? number != 0 : defaultValue;
        }
    }
}
