/*
 * Supplies application settings from two sources. Fixed values, namely the URL templates, the date
 * format and the request timeout, are read from the loaded AppSettings. User options, namely the
 * mini view, the popups and the culture, are read from and written to the executable's
 * configuration file, which is opened again on every access. The typed getters fall back to a
 * built-in default when a key is absent or cannot be converted. The setters replace the key and
 * save the file straight away. The URL builders fill the templates with the selected culture's
 * name, so changing Culture changes every generated URL.
 */
using System;
using System.Configuration;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Globalization;

namespace ForumsBrowser.Common
{
    public static class Configuration
    {
        private static String ThreadUrlTemplate { get { return ConfigurationManager.AppSettings["ThreadUrlTemplate"]; } }

        private static String ForumUrlTemplate { get { return ConfigurationManager.AppSettings["ForumUrlTemplate"]; } }

        private static String ForumUrlSinceTemplate { get { return ConfigurationManager.AppSettings["ForumUrlSinceTemplate"]; } }

        public static String DateTimeXmlFormat { get { return ConfigurationManager.AppSettings["DateTimeXmlFormat"]; } }

        private static String AvailableForumUrlTemplate { get { return ConfigurationManager.AppSettings["AvailableForumsTemplate"]; } }

        /// <summary>
        /// The setting is in seconds and is converted to milliseconds, so 30 becomes 30000. A
        /// missing or non-numeric value makes Int32.Parse throw instead of falling back to a
        /// default.
        /// </summary>
        public static Int32 WebRequestTimeout { get { return Int32.Parse(ConfigurationManager.AppSettings["WebRequestTimeoutSeconds"]) * 1000; } }

        private static String Get(String key)
        {
            // The file is opened on each read, so a value saved by Set is picked up by the next
            // read.
            var conf = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // A missing key returns null, which Get<T> then turns into its default.
            if (conf.AppSettings.Settings[key] == null)
            {
                return null;
            }

            return conf.AppSettings.Settings[key].Value;
        }

        private static T Get<T>(String key, T defaultvalue) where T : IConvertible
        {
            try
            {
                // Converting null into a value type such as Boolean or Int32 throws and ends in
                // the catch. For example, "True" becomes true, while "abc" read as an Int32 throws
                // and yields the default.
                return (T)Convert.ChangeType(Get(key), typeof(T));
            }
            catch
            {
                return defaultvalue; // key doesnt exist in configssettings or couldnt be converted
            }
        }

        private static void Set(String key, String value)
        {
            // A null value leaves the stored setting as it is instead of writing anything.
            if (value != null)
            {
                var conf = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // The old entry is removed before adding so that the key holds only the new value.
                conf.AppSettings.Settings.Remove(key);
                conf.AppSettings.Settings.Add(key, value);
                // Every setter call writes the configuration file to disk at once.
                conf.Save();
            }
        }

        #region Properties

        public static Boolean IsMiniViewEnabled
        {
            get
            {
                // Stored as Boolean.ToString, so "True" or "False", which the getter converts
                // back.
                return Get<Boolean>("IsMiniViewEnabled", true);
            }
            set
            {
                Set("IsMiniViewEnabled", value.ToString());
            }
        }

        public static Int32 MiniViewMinHeight
        {
            get
            {
                return Get<Int32>("MiniViewMinHeight", 1);
            }
            set
            {
                Set("MiniViewMinHeight", value.ToString());
            }
        }

        public static Int32 PopupDuration
        {
            get
            {
                return Get<Int32>("PopupDuration", 10);
            }
            set
            {
                Set("PopupDuration", value.ToString());
            }
        }

        public static Int32 MaxPopupsCount
        {
            get
            {
                return Get<Int32>("MaxPopupsCount", 5);
            }
            set
            {
                Set("MaxPopupsCount", value.ToString());
            }
        }

        public static Boolean PopupsEnabled
        {
            get
            {
                return Get<Boolean>("PopupsEnabled", true);
            }
            set
            {
                Set("PopupsEnabled", value.ToString());
            }
        }

        public static CultureInfo Culture
        {
            get
            {
                // Unlike the typed settings, an absent key falls back to the thread's current
                // culture rather than a fixed default. An unknown stored name makes GetCultureInfo
                // throw.
                var conf = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                if (conf.AppSettings.Settings["SelectedCulture"] == null)
                {
                    return CultureInfo.CurrentCulture;
                }

                return CultureInfo.GetCultureInfo(conf.AppSettings.Settings["SelectedCulture"].Value);
            }
            set
            {
                var conf = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                conf.AppSettings.Settings.Remove("SelectedCulture");
                // Stores the culture name, for example "fr-FR", which the getter resolves back
                // into a CultureInfo.
                conf.AppSettings.Settings.Add("SelectedCulture", value.Name);
                conf.Save();
            }
        }
        #endregion

        #region url models

        public static String GetThreadUrl(String forumName, Guid threadId)
        {
            // Template placeholders are {0} for the culture name, {1} for the forum name and {2}
            // for the thread id.
            return String.Format(ThreadUrlTemplate, Culture.Name, forumName, threadId);
        }

        public static String GetForumUrl(String forumName, DateTime? since)
        {
            var sinceQuery = String.Empty;

            if (since.HasValue)
            {
                // Other kinds are relabelled as UTC without shifting the clock time, so a local
                // 10:00 is formatted as 10:00.
                if (since.Value.Kind != DateTimeKind.Utc)
                {
                    since = DateTime.SpecifyKind(since.Value, DateTimeKind.Utc);
                }

                // The date fills {0} of the since template. The result is appended to the forum
                // URL, and nothing is appended when since is null.
                sinceQuery = String.Format(ForumUrlSinceTemplate, since.Value);
            }

            return String.Format(ForumUrlTemplate, Culture.Name, forumName) + sinceQuery;
        }

        public static String AvailableForumsUrl
        {
            get
            {
                // The culture name fills {0}.
                return String.Format(AvailableForumUrlTemplate, Culture.Name);
            }
        }
        #endregion
    }
}
