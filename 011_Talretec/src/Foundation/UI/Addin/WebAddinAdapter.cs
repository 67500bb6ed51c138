/*
 * Adapter for web-based add-ins. Strings come from the manifest's resources for the current
 * culture, and images from URLs or from files under the add-in directory. Workspace items and
 * dialogs are web views pointed at the source named in the manifest's frame overrides.
 */
using System;
using System.IO;
using System.Windows;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.UxXml;

namespace Talretec.Foundation.UI.Addin
{
	/// <summary>
	/// Web 애드인 어댑터
	/// </summary>
	internal sealed class WebAddinAdapter : AddinAdapter
	{
		#region Private Field
		private bool disposed = false;
	    #endregion Private Field
        
		#region Ctor

		public WebAddinAdapter(FrameEngine engine, AddinManifest manifest) :
							   base(engine, manifest)
		{
			
		}

		#endregion

		#region Implements AddinAdapter
		/// <summary>
		/// 소멸자
		/// </summary>
		/// <param name="disposing">소멸 컨텐츠</param>
		protected override void Dispose(bool disposing)
		{
			if (disposed)
			{
                return;
            }
            base.Dispose(disposing);
            disposed = true;
		}

		/// <summary>
		/// 문자열 사전 로드
		/// </summary>
		/// <returns></returns>
		protected override ResourceDictionary LoadStrings()
		{
			// The PathManager culture name picks the manifest resource. A null result leaves
			// StringDic empty, and it tries again on a later access.
			return Manifest.GetResource(FrameEngine.ControlEngine.PathManager.CultureName);
		}

		/// <summary>
		/// 이미지 로드
		/// </summary>
		/// <param name="fileNameOrUrl"></param>
		/// <returns></returns>
		protected override Controls.Image LoadImage(string fileNameOrUrl)
		{
			Controls.Image image = null;

			// WebInstall add-ins load images only from local files that exist under the add-in
			// directory; absolute URLs and missing files give null.
			if (Manifest.Type == AddinType.WebInstall) 
			{
				if (System.Uri.IsWellFormedUriString(fileNameOrUrl, UriKind.Absolute) 
					|| File.Exists(GetFullPath(fileNameOrUrl)) == false)
			    {
				    return null;
			    }
			}

			// For other add-in types an absolute URL is loaded directly, and anything else, for
			// example "icon.png", is resolved with GetFullPath.
			if (System.Uri.IsWellFormedUriString(fileNameOrUrl, UriKind.Absolute))
			{
				image = new Controls.Image(FrameEngine.ControlEngine, fileNameOrUrl);
			}
			else
			{
				image = new Controls.Image(FrameEngine.ControlEngine, GetFullPath(fileNameOrUrl));
			}
			return image;
		}

		/// <summary>
		/// 워크스페이스 아이템 로드
		/// </summary>
		/// <param name="ownerFrame"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		protected override Controls.Views.WorkspaceItem LoadWorkspaceItem(Controls.Views.FrameWindow ownerFrame, string id)
		{
			string source = GetTargetSource(ElementName.WorkspaceItem, id);

			// With no source in the overrides there is no workspace item.
			if (source == null) {return null;}
			return new Controls.Views.WebViewWS(FrameEngine.ControlEngine, source);
		}

		/// <summary>
		/// 다이얼로그 로드
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		protected override Dialog LoadDialog(string id)
		{
			string source = GetTargetSource(ElementName.Dialog, id);
            if (source == null)
            {
                return null;
            }

            // A new web view dialog is created on each call, because GetDialog does not cache.
            return new Controls.Views.WebViewDlg(FrameEngine.ControlEngine, source);
        }

		#endregion Implements AddinAdapter
	}
}
