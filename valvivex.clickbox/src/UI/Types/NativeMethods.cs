using System;
using System.Runtime.InteropServices;
using System.Text;

namespace valvivex.clickbox
{
    /// <summary>
    /// Windows calls of the library. Where the system library is absent (Mono on a machine without
    /// Windows Installer, user32 or mpr), each call answers as Windows does when there is nothing to
    /// find: no product installed, no system menu, no network drive.
    /// </summary>
    internal static class NativeMethods
    {
        private const int ERROR_UNKNOWN_PRODUCT = 1605;
        private const int ERROR_NOT_CONNECTED = 2250;

        [DllImport("msi.dll", CharSet = CharSet.Unicode, EntryPoint = "MsiGetProductInfoW")]
        private static extern int MsiGetProductInfoNative(string product, string property, StringBuilder valueBuf, ref int len);

        [DllImport("user32.dll", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenuNative(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "InsertMenuW")]
        private static extern bool InsertMenuNative(IntPtr hMenu, int wPosition, int wFlags, int wIDNewItem, string lpNewItem);

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindowNative(IntPtr hWnd);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode, EntryPoint = "WNetGetConnectionW")]
        private static extern int WNetGetConnectionNative(string localName, StringBuilder remoteName, ref int length);

        public static int MsiGetProductInfo(string product, string property, StringBuilder valueBuf, ref int len)
        {
            try { return MsiGetProductInfoNative(product, property, valueBuf, ref len); }
            catch (DllNotFoundException) { return ERROR_UNKNOWN_PRODUCT; }
            catch (EntryPointNotFoundException) { return ERROR_UNKNOWN_PRODUCT; }
        }

        public static IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert)
        {
            try { return GetSystemMenuNative(hWnd, bRevert); }
            catch (DllNotFoundException) { return IntPtr.Zero; }
            catch (EntryPointNotFoundException) { return IntPtr.Zero; }
        }

        public static bool InsertMenu(IntPtr hMenu, int wPosition, int wFlags, int wIDNewItem, string lpNewItem)
        {
            if (hMenu == IntPtr.Zero) return false;
            try { return InsertMenuNative(hMenu, wPosition, wFlags, wIDNewItem, lpNewItem); }
            catch (DllNotFoundException) { return false; }
            catch (EntryPointNotFoundException) { return false; }
        }

        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            try { return SetForegroundWindowNative(hWnd); }
            catch (DllNotFoundException) { return false; }
            catch (EntryPointNotFoundException) { return false; }
        }

        public static int WNetGetConnection(string localName, StringBuilder remoteName, ref int length)
        {
            try { return WNetGetConnectionNative(localName, remoteName, ref length); }
            catch (DllNotFoundException) { return ERROR_NOT_CONNECTED; }
            catch (EntryPointNotFoundException) { return ERROR_NOT_CONNECTED; }
        }
    }
}
