using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper
{
    public sealed class LocaleChangedEventArgs : EventArgs
    {
        
    }

    
    public class ResHelper<T> : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Static, so every ResHelper&lt;T&gt; instance for the same T shares one listener list.
        /// </summary>
        private static event EventHandler<LocaleChangedEventArgs> LocaleChangedEventHandlerBacking;

        /// <summary>
        /// Raises the LocaleChanged event for all registered listeners.
        /// </summary>
        private static void RaiseLocaleChanged()
        {
            LocaleChangedEventHandlerBacking?.Invoke(null, new LocaleChangedEventArgs());
        }

        /// <summary>
        /// This is the LocaleChanged event
        /// that you use to listen for language changes
        /// </summary>
        public event EventHandler<LocaleChangedEventArgs> LocaleChanged
        {

            add
            {
                // Subscriptions hold the listener weakly, so instances can be collected without
                // unsubscribing.
                LocaleChangedEventHandlerBacking += value.MakeWeak(eh => LocaleChangedEventHandlerBacking -= eh);
            }
            remove
            {
                value.TryRemove(eh => LocaleChangedEventHandlerBacking -= eh);
            }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        protected ResHelper()
        {
            LocaleChanged += OnLocaleChanged;
        }

        /// <summary>
        /// Event handler for LocaleChanged event.
        /// It notifies all observers that every
        /// property of this instance has changed.
        /// </summary>
        private void OnLocaleChanged(object sender, LocaleChangedEventArgs e)
        {
            // An empty property name tells bindings that all properties changed, which rereads
            // every indexer key.
            RaisePropertyChanged(string.Empty);
        }


        /// <summary>
        /// Indexer that allows the localization using the ResourceHelper in XAML 
        /// or Code Behind
        /// </summary>
        public string this[string key]
        {
            get
            {
                return Get(key);
            }
        }

        private static readonly Dictionary<string, ResourceManager> Managers = new Dictionary<string, ResourceManager>();

        public static string Get(string key)
        {
            // Keys have the form "Manager.Resource"; only the first two segments are used, and a
            // key without a dot gives an empty string.
            var parts = key.Split('.');

            if (parts.Length >= 2)
            {
                // CAUTION: GetResourceString has prefix Caching in the background (so it will only get visible after static properties are beeing re-initialized (in our case after every dialog re-open).
                return GetResourceString(typeof(T), parts[0], parts[1]);
            }

            return string.Empty;
        }

        static CultureInfo _currentCulture = null;

        private static string GetResourceString(Type type, string managerName, string resourceKey, CultureInfo culture = null)
        {
            try
            {
                var mgr = GetManager(type, managerName);

                // A null culture falls back to the thread's CurrentUICulture inside
                // ResourceManager. Missing resources give null, and any exception gives an empty
                // string.
                return mgr.GetString(resourceKey, culture ?? _currentCulture);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private static ResourceManager GetManager(Type type, string managerName)
        {
            if (type == null)
            {
                return null;
            }

            var name = type.Namespace + "." + managerName;
            var found = Managers.TryGetValue(name, out var mgr);

            if (!found)
            {
                mgr = new ResourceManager(name, type.Assembly);
                Managers.Add(name, mgr);
            }

            return mgr;
        }

        public static void ChangeLocale(string newLocaleName)
        {
            try
            {
                // An unknown name throws CultureNotFoundException, which is swallowed, so the
                // culture stays as it was and no event is raised.
                _currentCulture = CultureInfo.GetCultureInfo(newLocaleName);

                Thread.CurrentThread.CurrentCulture = _currentCulture;
                Thread.CurrentThread.CurrentUICulture = _currentCulture;
                RaiseLocaleChanged();
            }
            catch (Exception)
            {
            }
        }
    }
}
