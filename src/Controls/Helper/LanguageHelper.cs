using Dalnolio.AntiVirus.Business.AdminLauncher.Models.Remote;
using Dalnolio.AntiVirus.Business.AdminLauncher.Resources;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper
{
    public static class LanguageHelper
    {
        public static string HelpNamespace { get; set; }


        #region Member

        private static List<LanguageCode> _langs;

        #endregion

        #region Methods

        /// <summary>
        /// returns all available languages (only want to show languages in Menu which are really available in Media)
        /// </summary>
        public static List<LanguageCode> GetAvailableLanguages()
        {
            // The list is built once and the same instance is returned afterwards, so callers that
            // change it change the cache.
            if (_langs != null)
            {
                return _langs;
            }

            // not cached yet, search in resources manager for language codes, which are listed in enum
            _langs = new List<LanguageCode>();

            ResourceManager manager = GetManager(typeof(Res), "Language");

            // Only cultures with their own satellite resource set are kept, because tryParents is
            // false and so no fallback to the neutral resources counts as found.
            foreach (LanguageCode lc in Enum.GetValues(typeof(LanguageCode)))
            {
                try
                {
                    ResourceSet resourceSet = manager.GetResourceSet(CultureInfo.GetCultureInfo(NormalizeLanguageCode(lc)), true, false);
                    if (resourceSet != null)
                    {
                        _langs.Add(lc);
                    }

                }
                catch { /* ignore */ }
            }

            return _langs;
        }


        /// <summary>
        /// Not synchronized; callers are expected to stay on one thread.
        /// </summary>
        private static readonly Dictionary<string, ResourceManager> Managers = new Dictionary<string, ResourceManager>();

        private static ResourceManager GetManager(Type type, string managerName)
        {
            var name = type.Namespace + "." + managerName;
            var found = Managers.TryGetValue(name, out var res);

            if (!found)
            {
                res = new ResourceManager(name, type.Assembly);
                Managers.Add(name, res);
            }

            return res;
        }


        public static void SetHelpProvider(LanguageCode lc)
        {
            var dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (dir == null)
            {
                return;
            }

            // Lookup order: folder named with a hyphen (pt-BR), then with the enum name as is
            // (pt_BR), then the shared file in the application folder. The last path is kept even
            // if it does not exist.
            var file = Path.Combine(Path.Combine(dir, NormalizeLanguageCode(lc)), "avkcs.chm");
            if (!File.Exists(file))
            {
                // try without _, maybe installer change file names (they are not allowed to contain _)...
                file = Path.Combine(Path.Combine(dir, lc.ToString()), "avkcs.chm");
            }

            if (!File.Exists(file))
            {
                // not found as we expected. Parent chm containing all languages might be present
                file = Path.Combine(dir, "avkcs.chm"); // we want to show at least some help...
            }

            HelpNamespace = file;
        }

        /// <summary>
        /// Save the language in the application configuration. 
        /// Can not us .net UserSettings API, because starting with 4.6 they cache values and do not detect sudden manual file changes!
        /// </summary>
        public static void SaveUiLanguage(LanguageCode lc)
        {
            var cfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // A config without the UiLanguage entry gets it added.
            if (cfg.AppSettings.Settings["UiLanguage"] == null)
            {
                cfg.AppSettings.Settings.Add("UiLanguage", lc.ToString());
            }
            else
            {
                cfg.AppSettings.Settings["UiLanguage"].Value = lc.ToString();
            }
            cfg.Save();

            // Without the refresh, later ConfigurationManager.AppSettings reads in this process
            // keep returning the cached old value.
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// Read's ui language, which is saved in the application configuration, or falls back to the OS language or the default language (en)
        /// </summary>
        public static LanguageCode ReadUiLanguage()
        {
            LanguageCode lc;


            // Enum.TryParse also accepts numeric strings, so a stored "3" gives whatever
            // LanguageCode has that value.
            if (Enum.TryParse(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["UiLanguage"]?.Value, out lc))
            {
                return lc;
            }


            // The OS culture is converted to the enum spelling, e.g. pt-BR becomes pt_BR, before
            // the neutral name such as pt is tried.
            if (Enum.TryParse(NormalizeCultureInfoToLanguageCode(CultureInfo.InstalledUICulture), out lc))
            {
                // try to initialize with OS language
                return lc;
            }


            if (Enum.TryParse(CultureInfo.InstalledUICulture.TwoLetterISOLanguageName, out lc))
            {
                // if above failed try with top-level language...
                return lc;
            }

            return LanguageCode.en;
        }

        private static string NormalizeCultureInfoToLanguageCode(CultureInfo ci)
        {
            // Reverse of NormalizeLanguageCode: "zh-TW" becomes "zh_TW".
            return ci.ToString().Replace("-", "_");
        }

        /// <summary>
        /// Normalize language code, so that we can hand it in various APIs. So instead of en_US we will get en-US
        /// </summary>
        public static string NormalizeLanguageCode(LanguageCode lc)
        {
            return lc.ToString().Replace("_", "-");
        }

        #endregion
    }
}
