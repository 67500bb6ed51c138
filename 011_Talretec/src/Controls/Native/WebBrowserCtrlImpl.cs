/*
 * Hosts a WPF WebBrowser as the content of this control and raises its LoadCompleted and Navigated
 * events again with this control as the sender. After each load and before the handlers run, it
 * turns on the browser's Silent property through COM, which suppresses the browser's dialog boxes.
 * Width, Height, Title and Navigate forward to the inner browser. Dispose unhooks the events and
 * releases the browser, and afterwards members that use the browser have nothing left to reach.
 */
using Talretec.Controls.Widgets;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Talretec.Controls.Native
{
    public class WebBrowserCtrlImpl : ContentControl, IDisposable, IEventLocker
    {
        /// <summary>
        /// COM service provider interface, used to reach the browser object behind the loaded
        /// document.
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("6D5140C1-7436-11CE-8034-00AA006009FA")]
        private interface IOleServiceProvider
        {
            [PreserveSig]
            int QueryService([In] ref Guid guidService, [In] ref Guid riid, [Out, MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
        }

        WebBrowser webBrowser = null;
        bool disposed = false;

        static WebBrowserCtrlImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WebBrowserCtrlImpl), new FrameworkPropertyMetadata(typeof(WebBrowserCtrlImpl)));
        }

        public WebBrowserCtrlImpl()
        {
            webBrowser = new WebBrowser();
            this.Content = webBrowser;

            webBrowser.LoadCompleted += new LoadCompletedEventHandler(this.webBrowser_LoadCompleted);
            webBrowser.Navigated += new NavigatedEventHandler(this.webBrowser_Navigated);
        }


        /// <summary>
        /// No finalizer calls Dispose(false), so the browser is released only when Dispose is
        /// called.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }


        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return here, so the browser is disposed only once.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();


                if (webBrowser != null)
                {
                    webBrowser.Dispose();
                    webBrowser = null;
                }
            }

            disposed = true;
        }


        void UnregisterEvent()
        {
            if (webBrowser != null)
            {
                webBrowser.LoadCompleted -= new LoadCompletedEventHandler(this.webBrowser_LoadCompleted);
                webBrowser.Navigated -= new NavigatedEventHandler(this.webBrowser_Navigated);
            }

            LoadCompleted.Dispose();
            Navigated.Dispose();
        }


        /// <summary>
        /// These hide the base members, so they reach the inner browser only when called through a
        /// WebBrowserCtrlImpl reference.
        /// </summary>
        public new double Width
        {
            get { return webBrowser.Width; }
            set { webBrowser.Width = value; }
        }

        public new double Height
        {
            get { return webBrowser.Height; }
            set { webBrowser.Height = value; }
        }

        /// <summary>
        /// Reads or writes the title through the MSHTML document, so a document must already be
        /// loaded. The document (IHTMLDocument2) is reached late-bound through IDispatch, so the
        /// build needs no Microsoft.mshtml interop assembly.
        /// </summary>
        public string Title
        {
            get { return ((dynamic)webBrowser.Document).title; }
            set { ((dynamic)webBrowser.Document).title = value; }
        }


        public event LoadCompletedEventHandler LoadCompleted;

        public event NavigatedEventHandler Navigated;


        /// <summary>
        /// Stored only. Nothing in this class reads it.
        /// </summary>
        public bool IsEventLock
        {
            get;
            set;
        }


        /// <summary>
        /// Silent must be set after each load because it is applied to the browser behind the
        /// current document.
        /// </summary>
        void webBrowser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            SetSilent(true);


            LoadCompletedEventHandler handler = LoadCompleted;
            if (handler != null)
                handler(this, e);
        }

        void webBrowser_Navigated(object sender, NavigationEventArgs e)
        {
            NavigatedEventHandler handler = Navigated;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Does nothing when there is no document or the document does not expose the service
        /// provider.
        /// </summary>
        private void SetSilent(bool silent)
        {
            WebBrowser wb = webBrowser;
            var serviceProvider = wb.Document as IOleServiceProvider;

            if (serviceProvider != null)
            {
                var IID_IWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");
                var IID_IWebBrowser2 = new Guid("D30C1661-CDAF-11d0-8A3E-00C04FC9E26E");

                object webBrowser;
                // The HRESULT is not checked, and a failed query leaves the out object null, which
                // the next check handles.
                serviceProvider.QueryService(ref IID_IWebBrowserApp, ref IID_IWebBrowser2, out webBrowser);

                if (webBrowser != null)
                {
                    // Sets Silent late-bound through IDispatch, so no browser interop assembly is
                    // needed.
                    webBrowser.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.PutDispProperty |
                                   System.Reflection.BindingFlags.Public, null, webBrowser, new object[] { silent });
                }
            }
        }


        public void Navigate(string url)
        {
            // A null or empty url is ignored and does not navigate.
            if (url != null && url != "")
            {
                webBrowser.Navigate(url);
            }
        }
    }
}
