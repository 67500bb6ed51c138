/*
 * Holds one app entry's display data (caption, image, tinted icon, colour, tooltip text) and its
 * download state, and raises property-change notifications for the installation and download
 * fields. The engine-based constructor fills in missing values from the engine's string, image and
 * skin managers, using keys built from the app name. The tinted icon is reference-counted and is
 * released when it is replaced or when the entry is disposed.
 */
using Talretec.Base.Type;
using Talretec.Controls.AppDownload;
using Talretec.Foundation.Interface;
using System;
using System.Linq;
using System.Windows;
using Image = Talretec.Controls.Image;

namespace Talretec.Controls
{
	public sealed class AppData : Data
	{
		private Image tintIcon;
		public Engine Engine { get; set; }
		public string AppName { get; set; }
		public string Title { get; set; }
		/// <summary>
		/// Replacing the icon disposes the previous one and increments RefCount on the new one, so
		/// each AppData holds one count on its icon. Assigning the same instance again does nothing
		/// and raises no notification.
		/// </summary>
		public Image TintIcon
		{
			get { return tintIcon; }
			set
			{
				if (tintIcon != value)
				{
					if (tintIcon != null)
					{
						tintIcon.Dispose();
					}

					tintIcon = value;

					if (tintIcon != null)
					{
						tintIcon.RefCount++;
					}

					OnNotifyPropertyChanged("TintIcon");
				}
			}
		}

		public string AppInfo { get; set; }
		public System.Windows.Media.SolidColorBrush AppColor { get; set; }

		private InstallationType installationType;
		public InstallationType InstallationType
		{
			get { return installationType; }
			set
			{
				installationType = value;
				OnNotifyPropertyChanged("InstallationType");
			}
		}

		public Visibility Visibility { get; set; }
		public string ExecutePath { get; set; }


		public string DownloadPath { get; set; }
		public string DownloadName { get; set; }

		private bool isDownloading;
		public bool IsDownloading
		{
			get { return isDownloading; }
			set
			{
				isDownloading = value;
				OnNotifyPropertyChanged("IsDownloading");
			}
		}

		private bool isDownloadAbort;
		public bool IsDownloadAbort
		{
			get { return isDownloadAbort; }
			set
			{
				isDownloadAbort = value;
				OnNotifyPropertyChanged("IsDownloadAbort");
			}
		}

		private double progressValue;
		public double ProgressValue
		{
			get { return progressValue; }
			set
			{
				progressValue = value;
				OnNotifyPropertyChanged("ProgressValue");
			}
		}

		/// <summary>
		/// In this constructor Engine stays null, so nothing is looked up, and Title, AppInfo,
		/// ExecutePath and DownloadName keep their defaults.
		/// </summary>
		public AppData(string caption = null, Image image = null, object tag = null, string appName = null, Image icon = null, System.Windows.Media.SolidColorBrush appColor = null)
			: base(caption, (ITalretecImage)image, tag)
		{
			AppName = appName;
			TintIcon = icon;
			AppColor = appColor;
		}


		/// <summary>
		/// Builds each missing value from resource keys. With AppName "Mail", the caption falls
		/// back to "IDS_HomePage_MailTitle", the image to "ic_mail", and the icon to
		/// "launcher_sm_mail" and then "launcher_sidbarbi_mail".
		/// </summary>
		public AppData(Engine engine, string appName, AppTag tag, string caption = null, Image image = null, string executePath = null, System.Windows.Media.SolidColorBrush appColor = null)
		{
			Engine = engine;
			AppName = appName;
			Tag = tag;

			if (caption != null)
			{
				Caption = caption;
			}
			else
			{
				Caption = Engine.StringManager.GetString(string.Format("IDS_HomePage_{0}Title", AppName), false);
			}

			Title = Engine.StringManager.GetString(string.Format("IDS_HomePage_{0}AppName", AppName), false);
			if (image != null)
			{
				Image = image;
			}
			else
			{
				Image = Engine.ImageManager.GetImage(string.Format("ic_{0}", AppName).ToLower());
			}
			TintIcon = Engine.ImageManager.GetImage(string.Format("launcher_sm_{0}", AppName).ToLower());

			if (TintIcon == null)
			{
				TintIcon = Engine.ImageManager.GetImage(string.Format("launcher_sidbarbi_{0}", AppName).ToLower());
			}

			ExecutePath = executePath;

			if (appColor == null)
			{
				// AppColor is set only when the skin dictionary has a "Launcher_{AppName}" entry;
				// otherwise it stays null.
				if (Engine.SkinManager.Dic.Contains(string.Format("Launcher_{0}", AppName)))
				{
					AppColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)Engine.SkinManager.Dic[string.Format("Launcher_{0}", AppName)]);
				}
			}
			else
			{
				AppColor = appColor;
			}

			AppInfo = Engine.StringManager.GetString(string.Format("IDS_HomePage_{0}ToolTip", AppName), false);

			DownloadName = appName;
			// Apps whose tag number is listed in IntAddinAppsIndex use the shared IntAddinSetup
			// download name instead of their own.
			if (AppInfoConstants.IntAddinAppsIndex.Contains(Convert.ToInt32(tag)))
			{
				DownloadName = AppInfoConstants.IntAddinSetup;
			}
		}

		#region IDispatchable
		bool disposed = false;
		protected override void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			// Fields are cleared only while at most one reference remains. Clearing TintIcon goes
			// through its setter, which disposes the icon.
			if (disposing && this.RefCount <= 1)
			{
				Engine = null;
				AppName = null;
				TintIcon = null;
				AppInfo = null;
				AppColor = null;
				ExecutePath = null;
				DownloadPath = null;
				DownloadName = null;
			}

			base.Dispose(disposing);

			// The disposed flag is set only once RefCount is zero or less after base.Dispose, so a
			// call made while other holders remain leaves later calls free to run again.
			if (this.RefCount <= 0)
			{
				disposed = true;
			}
		}
		#endregion
	}
}
