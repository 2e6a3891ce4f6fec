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
            var entry = new ComboBoxEntry(LanguageCode.de, "Language.de_DE", new Res());
            var changed = new List<string>();
            entry.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            try
            {
                ResHelper<Res>.ChangeLocale("de");
                Assert.Equal("Keine Verbindung zum Server.", ResHelper<Res>.Get("LauncherView.NoConnectionToServer"));
                Assert.Equal("Deutsch", entry.Text);
                Assert.Contains(nameof(ComboBoxEntry.Text), changed);
            }
            finally
            {
                ResHelper<Res>.ChangeLocale("en");
            }

            Assert.Equal("No connection to the server.", ResHelper<Res>.Get("LauncherView.NoConnectionToServer"));
            Assert.Equal("German", entry.Text);
            Assert.Equal(LanguageCode.de, entry.Value);
        }

        [Fact]
        public void TheChosenLanguageIsSavedInTheConfig()
        {
            try
            {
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
