/*
 * Fills a tree from the user's Favorites folder. The first Update creates a root item and then
 * recursively adds an item for each subfolder. Files are added as bookmark items, with each file's
 * URL read through the Win32 INI reader. Under each parent, folder items are added before file
 * items.
 */
using Talretec.Controls.Native;

namespace Talretec.Controls.Widgets
{
	public sealed class Bookmark : TreeView
	{
		private Bookmark(Engine engine) : base(engine) { }

		public static Bookmark Create(Engine engine)
		{
			Bookmark tv = new Bookmark(engine);
			tv.Init();
			return tv;
		}

		private bool disposed;
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			base.Dispose(disposing);
			this.disposed = true;
		}

		/// <summary>
		/// flag is ignored. The tree is built only while no root item exists, so later updates keep
		/// the current tree.
		/// </summary>
		public override void Update(int flag)
		{
			if (this.GetRootItem() == null)
				InitBookmarks();
		}

		private void InitBookmarks()
		{
			this.RemoveAllItem();

			string favoritesDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Favorites);

			AddDirectory(favoritesDir, null);
		}

		private BookmarkItem AddDirectory(string dirname, BookmarkItem parentItem)
		{
			BookmarkItem item = BookmarkItem.Create(this.Engine);
			item.Image = this.Engine.ImageManager.GetImage("sm_url_folder_close.png");
			item.SelectedImage = this.Engine.ImageManager.GetImage("sm_opendlg.png");

			if (parentItem != null)
			{
				System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(dirname);
				item.Caption = di.Name;
				parentItem.AddItem(item);
			}
			else
			{
				item.Caption = this.Engine.StringManager.GetString("IDS_ExplorerBookmark", false);
				this.AddItem(item);
			}

			// Subfolders are recursed before files are listed, so within each folder the nested
			// folders come above its bookmarks.
			foreach (var subdir in System.IO.Directory.EnumerateDirectories(dirname))
			{
				if (System.IO.Directory.Exists(subdir))
					AddDirectory(subdir, item);
			}

			foreach (var filename in System.IO.Directory.EnumerateFiles(dirname))
			{
				if (System.IO.File.Exists(filename))
					AddBookmark(filename, item);
			}

			return item;
		}

		private void AddBookmark(string filename, BookmarkItem parentItem)
		{
			System.IO.FileInfo fi = new System.IO.FileInfo(filename);

			System.Text.StringBuilder value = new System.Text.StringBuilder(1024);
			// Shortcut files keep the address under URL in the InternetShortcut section. The value
			// is read into a 1024-character buffer, and the call returns the number of characters
			// copied.
			if (NativeMethods.GetPrivateProfileString("InternetShortcut", "URL", " ", value, (uint)value.Capacity, fi.FullName) > 0)
			{
				BookmarkItem item = BookmarkItem.Create(this.Engine);
				item.Caption = System.IO.Path.GetFileNameWithoutExtension(fi.FullName);
				item.Url = value.ToString();
				item.Image = this.Engine.ImageManager.GetImage("sm_url_file.png");
				item.SelectedImage = this.Engine.ImageManager.GetImage("sm_url_file.png");

				parentItem.AddItem(item);

				// Items start expanded. Any folder except the root, which is recognised by its
				// localized caption, is collapsed once it receives a bookmark.
				if (parentItem.Caption !=  this.Engine.StringManager.GetString("IDS_ExplorerBookmark", false))
					parentItem.IsExpanded = false;
			}
		}
	}
}
