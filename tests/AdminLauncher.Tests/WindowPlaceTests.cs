/*
 * Checks that WindowPlace writes its stored rectangles to a file and that a new instance on the
 * same file reads them back, reaching the private dictionary by reflection.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using Dalnolio.AntiVirus.Business.AdminLauncher.Settings;
using Xunit;

namespace AdminLauncher.Tests
{
    public class WindowPlaceTests
    {
        // Store and Restore need a WPF window, so the rectangle is put where Store puts it.
        private static Dictionary<string, Rectangle> Places(WindowPlace windowPlace) =>
            (Dictionary<string, Rectangle>)typeof(WindowPlace).GetField("_windowPlaces", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(windowPlace);

        [Fact]
        public void ASavedPlacementIsLoadedByANewInstance()
        {
            var file = Path.GetTempFileName();
            try
            {
                // GetTempFileName creates an empty file; deleting it makes the constructor start
                // with no file at all, and so with an empty dictionary.
                File.Delete(file);
                var windowPlace = new WindowPlace(file);
                Assert.Empty(Places(windowPlace));
                // The negative width checks that values come back exactly as given, not adjusted.
                Places(windowPlace)["MainWindow"] = new Rectangle(10, 20, -800, 600);

                windowPlace.Save();

                Assert.Equal(new Rectangle(10, 20, -800, 600), Places(new WindowPlace(file))["MainWindow"]);
            }
            finally
            {
                // Removes the file whether or not the assertions pass.
                File.Delete(file);
            }
        }
    }
}
