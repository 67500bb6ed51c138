/*
 * Holds one recent-file entry for binding, with its path, owner, times, page and pin state.
 * PropertyChanged is raised for PathName and IsFixed only. Setting PathName also fills FileName,
 * and the overlay image is released through its property setter, including on Dispose.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace Talretec.Controls.Manager
{
	public sealed class RecentFileData : INotifyPropertyChanged, IDisposable
	{
		public RecentFileData()
		{
		}
		public RecentFileData(string appName, string pathName, bool isFixed, string userName)
		{
			this.AppName = appName;
			this.PathName = pathName;
			this.IsFixed = isFixed;
			this.UserName = userName;
		}
		/// <summary>
		/// This constructor and the next one also set IsFixed false; the parameterless one leaves
		/// every property at its default.
		/// </summary>
		public RecentFileData(string appName, string pathName, int lastPageIndex, string lastWorkingTime, string lastModifiedTime)
		{
			AppName = appName;
			PathName = pathName;
			LastPageIndex = lastPageIndex;
			LastWorkingTime = lastWorkingTime;
			LastModifiedTime = lastModifiedTime;
			IsFixed = false;
		}
		
		public RecentFileData(string appName, string pathName, string ownerName, string lastWorkingTime, string lastModifiedTime)
		{
			this.AppName = appName;
			this.PathName = pathName;
			this.OwnerName = ownerName;
			this.LastWorkingTime = lastWorkingTime;
			this.LastModifiedTime = lastModifiedTime;
			this.IsFixed = false;
		}

		public string AppName { get; set; }
		public Image FileIcon { get; set; }
		public string FileName { get; set; }
		string pathName;
		public string PathName
		{
			get { return this.pathName; }
			set
			{
				this.pathName = value;
				this.NotifyPropertyChanged("PathName");
				this.FileName = Path.GetFileName(this.pathName); ;
			}
		}
		public string UserName { get; set; }
		public string OwnerName { get; set; }
		public bool IsNetffice { get; set; }
		private bool isFixed;
		public bool IsFixed
		{
			get { return this.isFixed; }
			set
			{
				this.isFixed = value;
				this.NotifyPropertyChanged("IsFixed");
			}
		}
		public string Mnemonic { get; set; }
		public int LastPageIndex { get; set; }
		public string LastWorkingTime { get; set; }
		public string LastModifiedTime { get; set; }

		/// <summary>
		/// Clears the backing field directly, so no PathName notification fires and FileName keeps
		/// its value; setting OverlayImage to null disposes the current image.
		/// </summary>
		public void Dispose()
		{
			if(this.AppName != null)
				this.AppName = null;

			if(this.pathName != null)
				this.pathName = null;

			this.OverlayImage = null;
		}

		public event PropertyChangedEventHandler PropertyChanged;
		private void NotifyPropertyChanged(string name)
		{
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		private Image overlayImage;

		public Image OverlayImage
		{
			get { return overlayImage; }
			set
			{
				// Only a different image is handled: the old one is disposed and the new one's
				// RefCount incremented, so assigning the same image again changes nothing.
				if (overlayImage != value)
				{
					if (overlayImage != null)
						overlayImage.Dispose();

					overlayImage = value;

					if (overlayImage != null)
						overlayImage.RefCount++;
				}
			}
		}
	}
}
