/*
 * Keeps login data in the platform settings store through Plugin.Settings, with each property's
 * own name as its key. Keys that were never written read back as an empty string or false.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace WelreRia.Helpers
{
    public static class Settings
    {
        /// <summary>
        /// CrossSettings.Current is resolved on every access rather than cached in a field.
        /// </summary>
        private static ISettings AppSettings => CrossSettings.Current;

        public static string Username
        {
            get
            {
                return AppSettings.GetValueOrDefault(nameof(Username), string.Empty);
            }
            set
            {
                AppSettings.AddOrUpdateValue(nameof(Username), value);
            }
        }

        public static string Password
        {
            get
            {
                return AppSettings.GetValueOrDefault(nameof(Password), string.Empty);
            }
            set
            {
                AppSettings.AddOrUpdateValue(nameof(Password), value);
            }
        }

        public static bool RememberMe
        {
            get
            {
                return AppSettings.GetValueOrDefault(nameof(RememberMe), false);
            }
            set
            {
                AppSettings.AddOrUpdateValue(nameof(RememberMe), value);
                // Turning RememberMe off also clears the stored password, but the username is
                // kept.
                if (!value)
                {
                    Password = string.Empty;
                }
            }
        }
    }
}
