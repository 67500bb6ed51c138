/*
 * A list item container that fetches three button captions from the engine's string manager on
 * first read and caches each one for later reads.
 */
using Talretec.Controls.Native;
using System.Text;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Animation;

namespace Talretec.Controls.Native
{
    internal class AppInfoItemImpl : ListBoxItem
    {
        private string ids_Download;
        private string ids_execute;
        private string ids_Installed;

        /// <summary>
        /// Must be set before any caption property is read, since each getter uses it on first
        /// access.
        /// </summary>
        public Engine Engine { get; set; }

        public string IDS_Download
        {
            get
            {
                // The lookup runs only while the cached value is null, so a null result is
                // requested again on the next read.
                if(ids_Download == null)
                    ids_Download = this.Engine.StringManager.GetString("IDS_Download_Button", false);
                return ids_Download;
            }
        }

        public string IDS_Execute
        {
            get
            {
                if (ids_execute == null)
                    ids_execute = this.Engine.StringManager.GetString("IDS_Execute_Button", false);
                return ids_execute;
            }
        }

        public string IDS_Installed
        {
            get
            {
                if (ids_Installed == null)
                    ids_Installed = this.Engine.StringManager.GetString("IDS_Install_Button", false);
                return ids_Installed;
            }
        }

        public AppInfoItemImpl(Engine engine)
        {
            this.Engine = engine;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }
    }
}
