/*
 * Shows a vertical list of text items inside a scroll area and keeps a plain-text copy of what it
 * shows. Items are either multiline labels or highlight items with five text parts, chosen by the
 * current FormatType. The Scroll and its Linear child are created together on first GetImpl, and
 * the item list is held in the Linear. Each added item gets the widget's font, margin and
 * delimiter settings through InitItem at the moment it is added, so later setting changes do not
 * touch existing items. CollectText builds CollectedText alongside: headers are prepended, while
 * items and footers are appended. AutoScroll and the header/footer helpers adjust scrolling and
 * add framing lines.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Windows.Media.Color;
using Colors = System.Windows.Media.Colors;
using MessageBox = System.Windows.MessageBox;

namespace Talretec.Controls.Widgets
{
	///////////////////////////////////////////////////////////////////////////
	/// <summary>라벨 텍스트 정보 표현기</summary>
	public sealed class TextLabels : Widget
	{
		/// <summary>
		/// labelingTextItems and scroll are both null until GetImpl runs; members such as Count,
		/// AddItem and SetVertScroll use them directly.
		/// </summary>
		private Linear labelingTextItems = null;
		private Scroll scroll = null;
		private bool enableWrapHighlightItems = false;
		private bool disposed = false;

		//---------------------------------------------------------------------
		private static readonly uint s_DefaultFontSize = 16;
		private static readonly uint s_DefaultHighlightSize = 30;
		private static readonly string s_DefalutDelimiter = "; ";
		private static readonly double s_DefaultItemMargin = 1;
		/// <summary>
		/// Used as the tail that ends each collected label, expression line and description in
		/// CollectedText.
		/// </summary>
		private static readonly string s_NewLine = "\r\n";
		private static readonly string s_Empty = "";
		private static readonly string s_Space = " ";

		//---------------------------------------------------------------------
		public enum FormatType
		{
			Label		= 0,
			Highlight	= 1
		}
		/// <summary>
		/// The number of strings one item takes in AddItems: one per label, five per highlight item
		/// (highlight, three expressions, description).
		/// </summary>
		private enum FormatItemSize
		{
			Default		= 1,
			Highlight	= 5
		}

		private FormatType formatType = FormatType.Label;
		public FormatType GetFormatType() { return this.formatType; }
		public void SetFormatType(FormatType type) { this.formatType = type; }

		//---------------------------------------------------------------------
		public double? DefaultWidth { set { this.GetImpl().DefaultWidth = value; } }
		public double? DefaultHeight{ set { this.GetImpl().DefaultHeight = value; } }

		//---------------------------------------------------------------------
		private double fontSize = s_DefaultFontSize;
		/// <summary>
		/// Only stores the value. It is applied to labels, highlight contents and headers/footers
		/// when they are created or added, not to items already shown.
		/// </summary>
		public override double FontSize { get { return fontSize; } set { fontSize = value; } }

		//---------------------------------------------------------------------
		public int Count { get { return labelingTextItems.Count; } }

		//---------------------------------------------------------------------
		private System.Windows.Media.FontFamily highlightFontFamily = null;
		public System.Windows.Media.FontFamily HighlightFontFamily { get { return highlightFontFamily; } set { highlightFontFamily = value; } }

		//---------------------------------------------------------------------
		private System.Windows.Thickness highlightMargin = new System.Windows.Thickness(0, 1, 5, 0);
		public System.Windows.Thickness HighlightMargin { get { return highlightMargin; } set { highlightMargin = value; } }

		//---------------------------------------------------------------------
		private uint highlightSize = s_DefaultHighlightSize;
		public uint HighlightSize { get { return highlightSize; } set { highlightSize = value; } }

		//---------------------------------------------------------------------
		private System.Windows.Media.FontFamily contentsFontFamily = null;
		public System.Windows.Media.FontFamily ContentsFontFamily { get { return contentsFontFamily; } set { contentsFontFamily = value; } }

		//---------------------------------------------------------------------
		private System.Windows.Media.FontFamily headerFooterFontFamily = null;
		public System.Windows.Media.FontFamily HeaderFooterFontFamily { get { return headerFooterFontFamily; } set { headerFooterFontFamily = value; } }

		//---------------------------------------------------------------------
		private string delimiter = s_DefalutDelimiter;
		public string Delimiter { get { return delimiter; } set { delimiter = value; } }

		//---------------------------------------------------------------------
		private string noContent = s_Empty;
		public string NoContent { get { return noContent; } set { noContent = value; } }

		//---------------------------------------------------------------------
		private double itemMargin = s_DefaultItemMargin;
		public double ItemMargin { get { return itemMargin; } set { itemMargin = value; } }

		//---------------------------------------------------------------------
		public static int GetItemSize(FormatType type)
		{
			FormatItemSize format = FormatItemSize.Default;
			switch (type)
			{
				case FormatType.Highlight: format = FormatItemSize.Highlight; break;
			}

			// The non-zero check keeps the divisor used by IsValidItems and AddItems from being 0.
			// Label gives 1 and Highlight gives 5.
			return ((int)format != 0) ? (int)format : 1;
		}

		//---------------------------------------------------------------------
		public int GetItemSize() { return GetItemSize(this.GetFormatType()); }

		//---------------------------------------------------------------------
		public void ResetFontSize() { this.fontSize = s_DefaultFontSize; }

		//---------------------------------------------------------------------
		public void ResetItemMargin() { this.itemMargin = s_DefaultItemMargin; }

		//---------------------------------------------------------------------
		private void InitItem(FormatType type, Widget item)
		{
			// A wrong item type for the format makes the method return early, leaving the item
			// unformatted and its margin unset.
			if (type == FormatType.Highlight)
			{
				HighlightItem highlightItem = item as HighlightItem;
				if (highlightItem == null)
					return;

				// Hightlight Setting
				highlightItem.HighlightSize = this.HighlightSize;
				highlightItem.HighlightMargin = this.HighlightMargin;
				// With no family set here, the item's own native font family is written back, so
				// the highlight text keeps its current font.
				if (this.HighlightFontFamily == null)
					highlightItem.HighlightFontFamily = (highlightItem.GetNativeImpl() as HighlightItemImpl).FontFamily;
				else
					highlightItem.HighlightFontFamily = this.HighlightFontFamily;

				// Contents Setting
				highlightItem.ContentsFontSize = (uint)this.FontSize;
				if (this.ContentsFontFamily == null)
					highlightItem.ContentsFontFamily = (highlightItem.GetNativeImpl() as HighlightItemImpl).FontFamily;
				else
					highlightItem.ContentsFontFamily = this.ContentsFontFamily;

				// Content 연결
				CollectText(s_Empty, highlightItem.Highlight, s_Space);
				// Collection order per highlight item is highlight plus a space, expression1,
				// delimiter1, expression2, delimiter2, expression3 plus newline, then description
				// plus newline; empty or null parts add nothing.
				CollectText(s_Empty, highlightItem.Expression1, s_Empty);

				// A delimiter follows an expression only when that expression has text, so missing
				// expressions leave no stray separators.
				if (highlightItem.Expression1 == null || highlightItem.Expression1 == s_Empty)
					highlightItem.Delimiter1 = s_Empty;
				else
					highlightItem.Delimiter1 = this.delimiter;
				CollectText(s_Empty, highlightItem.Delimiter1, s_Empty);

				CollectText(s_Empty, highlightItem.Expression2, s_Empty);
				if (highlightItem.Expression2 == null || highlightItem.Expression2 == s_Empty)
					highlightItem.Delimiter2 = s_Empty;
				else
					highlightItem.Delimiter2 = this.delimiter;
				CollectText(s_Empty, highlightItem.Delimiter2, s_Empty);
				CollectText(s_Empty, highlightItem.Expression3, s_NewLine);
				// After this, if both delimiters are empty and NoContent is set, NoContent is put
				// in Delimiter1. That happens after collection, so it does not appear in
				// CollectedText.
				CollectText(s_Empty, highlightItem.Description, s_NewLine);

				// Highlight Content Format
				if (highlightItem.Delimiter1 == s_Empty && highlightItem.Delimiter2 == s_Empty && this.NoContent != s_Empty)
					highlightItem.Delimiter1 = this.NoContent;

				// For Scroll
				highlightItem.EnableWrapDescription = this.enableWrapHighlightItems;
			}
			else
			{
				// Plain labels get only the font size, an optional family and the caption text
				// followed by a newline.
				Label label = item as Label;
				if (label == null)
					return;

				// Contents Setting
				LabelImpl labelImpl = item.GetNativeImpl() as LabelImpl;
				labelImpl.FontSize = this.FontSize;
				if (this.ContentsFontFamily != null)
					labelImpl.FontFamily = this.ContentsFontFamily;

				CollectText(s_Empty, label.Caption, s_NewLine);
			}
			
			// Applies a uniform margin on all four sides, for example ItemMargin 1 gives Thickness
			// 1,1,1,1.
			item.Margin = new System.Windows.Thickness(ItemMargin);
		}
		public void AddItem(FormatType type, Widget item)
		{
		    // Any type other than Highlight is treated as a label. The as-casts give null for a
		    // mismatched widget.
		    switch (type)
		    {
		        case FormatType.Highlight:
		            AddItem(item as HighlightItem);
		            break;
		        default:
		            AddItem(item as Label);
		            break;
		    }
		}
		public void AddItem(Widget item) { AddItem(this.GetFormatType(), item); }

		//---------------------------------------------------------------------
		public static bool IsValidItems(FormatType type, int totalItemsCount)
		{
			// For example, Highlight with 10 strings is valid (10 % 5 == 0), but 12 is not.
			int itemSize = GetItemSize(type);
			return itemSize > 0 ? totalItemsCount % itemSize == 0 : false;
		}
		public bool IsValidItems(int totalItemsCount)
		{
			return IsValidItems(this.GetFormatType(), totalItemsCount);
		}
		public void AddItems(FormatType type, List<string> components)
		{
			if (type == FormatType.Highlight)
			{
				int itemSize = GetItemSize(type);
				// Integer division drops any leftover strings. For example, 12 strings make two
				// highlight items, and the last two strings are ignored.
				int cnt = components.Count / itemSize;

				for (int i = 0; i < cnt; ++i)
				{
					int index = i * itemSize;
					// Item i reads components at i*5 through i*5+4; item 1 uses indices 5 to 9.
					AddHighlightItem(components[index + 0], components[index + 1], components[index + 2], components[index + 3], components[index + 4]);
				}
			}
			else
			{
				foreach (string item in components)
					AddItem(item);
			}
		}
		public void AddItems(List<string> components) { AddItems(this.GetFormatType(), components); }


		//---------------------------------------------------------------------
		private TextLabels(Engine engine) : base(engine) {}
		public static TextLabels Create(Engine engine)
		{
			var widget = new TextLabels(engine);
			// The constructor is private, so every instance goes through Init before use.
			widget.Init();

			return widget;
		}

		//---------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				// The list and scroll are disposed separately here, even though the list is the
				// scroll's child.
				if (labelingTextItems != null)
				{
					labelingTextItems.Dispose();
					labelingTextItems = null;
				}
				if (scroll != null)
				{
					scroll.Dispose();
					scroll = null;
				}

				highlightFontFamily = null;
				contentsFontFamily = null;
				headerFooterFontFamily = null;
				delimiter = null;
				noContent = null;
				collectedText = null;
			}

			base.Dispose(disposing);
			disposed = true;
		}
		

		//---------------------------------------------------------------------
		public override bool IsSupportMnemonic { get { return false; } }
		public override ITalretecView Find(string id, bool descendant)
		{
			// Only this widget's own Id matches; the child items are never searched.
			return (id == Id) ? this : null;
		}
		public override void Update(int flag) { }

		public override FrameworkElement GetNativeImpl() { return GetImpl().GetNativeImpl(); }

		//---------------------------------------------------------------------
		private Scroll GetImpl()
		{
			// Builds the vertical Scroll with a border and 5-unit padding, and places the item
			// list inside it as its child; both are created only once.
			if (scroll == null)
			{
				scroll = Scroll.Create(Engine);
				scroll.Vert = true;
				scroll.BorderVisibility = true;
				scroll.ScrollPadding = new Thickness(5);

				labelingTextItems = Linear.Create(Engine);
				scroll.Child = labelingTextItems;
			}

			return scroll;
		}

		//---------------------------------------------------------------------
		/// <summary> 부모 크기에 자동으로 스크롤 </summary>
		public void AutoScroll()
		{	
		    // Applies only when height is automatic. A positive width with top alignment turns on
		    // vertical scrolling and wraps descriptions of highlight items added afterward. Bottom
		    // alignment turns vertical scrolling off.
		    if (0 < Width && double.IsNaN(Height) && VertAlign == AttrType.VertAlign.Top)
		    {
		        SetVertScroll(true);
		        enableWrapHighlightItems = true;
		    }

		    if (double.IsNaN(Height) && VertAlign == AttrType.VertAlign.Bottom)
		        SetVertScroll(false);
		}

		//---------------------------------------------------------------------
		public void SetVertScroll(bool vert) { scroll.Vert = vert; }
		/// <summary>
		/// Sets Vert to null. Both this and SetVertScroll need scroll to exist already.
		/// </summary>
		public void SetScrollAll() { scroll.Vert = null; }

		//---------------------------------------------------------------------
		private bool usedHeaderFooter = true;
		public bool UseHeaderFooter { get { return this.usedHeaderFooter; } set { this.usedHeaderFooter = value; } }
		/// <summary>
		/// Header and footer labels share the widget font size, a fixed line height of 22 and
		/// 3-unit side margins, independent of ItemMargin.
		/// </summary>
		private Label GetInitHeaderFooter(string headerFooter)
		{
			Label label = Label.Create(Engine);
			label.Multiline = true;
			label.Caption = headerFooter;

			LabelImpl labelNativeImpl = label.GetNativeImpl() as LabelImpl;
			if (this.HeaderFooterFontFamily != null)
				labelNativeImpl.FontFamily = this.HeaderFooterFontFamily;
			labelNativeImpl.FontSize = this.FontSize;
			labelNativeImpl.LineHeight = 22;
			labelNativeImpl.Margin = new Thickness(3, 0, 3, 0);

			return label;
		}
		//---------------------------------------------------------------------
		public void AddHeader(string header)
		{
			// An empty string or a disabled header/footer setting adds nothing. The header text
			// plus a newline is prepended to CollectedText, and the label goes to the top of the
			// list.
			if (!this.UseHeaderFooter || header == s_Empty)
				return;

			CollectText(header, s_Empty, s_NewLine);
			this.labelingTextItems.Insert(0, GetInitHeaderFooter(header));
		}

		//---------------------------------------------------------------------
		public void AddFooter(string footer)
		{
			if (!this.UseHeaderFooter || footer == s_Empty)
				return;

			// The footer is appended both to CollectedText and to the end of the list.
			CollectText(s_Empty, footer, s_NewLine);
			this.labelingTextItems.Add(GetInitHeaderFooter(footer));
		}

		//---------------------------------------------------------------------
		public void AddAutoHeaderFooter(string headerFooter)
		{
			if (!this.UseHeaderFooter || headerFooter == s_Empty)
				return;

            // With fewer than two items, the text is added at the bottom; otherwise it is added at
            // the top. For example, a list holding one item gets a footer, while one holding three
            // gets a header. The view then scrolls to the top.
            if (this.labelingTextItems.Count < 2)
                AddFooter(headerFooter);
            else
                AddHeader(headerFooter);

            this.scroll.ScrollToTop();
		}

		//---------------------------------------------------------------------
		/// <summary>라벨 정보 추가</summary>
		public void AddItem(HighlightItem item)
		{
			if (item == null)
				return;

			InitItem(FormatType.Highlight, item);
			this.labelingTextItems.Add(item);
		}

		//---------------------------------------------------------------------
		/// <summary>라벨 정보 추가</summary>
		public void AddHighlightItem(string highlight, string expression1, string expression2, string expression3, string description)
		{
			// The wrap flag is copied when the item is created, so AutoScroll affects only items
			// created after it runs.
			HighlightItem item = HighlightItem.Create(Engine);
			item.Highlight = highlight;
			item.Expression1 = expression1;
			item.Expression2 = expression2;
			item.Expression3 = expression3;
			item.Description = description;
			item.EnableWrapDescription = enableWrapHighlightItems;
			this.AddItem(item);
		}
		//---------------------------------------------------------------------
		public void ResetHighlightSize() { this.highlightSize = s_DefaultHighlightSize; }
		public void ResetDelimiter() { this.delimiter = s_DefalutDelimiter; }

		//---------------------------------------------------------------------
		private string collectedText = s_Empty;
		public string CollectedText { get { return this.collectedText; } }
		private bool usedCollectText = true;
		public bool UsedCollectText { get { return this.usedCollectText; } set { this.usedCollectText = value; } }
		/// <summary>
		/// Front text plus tail is prepended and rear text plus tail is appended. For example, with
		/// CollectedText "A", CollectText("", "B", "\r\n") gives "AB\r\n", and CollectText("H", "",
		/// "\r\n") gives "H\r\nA". Nothing changes when UsedCollectText is false.
		/// </summary>
		private void CollectText(string front, string rear, string tail)
		{
			if (!UsedCollectText)
				return;

			if (front != null && front != s_Empty)
			{
				if (tail != null && tail != s_Empty)
					this.collectedText = front + tail + this.collectedText;
				else
					this.collectedText = front + this.collectedText;
			}

			if (rear != null && rear != s_Empty)
			{
				if (tail != null && tail != s_Empty)
					this.collectedText = this.collectedText + rear + tail;
				else
					this.collectedText = this.collectedText + rear;
			}
		}

		private void ResetCollectedText()
		{
			this.collectedText = s_Empty;
		}

		//---------------------------------------------------------------------
		/// <summary>라벨 정보 추가</summary>
		public void AddItem(Label item)
		{
			InitItem(FormatType.Label, item);
			this.labelingTextItems.Add(item);
		}

		//---------------------------------------------------------------------
		/// <summary>라벨 정보 추가</summary>
		public void AddItem(string text)
		{
            // Text added this way becomes a multiline label that is formatted like any other
            // label.
            Label label = Label.Create(Engine);
            label.Multiline = true;
            label.Caption = text;
            this.AddItem(label);
		}

		//---------------------------------------------------------------------
		/// <summary>컨트롤 내부의 자식 아이템 목록을 삭제한다.</summary>
		public void DeleteItems()
		{
			// Removes every child, including headers and footers, and empties CollectedText so it
			// matches the cleared list.
			this.labelingTextItems.Clear();
			this.ResetCollectedText();
		}

		//---------------------------------------------------------------------
		/// <summary>입력한 Count까지의 Item들의 Height 값을 반환한다., </summary>
		public double GetShowItemsHeight(int count)
		{
			// Each child's current ActualHeight is added up to a running total. showHeight keeps
			// the total reached at the count-th item, or at the last item when count exceeds the
			// list length.
			if (count < 1)
			{
				return 0;
			}

			double height = 0;
			double showHeight = 0;

			for (int i = 0; i < this.labelingTextItems.Count; i++)
			{
				height += this.labelingTextItems.Children[i].ActualHeight;

				if (i + 1 == count || (this.labelingTextItems.Count < count && i + 1 == this.labelingTextItems.Count))
				{
					showHeight = height;
				}
			}

			double margin = 0;

			if (count < this.labelingTextItems.Count)
			{
				// Each item beyond count subtracts 2 units. For example, 5 items with count 3
				// gives a margin of 4.
				margin = (this.labelingTextItems.Count - count) * 2;
			}

			// Adds the scroll's unused space to the shown height. For example, children of 20, 30
			// and 40 in a scroll 100 high with count 2 give 50 + (100 - 90 - 2) = 58.
			return showHeight + (this.scroll.ActualHeight - height - margin);
		}
	}
}
