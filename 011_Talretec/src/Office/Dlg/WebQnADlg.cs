using Talretec.Controls.Views;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The product's questions-and-answers page in a web dialog (the page named by the program's
    /// custom info "QnAUrl", else the online support page).
    /// </summary>
    public class WebQnADlg : WebViewDlg
    {
        public WebQnADlg(Talretec.Controls.Engine engine)
            : base(engine, GetUrl(engine))
        {
        }

        private static string GetUrl(Talretec.Controls.Engine engine)
        {
            string url = engine.Framework.GetAppInfo("QnAUrl");
            return string.IsNullOrEmpty(url) ? engine.Framework.GetAppInfo("OnlineUrl") : url;
        }
    }
}
