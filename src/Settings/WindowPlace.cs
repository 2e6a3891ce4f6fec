/*
 * Remembers window geometry per key in an XML file. The dictionary is loaded once at construction.
 * Register hooks a window so its saved Rectangle is applied when its native handle exists, and its
 * current placement is captured when it closes. Store changes memory only; nothing reaches disk
 * until Save is called. The Rectangle encoding, negative width meaning maximized, comes from
 * WindowRelocate.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using System.Drawing;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Settings
{
    public class WindowPlace
    {
        private readonly XmlSettingManager<Dictionary<string, Rectangle>> _configXml;
        private Dictionary<string, Rectangle> _windowPlaces;

        public WindowPlace(string filePath)
        {
            _configXml = new XmlSettingManager<Dictionary<string, Rectangle>>(filePath);
            Load();
        }

        public void Load()
        {
            _windowPlaces = LoadInner();
        }

        /// <summary>
        /// Register a Window for loading and storing geometry.
        /// </summary>
        /// <param name="window">The window to be registered.</param>
        public void Register(System.Windows.Window window, string windowId)
        {
            if (window == null) return;

            // SourceInitialized fires once the native handle exists, which WindowInteropHelper
            // needs. It runs before the window is first shown.
            window.SourceInitialized += (o, e) => Restore(window, windowId);
            // e.Cancel reflects only Closing handlers that ran before this one. A later cancel
            // still leaves the stored placement updated.
            window.Closing += (o, e) => { if (!e.Cancel) Store(window, windowId); };
        }

        /// <summary>
        /// Register a window of Type <typeparamref name="T" /> for loading and storing geometry.
        /// </summary>
        /// <typeparam name="T">The type of window to register for.</typeparam>
        /// <param name="window">The window to be registered.</param>
        public void Register<T>(T window) where T : System.Windows.Window
        {
            // The key is the type's simple name, so all windows of one type share a single entry.
            Register(window, typeof(T).Name);
        }

        public void Restore(System.Windows.Window window, string key)
        {
            Rectangle place;
            // An unknown key leaves the window where WPF placed it.
            if (_windowPlaces.TryGetValue(key, out place))
            {
                WindowRelocate.Relocate(new WindowInteropHelper(window).Handle, place);
            }
        }

        public void Save()
        {
            if (_windowPlaces == null) return;

           // Writes the whole dictionary and replaces the file's previous contents.
           _configXml.SaveXml(_windowPlaces);
        }

        public void Store(System.Windows.Window window, string key)
        {
            // Overwrites any earlier entry for the same key.
            _windowPlaces[key] = WindowRelocate.GetPlace(new WindowInteropHelper(window).Handle);
        }

        private Dictionary<string, Rectangle> LoadInner()
        {
            try
            {
                // Any failure, such as a missing file or bad XML, is swallowed and yields an empty
                // dictionary. A corrupt file is then replaced on the next Save.
                return _configXml.LoadXml();
            }
            catch
            {
            }
            return new Dictionary<string, Rectangle>();
        }
    }
}
