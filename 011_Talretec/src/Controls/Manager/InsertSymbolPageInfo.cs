/*
 * Holds a symbol page's type text, table and symbol indexes, and last-open and zoom flags,
 * starting empty, zero and false.
 */
namespace Talretec.Controls.Manager
{
	public sealed class InsertSymbolPageInfo
	{
		public InsertSymbolPageInfo()
		{
			this.PageTypeString = string.Empty;
			this.TableIndex = 0;
			this.SymbolIndex = 0;
			this.IsLastOpenPage = false;
			this.IsEnableZoom = false;
		}

		public string PageTypeString { get; set; }

		public int TableIndex { get; set; }

		public int SymbolIndex { get; set; }

		public bool IsLastOpenPage { get; set; }

		public bool IsEnableZoom { get; set; }
	}
}
