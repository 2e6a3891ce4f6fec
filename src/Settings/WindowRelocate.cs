/*
 * Converts between a native window's placement and a Rectangle, packing the show state into the
 * signs. GetPlace stores the normal, or restored, bounds and negates the width when the window is
 * maximized. Relocate reverses this: both sizes zero or either zero keeps the current size, a
 * negative width maximizes, a negative height minimizes, and both negative restores.
 */
using System;
using System.Runtime.InteropServices;
using Dalnolio.AntiVirus.Business.AdminLauncher.Settings.WindowsApi;
using static Dalnolio.AntiVirus.Business.AdminLauncher.Settings.WindowsApi.WindowPlacement;
using System.Drawing;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Settings
{
    internal static class WindowRelocate
    {
        public static Rectangle GetPlace(IntPtr windowHandle)
        {
            Windowplacement wp = new Windowplacement();
            // GetWindowPlacement expects Length set to the structure size before the call.
            wp.Length = Marshal.SizeOf(typeof(Windowplacement));
            WindowPlacement.GetWindowPlacement(windowHandle, ref wp);

            // NormalPosition holds the restored bounds even while maximized, so un-maximizing
            // later returns to them.
            var pos = wp.NormalPosition;
            var maximized = wp.ShowCmd == ShowWindowCommands.Maximize;

            // Example: maximized with normal bounds left 100, top 50, right 900, bottom 650 gives
            // Rectangle(100, 50, -800, 600). The height is never negated here.
            return new Rectangle(pos.Left, pos.Top, (maximized ? -1 : 1)*(pos.Right - pos.Left), pos.Bottom - pos.Top);
        }

        public static void Relocate(IntPtr windowHandle, Rectangle position)
        {
            Windowplacement wp = new Windowplacement();
            wp.Length = Marshal.SizeOf(typeof(Windowplacement));

            // The current placement is read first, so fields not set below keep their live values.
            WindowPlacement.GetWindowPlacement(windowHandle, ref wp);
            wp.ShowCmd = ShowWindowCommands.Restore;
            wp.Flags = 0;
            wp.NormalPosition.Top = position.Top;
            wp.NormalPosition.Left = position.Left;

            int width = position.Width;
            int height = position.Height;

            // A zero in either dimension keeps the window's current normal size, but the saved Top
            // and Left still apply.
            if (width == 0 || height == 0)
            {
                width = wp.NormalPosition.Right - wp.NormalPosition.Left;
                height = wp.NormalPosition.Bottom - wp.NormalPosition.Top;
            }
            else if (width < 0 && height < 0)
            {
                // Both negative means restore at the absolute size, and ShowCmd stays Restore.
                width = -width;
                height = -height;
            }
            else if (width < 0)
            {
                // Continuing the example: width -800 becomes 800, the window is maximized, and
                // Right becomes 100 + 800 = 900.
                width = -width;
                wp.ShowCmd = ShowWindowCommands.Maximize;
            }
            else if (height < 0)
            {
                // Only a negative height with a positive width reaches here, a value GetPlace
                // never produces.
                height = -height;
                wp.ShowCmd = ShowWindowCommands.ShowMinimized;
            }

            wp.NormalPosition.Bottom = wp.NormalPosition.Top + height;
            wp.NormalPosition.Right = wp.NormalPosition.Left + width;

            WindowPlacement.SetWindowPlacement(windowHandle, ref wp);
            // Also brings the window to the front after placing it.
            WindowPlacement.SetForegroundWindow(windowHandle);
        }
    }
}
