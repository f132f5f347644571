// Stand-in for the maker's language and skin engines (see the README). The language .dat files are
// the maker's and are not decoded, so GetText returns the fallback; skins are not drawn.
using System;
using System.IO;

namespace WUL.Localization
{
    public static class ML
    {
        private static string[] languageFiles = new string[0];

        /// <summary>
        /// Raised after LoadLangResById; every GHostForm then runs its OnLanguageChanged.
        /// </summary>
        public static event EventHandler LanguageLoaded;

        /// <summary>
        /// Finds the language files beside the program that match the pattern.
        /// </summary>
        public static void LoadDefaultLanguages(string pattern)
        {
            languageFiles = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, pattern);
        }

        public static void LoadLangResById(string id)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("Language {0} ({1} language files)", id, languageFiles.Length));
            if (LanguageLoaded != null) LanguageLoaded(null, EventArgs.Empty);
        }

        public static string GetText(string key, string fallback)
        {
            return fallback;
        }
    }
}

namespace WUL.Engine
{
    public static class SkinEngine
    {
        public static void ChangeSkin(string name)
        {
            System.Diagnostics.Trace.WriteLine("Skin " + name + " (not drawn)");
        }
    }
}
