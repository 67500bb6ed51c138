/*
 * Enables or disables a menu item according to the program the shell associates with a file
 * extension. Subclasses set DocType to the extension and fileName to the expected lower-case
 * executable name. OnUpdate asks AssocQueryString for the "open" verb's executable and enables the
 * item only when that file exists and its base name matches. Widgets that are not a MenuItemBase
 * are left untouched.
 */
using System;
using Talretec.Controls.Widgets;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Hword.Updater.File
{
    internal class TypeDocumentBaseUpdater : HwordIsVisibleUpdater
    {
        /// <summary>
        /// DocType is the extension passed to the association query, and fileName is the lower-case
        /// base name the executable must have.
        /// </summary>
        protected string DocType{ get; set; }
        protected string fileName{ get; set; }
        public TypeDocumentBaseUpdater()
        {
            DocType = "";
            fileName = "";
        }

        private class HwordFileAssoc
        {
            /// <summary>
            /// Bit flags passed straight to AssocQueryString. Init_ByExeName and Open_ByExeName
            /// share the value 0x0002.
            /// </summary>
            [Flags]
            public enum AssocF
            {
                Init_NoRemapCLSID     = 0x0001,
                Init_ByExeName        = 0x0002,
                Open_ByExeName        = 0x0002,
                Init_DefaultToStar    = 0x0004,
                Init_DefaultToFolder  = 0x0008,
                NoUserSettings        = 0x0010,
                NoTruncate            = 0x0020,
                Verify                = 0x0040,
                RemapRunDll           = 0x0080,
                NoFixUps              = 0x0100,
                IgnoreBaseClass       = 0x0200
            }

            public enum AssocStr
            {
                Command = 1,
                Executable,
                FriendlyDocName,
                FriendlyAppName,
                NoOpen,
                ShellNewValue,
                DDECommand,
                DDEIfExec,
                DDEApplication,
                DDETopic
            }

            [DllImport("Shlwapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
            static extern UInt32 AssocQueryString(AssocF flags, AssocStr str, string pszAssoc, string pszExtra, [Out] System.Text.StringBuilder sOut, [In] [Out] ref UInt32 nOut);

            /// <summary>
            /// Uses two calls: the first, with a null buffer, writes the required length in
            /// characters into pcchOut; the second fills a StringBuilder of that capacity with the
            /// executable path. The caller treats an empty result as no association.
            /// </summary>
            public string Get(string docType)
            {
                UInt32 pcchOut = 0;
                AssocQueryString(AssocF.Init_NoRemapCLSID, AssocStr.Executable, docType, "open", null, ref pcchOut);
                StringBuilder sb = new StringBuilder((int)pcchOut);
                AssocQueryString(AssocF.Init_NoRemapCLSID, AssocStr.Executable, docType, "open", sb, ref pcchOut);

                return sb.ToString();
            }
        }

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            MenuItemBase menuItem = widget as MenuItemBase;
            if (menuItem == null)
            {
                return;
            }

            HwordFileAssoc hwordFileAssoc = new HwordFileAssoc();
            string exe = hwordFileAssoc.Get(DocType);
            // A missing association, or a path to a file that does not exist, disables the item.
            if (string.IsNullOrEmpty(exe) || !System.IO.File.Exists(exe))
            {
                menuItem.IsEnabled = false;
                return;
            }

            // Example: ".xls" resolving to "...\TABLE.EXE" gives the base name "table", which
            // equals fileName "table", so the item is enabled. Any other executable disables it.
            if (Path.GetFileNameWithoutExtension(exe).ToLower().CompareTo(fileName) == 0 && System.IO.File.Exists(exe))
            {
                menuItem.IsEnabled = true;
            }
            else
            {
                menuItem.IsEnabled = false;
            }
        }
    }
}
