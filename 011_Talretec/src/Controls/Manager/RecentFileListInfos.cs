/*
 * Wraps the recent-file list and its size limit; the limit defaults to 8, and nothing here trims
 * Items to it.
 */
using System.Collections.Generic;

namespace Talretec.Controls.Manager
{
    public sealed class RecentFileListInfos
    {
        private List<RecentFileData> items = new List<RecentFileData>();
		private int maxCount = 8; // Max number of recent file list

        public List<RecentFileData> Items
        {
            get { return items; }
            set { items = value; }
        }
		public int MaxCount
		{
			get { return maxCount; }
			set { maxCount = value; }
		}
    }
}
