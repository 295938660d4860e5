/*
 * Shows a standard Windows message box with custom button texts by installing a CBT hook while the
 * dialog runs. Show chooses the button set from the caption count, stores the captions in static
 * fields and installs the hook; when the box is activated, HookProc writes the captions onto its
 * buttons by dialog ID. Because the hook handle and the captions are static and shared, only one
 * Show call can run at a time.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Linq;
using System.Windows.Forms;

namespace valvivex.clickbox {

    [System.Runtime.InteropServices.ComVisible(false)]
    public class MessageBoxExt {
        /// <summary>
        /// Windows hook type IDs; only WH_CBT is installed.
        /// </summary>
        private enum HookType : int {
            WH_JOURNALRECORD = 0,
            WH_JOURNALPLAYBACK = 1,
            WH_KEYBOARD = 2,
            WH_GETMESSAGE = 3,
            WH_CALLWNDPROC = 4,
            WH_CBT = 5,
            WH_SYSMSGFILTER = 6,
            WH_MOUSE = 7,
            WH_HARDWARE = 8,
            WH_DEBUG = 9,
            WH_SHELL = 10,
            WH_FOREGROUNDIDLE = 11,
            WH_CALLWNDPROCRET = 12,
            WH_KEYBOARD_LL = 13,
            WH_MOUSE_LL = 14
        }

        /// <summary>
        /// Codes a CBT hook receives; only HCBT_ACTIVATE is handled.
        /// </summary>
        private enum CBTHookAction : int {
            HCBT_MOVESIZE = 0,
            HCBT_MINMAX = 1,
            HCBT_QS = 2,
            HCBT_CREATEWND = 3,
            HCBT_DESTROYWND = 4,
            HCBT_ACTIVATE = 5,
            HCBT_CLICKSKIPPED = 6,
            HCBT_KEYSKIPPED = 7,
            HCBT_SYSCOMMAND = 8,
            HCBT_SETFOCUS = 9
        }

        //Button enum values from winuser.h
        private enum ButtonType : int {
            IDOK = 1,
            IDCANCEL = 2,
            IDABORT = 3,
            IDRETRY = 4,
            IDIGNORE = 5,
            IDYES = 6,
            IDNO = 7
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SetWindowsHookEx(HookType idHook, HookProcDelegate lpfn, IntPtr hMod, int dwThreadId);

        [DllImport("user32.dll")]
        private static extern int CallNextHookEx(IntPtr hhook, CBTHookAction code, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern int UnhookWindowsHookEx(IntPtr hhook);

        [DllImport("User32", EntryPoint = "SetDlgItemText")]
        static extern bool SetDlgItemText(IntPtr hWnd, int nIDDlgItem, string lpString);

        /// <summary>
        /// Hook handle from SetWindowsHookEx, used by HookProc to chain to the next hook and by
        /// Show to unhook.
        /// </summary>
        private static IntPtr hHook;

        private static string button1Caption;
        private static string button2Caption;
        private static string button3Caption;

        private delegate int HookProcDelegate(CBTHookAction nCode, IntPtr wParam, IntPtr lParam);

        private static readonly HookProcDelegate hookProcDelegate = new HookProcDelegate(HookProc);

        private static int HookProc(CBTHookAction code, IntPtr wParam, IntPtr lParam) {
            // As the Windows hook contract requires, negative codes go straight to the next hook
            // without processing.
            if (code < 0) {
                return CallNextHookEx(hHook, code, wParam, lParam);
            } else {
                // For HCBT_ACTIVATE, wParam is the handle of the window being activated, here the
                // message box, so its buttons are renamed by control ID; this repeats on every
                // activation while the hook is installed.
                if (code == CBTHookAction.HCBT_ACTIVATE) {
                    // A non-null third caption means Yes, No and Cancel buttons, and a non-null
                    // second caption means Yes and No; otherwise only the OK button is renamed.
                    if (button3Caption != null) {
                        SetDlgItemText(wParam, (int)ButtonType.IDYES, button1Caption);
                        SetDlgItemText(wParam, (int)ButtonType.IDNO, button2Caption);
                        SetDlgItemText(wParam, (int)ButtonType.IDCANCEL, button3Caption);
                    } else if (button2Caption != null) {
                        SetDlgItemText(wParam, (int)ButtonType.IDYES, button1Caption);
                        SetDlgItemText(wParam, (int)ButtonType.IDNO, button2Caption);
                    } else {
                        SetDlgItemText(wParam, (int)ButtonType.IDOK, button1Caption);
                    }
                }
                return CallNextHookEx(hHook, code, wParam, lParam);
            }
        }

        public static ExtDialogResult Show(string text, string caption, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, params string[] buttonCaptions) {
            // Two captions give YesNo and three give YesNoCancel; any other count keeps OK. E.g.
            // the captions Save, Discard and Back label Yes, No and Cancel in that order.
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            switch (buttonCaptions.Count()) {
                case 2:
                    buttons = MessageBoxButtons.YesNo;
                    break;
                case 3:
                    buttons = MessageBoxButtons.YesNoCancel;
                    break;
            }

            // Missing captions are set to null so that values from an earlier call are not reused.
            button1Caption = buttonCaptions.Count() > 0 ? buttonCaptions[0] : null;
            button2Caption = buttonCaptions.Count() > 1 ? buttonCaptions[1] : null;
            button3Caption = buttonCaptions.Count() > 2 ? buttonCaptions[2] : null;
            ExtDialogResult result;
            try {
                // The hook targets the first thread of the process, which is assumed to be the UI
                // thread running the dialog. The delegate is held in a static field so it stays
                // alive until unhooking.
                hHook = SetWindowsHookEx(HookType.WH_CBT, hookProcDelegate, IntPtr.Zero, Process.GetCurrentProcess().Threads[0].Id);
                // Cancel and No map directly; any other result, Yes and OK included, becomes
                // YesOk.
                switch (MessageBox.Show((IWin32Window)null, text, caption, buttons, icon, defaultButton)) {
                    case DialogResult.Cancel:
                        result = ExtDialogResult.Cancel;
                        break;
                    case DialogResult.No:
                        result = ExtDialogResult.No;
                        break;
                    default:
                        result = ExtDialogResult.YesOk;
                        break;
                }
            } finally {
                // Unhooking in finally removes the hook even when MessageBox.Show throws.
                UnhookWindowsHookEx(hHook);
            }                       
            return result;
        }
    }
}
