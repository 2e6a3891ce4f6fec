/*
 * Tests language switching: the available languages, resource texts and combo box entries that
 * follow a locale change, finding a weak handler by its event arguments type, and saving the
 * chosen language in the exe config. The locale and the config are shared, so each test restores
 * English at its end.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models.Remote;
using Dalnolio.AntiVirus.Business.AdminLauncher.Resources;
using Xunit;

namespace AdminLauncher.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void ChoosingALanguageSwitchesTheTextsAndTheEntries()
        {
            // LanguageCodeConverter, which gives the key, is a WPF converter and does not load here.
            Assert.Equal(new List<LanguageCode> { LanguageCode.de, LanguageCode.en }, LanguageHelper.GetAvailableLanguages());
            // The entry listens to this Res, so a locale change reaches it through Res's
            // PropertyChanged.
            var entry = new ComboBoxEntry(LanguageCode.de, "Language.de_DE", new Res());
            var changed = new List<string>();
            entry.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            try
            {
                // The locale is static, so the finally block switches it back to English for the
                // tests that follow.
                ResHelper<Res>.ChangeLocale("de");
                Assert.Equal("Keine Verbindung zum Server.", ResHelper<Res>.Get("LauncherView.NoConnectionToServer"));
                Assert.Equal("Deutsch", entry.Text);
                // The locale change raised PropertyChanged for Text on the entry.
                Assert.Contains(nameof(ComboBoxEntry.Text), changed);
            }
            finally
            {
                ResHelper<Res>.ChangeLocale("en");
            }

            Assert.Equal("No connection to the server.", ResHelper<Res>.Get("LauncherView.NoConnectionToServer"));
            // The same entry follows the switch back without being created anew.
            Assert.Equal("German", entry.Text);
            Assert.Equal(LanguageCode.de, entry.Value);
        }

        private sealed class OtherEventArgs : EventArgs
        {
        }

        private void OnOther(object sender, OtherEventArgs e)
        {
        }

        private void OnLocale(object sender, LocaleChangedEventArgs e)
        {
        }

        [Fact]
        public void AWeakHandlerIsRemovedPastOnesMadeForOtherEventArguments()
        {
            EventHandler<OtherEventArgs> other = OnOther;
            EventHandler<LocaleChangedEventArgs> locale = OnLocale;
            other.MakeWeak(eh => { });
            var weak = locale.MakeWeak(eh => { });
            EventHandler<LocaleChangedEventArgs> found = null;

            // A weak handler was made for OtherEventArgs first, yet TryRemove finds the one made
            // for LocaleChangedEventArgs and hands that same handler to the callback.
            Assert.True(locale.TryRemove(eh => found = eh));
            Assert.Same(weak, found);
            Assert.True(other.TryRemove(null));
        }

        [Fact]
        public void TheChosenLanguageIsSavedInTheConfig()
        {
            try
            {
                // Writes to the exe config, so the finally block saves English again.
                LanguageHelper.SaveUiLanguage(LanguageCode.de);
                Assert.Equal(LanguageCode.de, LanguageHelper.ReadUiLanguage());

                // A config without the entry, as on a first run, falls back and gets the entry.
                var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Removing the entry and saving makes a config like the one on a first run.
                config.AppSettings.Settings.Remove("UiLanguage");
                config.Save();
                // The result is not checked; the read must only succeed on a config without the
                // entry.
                LanguageHelper.ReadUiLanguage();
                LanguageHelper.SaveUiLanguage(LanguageCode.de);
                Assert.Equal(LanguageCode.de, LanguageHelper.ReadUiLanguage());
            }
            finally
            {
                LanguageHelper.SaveUiLanguage(LanguageCode.en);
            }
        }
    }
}
