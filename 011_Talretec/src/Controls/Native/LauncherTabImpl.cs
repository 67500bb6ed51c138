using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// App tab strip of the launcher; its items are the AppData of the apps.
    /// </summary>
    public sealed class LauncherTabImpl : ListBox, IDisposable
    {
        static LauncherTabImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LauncherTabImpl), new FrameworkPropertyMetadata(typeof(LauncherTabImpl)));
        }

        public void AddItem(AppData app)
        {
            if (app != null)
                this.Items.Add(app);
        }

        /// <summary>
        /// Called by LauncherImpl when it is disposed: the app tabs are dropped.
        /// </summary>
        public void Dispose()
        {
            this.ItemsSource = null;
            this.Items.Clear();
        }

        /// <summary>
        /// The tab of the app with that tag, or null.
        /// </summary>
        public AppData GetItem(AppTag tag)
        {
            foreach (object item in this.Items)
            {
                AppData app = item as AppData;
                if (app != null && app.Tag is AppTag && (AppTag)app.Tag == tag)
                    return app;
            }

            return null;
        }
    }
}
