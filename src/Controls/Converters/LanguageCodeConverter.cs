/*
 * Turns a LanguageCode into a localized display name. The enum value picks a resource key of the
 * form "Language.xx_YY", and ResHelper<Res>.Get splits that key at the dot to read entry xx_YY
 * from the Language resource set in the current culture. The IValueConverter side makes this
 * usable from one-way WPF bindings only.
 */
using Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models.Remote;
using Dalnolio.AntiVirus.Business.AdminLauncher.Resources;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Converters
{
    public class LanguageCodeConverter : IValueConverter
    {
        public static string GetResourceID(LanguageCode value)
        {
            // Any value not matched below returns this empty key, which Get turns into an empty
            // string because it has fewer than two dot-separated parts.
            string key = string.Empty;

            switch (value)
            {
                case LanguageCode.de:
                    key = "Language.de_DE";
                    break;
                case LanguageCode.en:
                    key = "Language.en_US";
                    break;
                case LanguageCode.es:
                    key = "Language.es_ES";
                    break;
                case LanguageCode.fr:
                    key = "Language.fr_FR";
                    break;
                case LanguageCode.it:
                    key = "Language.it_IT";
                    break;
                case LanguageCode.pl:
                    key = "Language.pl_PL";
                    break;
                // Region-specific codes keep their underscore form; for example, pt_BR maps to
                // Language.pt_BR.
                case LanguageCode.pt_BR:
                    key = "Language.pt_BR";
                    break;
                case LanguageCode.zh_TW:
                    key = "Language.zh_TW";
                    break;
                case LanguageCode.zh_CN:
                    key = "Language.zh_CN";
                    break;
                case LanguageCode.qps_ploc:
                    key = "Language.qps_ploc";
                    break;
            }


            return key;
        }

        public static string Convert(LanguageCode value)
        {
            return ResHelper<Res>.Get(GetResourceID(value));
        }


        #region IValueConverter Member

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-LanguageCode values, including null, yield an empty string instead of throwing.
            if (value is LanguageCode)
            {
                return Convert((LanguageCode)value);
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
