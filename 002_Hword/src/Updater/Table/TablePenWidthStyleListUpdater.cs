/*
 * Rebuilds the table pen-width list on each update to match the current border dash style.
 * OnUpdate reads the dash style and pen-width properties. It then fills a new data source with the
 * subset of "IDD_PenWidthStyle" entries allowed for that style, each built by
 * CreateBorderWidthData with its width in its Tag. It binds the source and selects the stored pen
 * width when that position exists, or a per-style fallback otherwise. Dash styles outside 0 to 23
 * match no case, and the list keeps its previous items and selection.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordDefine;
using Hword;

namespace Hword.Updater.Table
{
	class TablePenWidthStyleListUpdater : HwordUpdater
	{
		/// <summary>
		/// Copies caption and image from entry index of the "IDD_PenWidthStyle" source into a new
		/// Data and tags it with the matching width. index must be valid both in that source and in
		/// the nine-entry width table.
		/// </summary>
		private Data CreateBorderWidthData(int index)
		{
			// Index-to-width map: 0 is 0.25, 4 is 1.5, 6 is 3.0 and 8 is 6.0.
			float[] borderWidthTableData = { 0.25f, 0.5f, 0.75f, 1.0f, 1.5f, 2.25f, 3.0f, 4.5f, 6.0f };

			DataSource bw_pen = HwordApp.DataSourceManager.GetAt("IDD_PenWidthStyle");
			Data storedData = bw_pen.GetAt(index);
			Data retDat = new Talretec.Controls.Data(storedData.Caption, storedData.Image);
			retDat.Tag = borderWidthTableData[index];
			return retDat;
		}

		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{

			if (widget == null)
				return;
            Talretec.Controls.Widgets.List listWidget = widget as Talretec.Controls.Widgets.List;
            if (listWidget == null)
                return;

            DataSource bw_pen = HwordApp.DataSourceManager.GetAt("IDD_PenWidthStyle");
			// A fresh source per call replaces the list's items, so entries from a previous dash
			// style do not carry over.
			DataSource listSrc = new DataSource(HwordApp.ControlEngine);

			int ndashstyle = 0;
			HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordDefine.HwordPropertyId.HWORD_PROP_TABLE_BORDER_DASHSTYLE, ref ndashstyle);
			int npenwidthstyle = 0;
			HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordDefine.HwordPropertyId.HWORD_PROP_TABLE_BORDER_PENWIDTH, ref npenwidthstyle);

			// npenwidthstyle is used as a position in the filtered list, not as an index into the
			// full width table. Example: dash style 8 lists entries 4 to 8 (1.5 to 6.0); pen width
			// 3 selects 4.5, while pen width 7 exceeds the five items and falls back to position
			// 2, which is 3.0.
			switch (ndashstyle)
			{
				case 0: //HNCDASHSTYLE_SOLID
				case 1: //HNCDASHSTYLE_DOT
				case 2: //HNCDASHSTYLE_DASH
				case 3: //HNCDASHSTYLE_DASHDOT
				case 4: //HNCDASHSTYLE_DASHDOTDOT
				case 5: //HNCDASHSTYLE_DOUBLE
					{
						for (int j = 0; j < bw_pen.Count; j++)
							listSrc.Add(CreateBorderWidthData(j));

						listWidget.ItemsSource = listSrc;
                        
						// The fallback applies when the stored position is past the end of the
						// rebuilt list; here position 1 is 0.5 in the full list.
						if (listWidget.Count > npenwidthstyle)
							listWidget.SelectedIndex = npenwidthstyle;
                        else
                            listWidget.SelectedIndex = 1;
                    }
					break;

				// Six widths: 0.25, 0.5, 0.75, 1.5, 2.25, 3.0, leaving out 1.0 and the two widest;
				// fallback position 1 is 0.5.
				case 6: //HNCDASHSTYLE_SINGLETRIPLE
				case 7: //HNCDASHSTYLE_DOUBLETHIN
					{
						listSrc.Add(CreateBorderWidthData(0));
						listSrc.Add(CreateBorderWidthData(1));
						listSrc.Add(CreateBorderWidthData(2));
						listSrc.Add(CreateBorderWidthData(4));
						listSrc.Add(CreateBorderWidthData(5));
						listSrc.Add(CreateBorderWidthData(6));

						listWidget.ItemsSource = listSrc;

						if (listWidget.Count > npenwidthstyle)
                            listWidget.SelectedIndex = npenwidthstyle;
                        else
                            listWidget.SelectedIndex = 1;
                    }
					break;

				case 8: //HNCDASHSTYLE_DOUBLETHICK
				case 9: //HNCDASHSTYLE_THREEDOUBLE
				case 10: //HNCDASHSTYLE_THREETHIN
					{
						listSrc.Add(CreateBorderWidthData(4));
						listSrc.Add(CreateBorderWidthData(5));
						listSrc.Add(CreateBorderWidthData(6));
						listSrc.Add(CreateBorderWidthData(7));
						listSrc.Add(CreateBorderWidthData(8));

						listWidget.ItemsSource = listSrc;

						if (listWidget.Count > npenwidthstyle)
                            listWidget.SelectedIndex = npenwidthstyle;
                        else
                            listWidget.SelectedIndex = 2;
                    }
					break;

				// Full list with fallback position 6, which is 3.0.
				case 11: //HNCDASHSTYLE_SQUARE 
				case 12: //HNCDASHSTYLE_ROUND 
					{
						for (int j = 0; j < bw_pen.Count; j++)
							listSrc.Add(CreateBorderWidthData(j));

						listWidget.ItemsSource = listSrc;

						if (listWidget.Count > npenwidthstyle)
                            listWidget.SelectedIndex = npenwidthstyle;
                        else
                            listWidget.SelectedIndex = 6;
                    }
					break;

				case 13: //HNCDASHSTYLE_DASHSMALLGAP 
					{
						// Count - 1 leaves out the last source entry; fallback position 6 is again
						// 3.0.
						for (int j = 0; j < bw_pen.Count - 1; j++)
							listSrc.Add(CreateBorderWidthData(j));

						listWidget.ItemsSource = listSrc;

						if (listWidget.Count > npenwidthstyle)
                            listWidget.SelectedIndex = npenwidthstyle;
                        else
                            listWidget.SelectedIndex = 6;
                    }
					break;

				case 14: //HNCDASHSTYLE_NIL 
				case 15: //HNCDASHSTYLE_DEFAULT 
				case 16: //HNCDASHSTYLE_CUSTOM 
					{
						for (int j = 0; j < bw_pen.Count; j++)
							listSrc.Add(CreateBorderWidthData(j));
						listWidget.ItemsSource = listSrc;
                        if (listWidget.Count > npenwidthstyle)
                            listWidget.SelectedIndex = npenwidthstyle;
                        else
                            listWidget.SelectedIndex = 1;
                    }
					break;

				// Only 0.75 and 1.5 are offered, with fallback 0.75.
				case 17: //HNCDASHSTYLE_WAVE 
					{
						listSrc.Add(CreateBorderWidthData(2));
						listSrc.Add(CreateBorderWidthData(4));
						listWidget.ItemsSource = listSrc;

						if (listWidget.Count > npenwidthstyle)
                            listWidget.SelectedIndex = npenwidthstyle;
                        else
                            listWidget.SelectedIndex = 0;
                    }
					break;

				// A single entry, 0.75, so any stored position above 0 falls back to it.
				case 18:
					{
						listSrc.Add(CreateBorderWidthData(2));
						listWidget.ItemsSource = listSrc;

						if (listWidget.Count > npenwidthstyle)
                            listWidget.SelectedIndex = npenwidthstyle;
                        else
                            listWidget.SelectedIndex = 0;
                    }
					break;

				// A single entry, 3.0, with the same fallback to position 0.
				case 19:
					{
						listSrc.Add(CreateBorderWidthData(6));
						listWidget.ItemsSource = listSrc;

						if (listWidget.Count > npenwidthstyle)
                            listWidget.SelectedIndex = npenwidthstyle;
                        else
                            listWidget.SelectedIndex = 0;
                    }
					break;

				// Six widths from 0.75 to 6.0, leaving out 0.25, 0.5 and 1.0; fallback position 3
				// is 3.0.
				case 20: //HNCDASHSTYLE_IMBALANCE         
				case 21: //HNCDASHSTYLE_IMBALANCE_REV 
					{
						listSrc.Add(CreateBorderWidthData(2));
						listSrc.Add(CreateBorderWidthData(4));
						listSrc.Add(CreateBorderWidthData(5));
						listSrc.Add(CreateBorderWidthData(6));
						listSrc.Add(CreateBorderWidthData(7));
						listSrc.Add(CreateBorderWidthData(8));

						listWidget.ItemsSource = listSrc;

						if (listWidget.Count > npenwidthstyle)
                            listWidget.SelectedIndex = npenwidthstyle;
                        else
                            listWidget.SelectedIndex = 3;
                    }
					break;

				case 22: //HNCDASHSTYLE_LEFTLINE 
				case 23: //HNCDASHSTYLE_RIGHTLINE 
					{
						for (int j = 0; j < bw_pen.Count; j++)
							listSrc.Add(CreateBorderWidthData(j));

						listWidget.ItemsSource = listSrc;

						if (listWidget.Count > npenwidthstyle)
                            listWidget.SelectedIndex = npenwidthstyle;
                        else
                            listWidget.SelectedIndex = 1;
                    }
					break;
			}
		}
	}
}
