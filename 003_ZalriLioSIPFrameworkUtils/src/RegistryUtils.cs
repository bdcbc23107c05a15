/*
 * Stores SIP Framework settings under HKEY_LOCAL_MACHINE: the toolbar item list as one
 * semicolon-joined string, toolbar visibility as a "True"/"False" string, and auto-update as an
 * integer. Each getter opens the settings key read-only and returns a default (empty list or true)
 * when the key or value is missing or unreadable. Each setter opens or creates the key and
 * silently does nothing on any failure. Path properties give other code the plugins and log-level
 * locations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace ZalriLio.SIPFramework.Utils
{
    public static class RegistryUtils
    {
        /// <summary>
        /// Ends with a backslash so subkey names can be appended directly.
        /// </summary>
        private const string c_BaseRegistryPath = @"Software\ZalriLio\SIPFramework\";
        private const string c_SettingsRegistrySubPath = "Settings";
        private const string c_IsAutoUpdateEnabled = "AutoUpdate";
        private const string c_ZalriLioToolbarItems = "ZalriLioToolbarItems";
        private const string c_ZalriLioToolbarIsVisible = "ZalriLioToolbarVisible";

        public static List<string> GetZalriLioToolbarItems()
        {
            var items = new List<string>();
            try
            {
                // OpenSubKey returns null when the key does not exist.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SettingsRegistryPath))
                {
                    if (key == null)
                        return items;

                    // A stored value that is not a string makes this cast throw, which the catch
                    // turns into an empty list.
                    string val = (string)key.GetValue(c_ZalriLioToolbarItems);
                    // An empty stored string is an empty list, not a list holding one empty entry.
                    if (String.IsNullOrEmpty(val))
                        return items;

                    // Empty segments between adjacent separators are kept, so "A;;B" gives three
                    // entries, the middle one empty.
                    return val.Split(';').ToList();
                }
            }
            catch (Exception)
            {
                return items;
            }
        }

        public static void SetZalriLioToolbarItems(List<string> items)
        {
            try
            {
                // CreateSubKey opens the key for writing, creating it if needed; without write
                // access to LocalMachine it throws, and the catch drops the write.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SettingsRegistryPath))
                {
                    if (key == null)
                        return;

                    // ["A","B"] becomes "A;B", which GetZalriLioToolbarItems splits back; an empty
                    // list writes "", read back as an empty list.
                    string val = String.Join(";", items.ToArray());
                    key.SetValue(c_ZalriLioToolbarItems, val);
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        public static bool GetZalriLioToolbarIsVisible()
        {
            bool isVisible = true;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SettingsRegistryPath))
                {
                    if (key == null)
                        return isVisible;

                    // A missing value passes null to bool.Parse, which throws, so the catch yields
                    // the default true.
                    bool val = bool.Parse((string)key.GetValue(c_ZalriLioToolbarIsVisible));
                    return val;
                }
            }
            catch (Exception)
            {
                return isVisible;
            }
        }

        public static void SetZalriLioToolbarIsVisible(bool isVisible)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SettingsRegistryPath))
                {
                    if (key == null)
                        return;

                    // bool.ToString gives "True" or "False", both accepted by bool.Parse when read
                    // back.
                    string val = isVisible.ToString();
                    key.SetValue(c_ZalriLioToolbarIsVisible, val);
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        public static bool IsAutoUpdateEnabled()
        {
            bool isEnabled = true;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SettingsRegistryPath))
                {
                    if (key == null)
                        return isEnabled;

                    // The value must be stored as a DWORD; a missing or differently typed value
                    // makes the cast throw and leaves the default true.
                    int enabled = (int)key.GetValue(c_IsAutoUpdateEnabled);
                    // Any nonzero number, such as 2, counts as enabled.
                    isEnabled = enabled != 0;
                    return isEnabled;
                }
            }
            catch (Exception)
            {
                return isEnabled;
            }
        }

        private const string c_PluginsRegistrySubPath = "Plugins";
        private const string c_LogLevelString = "LogLevel";

        /// <summary>
        /// The registry path for all Plugins config
        /// </summary>
        /// <value>The plugins registry path.</value>
        public static string PluginsRegistryPath
        {
            // The base path ends with a backslash, giving Software\ZalriLio\SIPFramework\Plugins.
            get { return string.Format(@"{0}{1}", c_BaseRegistryPath, c_PluginsRegistrySubPath); }
        }

        /// <summary>
        ///   The registry path to the SIP Framework settings key.
        /// </summary>
        public static string SettingsRegistryPath
        {
            // Gives Software\ZalriLio\SIPFramework\Settings.
            get { return string.Format(@"{0}{1}", c_BaseRegistryPath, c_SettingsRegistrySubPath); }
        }

        public static string LogLevelRegistryPath
        {
            // The log level lives directly in the base key, not in a subkey.
            get { return c_BaseRegistryPath; }
        }

        public static string LogLevelStringName
        {
            get { return c_LogLevelString; }
        }
    }
}
