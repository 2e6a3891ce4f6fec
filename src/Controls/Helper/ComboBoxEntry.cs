using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure;
using Dalnolio.AntiVirus.Business.AdminLauncher.Resources;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper
{
    /// <summary>
    /// A combo box item: a value and its localized text, which follows a locale change.
    /// </summary>
    public class ComboBoxEntry : ObservableObject
    {
        private readonly string _resourceId;
        private readonly Res _res;

        public ComboBoxEntry(object value, string resourceId, Res res)
        {
            Value = value;
            _resourceId = resourceId;
            _res = res;
            // Res raises PropertyChanged for all keys when the locale changes.
            _res.PropertyChanged += (sender, e) => RaisePropertyChanged(nameof(Text));
        }

        public object Value { get; }

        public string Text => _res[_resourceId];
    }
}
