// Stand-in for the Netffice / Dramezaa Space cloud drive client: no such service is reachable here, so there is never a session to sign in to.
using Talretec.Controls;

namespace Talretec.Office.Util
{
    /// <summary>
    /// The programs' entry points to the Netffice cloud drive ("Dramezaa Space"). Without the
    /// service the space stays hidden, sign-in fails and no file is ever locked on it.
    /// </summary>
    public static class NetfficeUtil
    {
        /// <summary>
        /// Whether the frame shows the space's buttons and menus.
        /// </summary>
        public static bool IsVisibleDramezaSpace(this Talretec.Controls.Framework framework)
        {
            return false;
        }

        /// <summary>
        /// Signs in, showing the sign-in dialog when <paramref name="showDialog"/>; true when a
        /// session is valid afterwards.
        /// </summary>
        public static bool Login(Talretec.Controls.Engine engine, bool showDialog)
        {
            return false;
        }

        /// <summary>
        /// The signed-in account's type as shown after the account name; empty without a session.
        /// </summary>
        public static string GetAccountTypeString(Talretec.Controls.Engine engine)
        {
            return string.Empty;
        }

        /// <summary>
        /// Releases the server lock the program holds on a space file; a local path has none.
        /// </summary>
        public static void FileUnlock(Talretec.Controls.Engine engine, string path)
        {
        }
    }
}
