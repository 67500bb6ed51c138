// Stand-in for the chat assistant's web service: the panel is the plain web view of the assistant's page, which cannot be reached here; commands for it go to the page when one is loaded.
using System.Collections.Generic;
using Talretec.Controls.Views;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The chat assistant's workspace panel: a web view of the assistant's page. The program routes
    /// the page's answers ("TalretecChatBot_…" commands) back to the open panel.
    /// </summary>
    public class ChatBotWS : WebViewWS
    {
        private static ChatBotWS current;

        public ChatBotWS(Talretec.Controls.Engine engine)
            : base(engine, engine.PathManager.DramezaAssetServerUrl + "/chatbot")
        {
            current = this;
        }

        /// <summary>
        /// Hands a command and its arguments to the open assistant page; nothing happens while no
        /// page is loaded.
        /// </summary>
        public static void ChatBotCommand(Talretec.Controls.Engine engine, string commandName, string commandArgs)
        {
            ChatBotWS panel = current;
            if (panel == null || panel.browserProxy == null || !panel.browserProxy.IsLoaded() || panel.browserProxy.sendBrowserMessage == null)
            {
                return;
            }

            panel.browserProxy.sendBrowserMessage(panel.browserProxy.browserObj, commandName, commandArgs ?? string.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && current == this)
            {
                current = null;
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Helpers for the assistant's command arguments.
    /// </summary>
    public static class ChatBotUtil
    {
        /// <summary>
        /// The "name=value" pairs of an argument text separated by '&amp;' or ';' (later names win);
        /// a pair without '=' gets an empty value.
        /// </summary>
        public static Dictionary<string, string> CreateDicByText(string text)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(text))
            {
                return result;
            }

            foreach (string pair in text.Split('&', ';'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }

                int equals = pair.IndexOf('=');
                string name = (equals < 0 ? pair : pair.Substring(0, equals)).Trim();
                if (name.Length > 0)
                {
                    result[name] = equals < 0 ? string.Empty : System.Uri.UnescapeDataString(pair.Substring(equals + 1).Trim());
                }
            }

            return result;
        }
    }
}
