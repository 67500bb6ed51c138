using Talretec.Base.Type;
using Talretec.Office.Util;

namespace Talretec.Model.Presentation {
	using Forms = Talretec.Model.Drawing.Forms;
	using Theme = Talretec.Model.Drawing.Theme;

	/// <summary>
	/// Slide sizes (ST_SlideSizeType); A5_CUSTOM is written as "35mm".
	/// </summary>
	public enum eSizeType {
		screen4x3, letter, A4, A5_CUSTOM, overhead, banner, custom, ledger, A3, B4ISO, B5ISO, B4JIS,
		B5JIS, hagakiCard, screen16x9, screen16x10
	}

	/// <summary>
	/// Layout kinds (ST_SlideLayoutType), written by name.
	/// </summary>
	public enum eLayoutType {
		title, tx, twoColTx, tbl, txAndChart, chartAndTx, dgm, chart, txAndClipArt, clipArtAndTx,
		titleOnly, blank, txAndObj, objAndTx, objOnly, obj, txAndMedia, mediaAndTx, objOverTx, txOverObj,
		txAndTwoObj, twoObjAndTx, twoObjOverTx, fourObj, vertTx, clipArtAndVertTx, vertTitleAndTx,
		vertTitleAndTxOverChart, twoObj, objAndTwoObj, twoObjAndObj, cust, secHead, twoTxTwoObj,
		objTx, picTx
	}

	/// <summary>
	/// What slides, layouts and masters share: a name, a background and the forms on them.
	/// </summary>
	public abstract class CommonSlide {
		readonly Forms forms = Forms.Create();

		public string Name { get; set; }

		public SlideBackground Background { get; set; }

		public Forms Forms {
			get { return forms; }
		}
	}

	/// <summary>
	/// A slide layout; Type is optional.
	/// </summary>
	public sealed class Layout : CommonSlide {
		public eLayoutType? Type { get; set; }

		Layout() { }

		public static Layout Create(eLayoutType? type) {
			Layout layout = new Layout();
			layout.Type = type;
			return layout;
		}
	}

	/// <summary>
	/// A presentation: masters (with their layouts), slides and sizes. Sizes are in the logical
	/// unit, whose Dpi says how many of it make an inch.
	/// </summary>
	public sealed class Doc {
		readonly List<SlideMaster> slideMasters = List<SlideMaster>.Create();
		readonly List<Slide> slides = List<Slide>.Create();

		public Unit LogicalUnit { get; private set; }

		public List<SlideMaster> SlideMasters {
			get { return slideMasters; }
		}

		public List<Slide> Slides {
			get { return slides; }
		}

		public Size SlideSize { get; set; }

		public eSizeType? SlideSizeType { get; set; }

		/// <summary>
		/// Never null when the document is written.
		/// </summary>
		public Size NoteSize { get; set; }

		Doc(Unit logicalUnit) {
			Debug.AssertThrow(logicalUnit != null, ErrorCode.Argument);

			LogicalUnit = logicalUnit;
		}

		public static Doc Create(Unit logicalUnit) {
			return new Doc(logicalUnit);
		}
	}

	/// <summary>
	/// Ready-made documents.
	/// </summary>
	public static class PresetDoc {
		/// <summary>
		/// A 4:3 document in EMU with one master on the given theme, one blank layout and one slide
		/// on that layout.
		/// </summary>
		public static Doc Blank(Theme theme) {
			Doc doc = Doc.Create(Unit.Create(Emu.Length));
			doc.SlideSize = Size.Create(9144000, 6858000);
			doc.SlideSizeType = eSizeType.screen4x3;
			doc.NoteSize = Size.Create(6858000, 9144000);

			SlideMaster master = SlideMaster.Create(theme);
			Layout layout = Layout.Create(eLayoutType.blank);
			master.Layouts.Add(layout);
			doc.SlideMasters.Add(master);
			doc.Slides.Add(Slide.Create(layout));

			return doc;
		}
	}
}
