using System;
using Talretec.Base.Type;
using Debug = Talretec.Base.Type.Debug;
using StringUtil = Talretec.Office.Util.StringUtil;
using PathUtil = Talretec.Office.Util.PathUtil;

namespace Talretec.Model.Drawing {
	/// <summary>
	/// Lacks tile intromation
	/// </summary>
	public sealed class GroupBrush : Brush {
		// properties

		public eBrushType Type {
			get { return eBrushType.group; }
		}

		// constructors

		GroupBrush() {
		}

		// operations

		public static GroupBrush Create() {
			return new GroupBrush();
		}
	}

	public sealed class EmptyBrush : Brush {
		// properties

		public eBrushType Type {
			get { return eBrushType.empty; }
		}

		// constructors

		EmptyBrush() {
		}

		// operations

		public static EmptyBrush Create() {
			return new EmptyBrush();
		}
	}

	public sealed class SolidBrush : Brush {
		// properties

		public eBrushType Type {
			get { return eBrushType.solid; }
		}

		public Color Color { get; set; }

		// constructors

		SolidBrush() {
		}

		// operations

		public static SolidBrush Create() {
			return new SolidBrush();
		}

		public static SolidBrush Create(Color color) {
			SolidBrush brush = Create();
			brush.Color = color;
			return brush;
		}
	}

	public sealed class HatchBrush : Brush {
		// properties

		public eBrushType Type {
			get { return eBrushType.hatch; }
		}

		// required
		public eHatchStyle? Style { get; set; }

		public Color ForeColor { get; set; }

		// required
		public Color BackColor { get; set; }

		// constructors

		HatchBrush() {
		}

		// operations

		public static HatchBrush Create() {
			return new HatchBrush();
		}

		public static HatchBrush Create(eHatchStyle style, Color fore, Color back) {
			HatchBrush brush = Create();
			brush.Style = style;
			brush.ForeColor = fore;
			brush.BackColor = back;
			return brush;
		}
	}

	public sealed class GradientBrush : Brush {
		// properties

		public eBrushType Type {
			get { return eBrushType.gradient; }
		}

		/// <summary>
		/// gradient fill style<br/>
		/// 기본값은 linear
		/// </summary>
		public eGradientStyle? Style { get; set; }

		/// <summary>
		/// Linear gradient's degree<br/>
		/// 0~360 in degrees. clockwise, with 0 degrees being straight up.<br/>
		/// Value is required for a linear gradient, but not enforced by OOXML.
		/// </summary>
		public Degree Angle { get; set; }

		/// <summary>
		/// when true, 'angle' is scaled by 'shape's extent<br/>
		/// 기본값은 false
		/// </summary>
		public bool? Scaled { get; set; }

		/// <summary>
		/// fill area (비율임)<br/>
		/// Tile에서는 무시함
		/// </summary>
		public OffsetRect FillRect { get ; set; }

		/// <summary>
		/// offset defines ("paintable area")
		/// </summary>
		public OffsetRect TileRect { get ; set; }

		public eTileStyle? TileStyle { get; set; }

		/// <summary>
		/// 기본값은 false
		/// </summary>
		public bool? RotationStyle { get; set; }

		// the color of gradients at specific offsets
		public GradientStops Stops { get; set; }

		// constructors

		GradientBrush() {
		}

		// operations

		public static GradientBrush Create() {
			return new GradientBrush();
		}
	}

	/// <summary>
	/// 들어간 순서대로 저장
	/// </summary>
	public sealed class GradientStops {
		readonly List<Stop> collection = List<Stop>.Create();
		public List<Stop> Collection {
			get { return collection; }
		}
		public Stop this[int index]
		{
			get
			{
				// Indexes past the end read as null instead of throwing; a negative index still
				// throws.
				if (Count <= index)
					return null;
				else
					return Collection[index];
			}

			// Null values are ignored. Any index at or past Count appends, so setting index 5 on
			// two stops puts the stop at index 2.
			set
			{
				if (value == null)
					return;

				if (Count <= index)
					Add(value);
				else
					Collection[index] = value;
			}
		}

		public int Count
		{
			get { return Collection.Count; }
		}

		// constructors

		GradientStops() {
		}

		// operations

		public static GradientStops Create(params Stop[] stops) {
			GradientStops stops2 = new GradientStops();
			// Null stops are skipped, so Create(a, null, b) gives Count 2.
			foreach (Stop stop in stops) {
				if (stop != null)
					stops2.Add(stop);
			}
			return stops2;
		}

		/// <summary>
		/// Stops are compared pairwise in insertion order, so the same stops in a different order
		/// are not equal.
		/// </summary>
		public override bool Equals(object obj) {
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (GetType() != obj.GetType())
				return false;

			GradientStops right = obj as GradientStops;

			if (Count != right.Count)
				return false;

			int i = 0;
			foreach (Stop s1 in Collection) {
				if (!s1.Equals(right[i]))
					return false;
				i++;
			}

			return true;
		}

		public static bool operator ==(GradientStops left, GradientStops right) {
			if (ReferenceEquals(left, right))
				return true;
			if (left is null)
				return false;
			return left.Equals(right);
		}

		public static bool operator !=(GradientStops left, GradientStops right) {
			return !(left == right);
		}

		/// <summary>
		/// The hash combines the stops in order, so equal instances hash alike, as Equals compares
		/// by value.
		/// </summary>
		public override int GetHashCode() {
			unchecked {
				int hash = Count;
				foreach (Stop s in Collection)
					hash = hash * 31 + s.GetHashCode();
				return hash;
			}
		}

		public void Add(Stop stop)
		{
			Collection.Add(stop);
		}
	}

	public sealed class Stop {
		readonly Color color;
		public Color Color {
			get { return color; }
		}

		/// <summary>
		/// Position is a fraction, not a percent.
		/// </summary>
		readonly float pos; // 0.0f ~ 1.0f
		public float Pos {
			get { return pos; }
		}

		// constructors

		Stop(Color color, float pos) {
			Debug.AssertThrow(color != null);

			this.color = color;
			this.pos = pos;
		}

		// operations

		public static Stop Create(Color color, float pos) {
			return new Stop(color, pos);
		}

		public override bool Equals(object obj) {
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (GetType() != obj.GetType())
				return false;

			Stop right = obj as Stop;

			// The float positions are compared exactly, with no tolerance.
			return this.Color.Equals(right.Color) &&
				this.Pos == right.Pos;
		}

		public static bool operator ==(Stop left, Stop right) {
			if (ReferenceEquals(left, right))
				return true;
			if (left is null)
				return false;
			return left.Equals(right);
		}

		public static bool operator !=(Stop left, Stop right) {
			return !(left == right);
		}

		/// <summary>
		/// The hash combines the colour and the position, so equal stops hash alike.
		/// </summary>
		public override int GetHashCode() {
			unchecked {
				return Color.GetHashCode() * 31 + Pos.GetHashCode();
			}
		}
	}

	public sealed class ImageBrush : Brush, IDisposable {
		// properties

		public eBrushType Type {
			get { return eBrushType.image; }
		}

		public BinarySource ImageSource { get; set; }

		/// <summary>
		/// Either nodefill, or a list of image effects. No effects are defined by an empty list
		/// (not supported by OOXML Presentation)
		/// </summary>
		public ImageEffects ImageEffects { get; set; }

		public eBlipState? State { get; set; }

		/// <summary>
		/// default to 'none'
		/// </summary>
		public eTileStyle? Style { get; set; }

		/// <summary>
		/// offset amount for the left edge to tile; ratio<br/>
		/// default to 0
		/// </summary>
		public int? TileXOffset { get; set; }
		/// <summary>
		/// offset amount for the top edge to tile; ratio<br/>
		/// default to 0
		/// </summary>
		public int? TileYOffset { get; set; }
		/// <summary>
		/// where size of fill is ‘tile’, scales a tile along the x-axis. A percentage number
		/// default to 1
		/// </summary>
		public float? TileXScale { get; set; }
		/// <summary>
		/// where size of fill is ‘tile’, scales a tile along the y-axis. A percentage number
		/// default to 1
		/// </summary>
		public float? TileYScale { get; set; }

		/// <summary>
		/// apply to tiles that has di graphics smaller than the element being filled.<br/>
		/// where the tile pixel size in EMUs is calculated by: floor( 12700 * size * scale )<br/>
		/// default to 'tl'
		/// </summary>
		public eRectAlign? TileAlign { get; set; }

		/// <summary>
		/// fill area (비율임)<br/>
		/// Tile에서는 무시함
		/// </summary>
		public OffsetRect FillRect { get; set; }

		/// <summary>
		/// Cropping values from each side of the image represented using percentages<br/>
		/// NULL indicates no offset for that side.
		/// </summary>
		public OffsetRect SrcRect { get; set; }

		public bool? RotationStyle { get; set; }

		public int? Dpi { get; set; }

		// constructors

		ImageBrush() {
		}

		// operations

		public static ImageBrush Create() {
			return new ImageBrush();
		}

		public static ImageBrush CreateStretch(BinarySource imageSource) {
			ImageBrush brush = Create();
			brush.ImageSource = imageSource;
			brush.Style = eTileStyle.stretch;
			return brush;
		}

		/// <summary>
		/// A tile-created brush uses the none tile style rather than a tile value.
		/// </summary>
		public static ImageBrush CreateTile(BinarySource imageSource) {
			ImageBrush brush = Create();
			brush.ImageSource = imageSource;
			brush.Style = eTileStyle.none;
			return brush;
		}

		/// <summary>
		/// Releases this brush's one hold on its image and, recursively, that of an image fill
		/// overlay. Calling it twice decrements twice.
		/// </summary>
		public void Dispose() {
			if (ImageSource != null) {
				ImageSource.RefCount--;
			}

			if (ImageEffects != null) {
				if (ImageEffects[eEffectType.fillOverlay] is FillOverlay fillOverlay) {
					if (fillOverlay.Brush is ImageBrush brush) {
						brush.Dispose();
					}
				}
			}
		}
	}
}
