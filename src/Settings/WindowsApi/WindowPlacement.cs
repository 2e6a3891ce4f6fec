/*
 * Declares the user32 calls that read, set and bring forward a window's placement, with structures
 * laid out sequentially to match the native ones.
 */
using System;
using System.Runtime.InteropServices;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Settings.WindowsApi
{
    /// <summary>
    /// user32 window placement calls and their structures, in the Win32 layout.
    /// </summary>
    internal static class WindowPlacement
    {
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowPlacement(IntPtr hWnd, ref Windowplacement lpwndpl);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref Windowplacement lpwndpl);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [StructLayout(LayoutKind.Sequential)]
        public struct Windowplacement
        {
            /// <summary>
            /// The Win32 call reads this as the structure's byte size, so it must be set to
            /// Marshal.SizeOf of the structure before either placement call.
            /// </summary>
            public int Length;
            public int Flags;
            public ShowWindowCommands ShowCmd;
            public Point MinPosition;
            public Point MaxPosition;
            /// <summary>
            /// The window's restored position and size, which also holds while it is minimized or
            /// maximized.
            /// </summary>
            public Rect NormalPosition;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct Point
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct Rect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Only these three show states are named; they match the SW_SHOWMINIMIZED, SW_MAXIMIZE and
        /// SW_RESTORE values of user32.
        /// </summary>
        public enum ShowWindowCommands
        {
            ShowMinimized = 2,
            Maximize = 3,
            Restore = 9
        }
    }
}
