/*
 * Models shape geometry as read-only value holders plus a few builders. A Variable is either an
 * integer constant or a guide name. Position, ConnectionSite and ContentsPos combine Variables,
 * Guide pairs a name with a formula, and the two Adjust kinds carry a required position plus
 * optional limits. Path collects Segments through its Start, LineTo, BezierTo, ArcTo and Close
 * methods. Geometry ties guides, connection sites, paths, adjusts and the contents rectangle to
 * one eShapeType.
 */
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
	/// <summary>
	/// Exactly one of Constant and GuideName is set: a non-null constant leaves GuideName null,
	/// otherwise the name is required and Constant stays null.
	/// </summary>
	public sealed class Variable
	{
		//mapping
		private readonly int? constant;
		private readonly string guideName;

		public int? Constant
		{
			get { return this.constant; }
		}
		public string GuideName
		{
			get { return this.guideName; }
		}
		
		//constructor
		private Variable(int? constant, string name)
		{
			// The constant wins when present, so the name argument is not read at all in that
			// case.
			if (constant != null)
			{
				this.constant = constant;
			}
			else
			{
				Debug.AssertThrow(name != null, ErrorCode.NullReference);
				this.guideName = name;
			}
		}
		
		//factory
		public static Variable Create(int val)
		{
			return new Variable(val, null);
		}
		/// <summary>
		/// A null name fails the constructor's check, since the constant is null too.
		/// </summary>
		public static Variable Create(string name)
		{
			return new Variable(null, name);
		}
	}
	
	/// <summary>
	/// Pairs two Variables, so each coordinate may independently be a number or a guide reference;
	/// both are required and fixed after creation.
	/// </summary>
	public sealed class Position
	{
		//mapping
		private readonly Variable x;
		private readonly Variable y;
		
		public Variable X
		{
			get { return this.x; }
		}
		
		public Variable Y
		{
			get { return this.y; }
		}
		
		//constructor
		private Position(Variable xValue, Variable yValue)
		{
			// Both coordinates are checked before either is stored.
			Debug.AssertThrow(xValue != null, ErrorCode.NullReference);
			Debug.AssertThrow(yValue != null, ErrorCode.NullReference);
			this.x = xValue;
			this.y = yValue;
		}
		
		//factory
		public static Position Create(Variable x, Variable y)
		{
			return new Position(x, y);
		}
	}
	
	/// <summary>
	/// A named formula whose Type is set by the factory chosen: CreateAvLst gives avLst,
	/// CreateGdLst gives gdLst. Name and formula must both be non-null, but neither is parsed here.
	/// </summary>
	public sealed class Guide
	{
		//mapping
		private readonly eGuideType type;
		private readonly string name;
		private readonly string formula;
		
		public eGuideType Type
		{
			get { return this.type; }
		}
		
		public string Name
		{
			get { return this.name; }
		}
		
		public string Formula
		{
			get { return this.formula; }
		}
		
		//constructor
		private Guide(eGuideType type, string nameValue, string formulaValue)
		{
			Debug.AssertThrow(nameValue != null, ErrorCode.NullReference);
			Debug.AssertThrow(formulaValue != null, ErrorCode.NullReference);
			this.type = type;
			this.name = nameValue;
			this.formula = formulaValue;
		}
		
		//factory
		public static Guide CreateAvLst(string name, string formula)
		{
			return new Guide(eGuideType.avLst, name, formula);
		}
		public static Guide CreateGdLst(string name, string formula)
		{
			return new Guide(eGuideType.gdLst, name, formula);
		}
	}
	
	/// <summary>
	/// Angle and position are both required and read-only once built.
	/// </summary>
	public sealed class ConnectionSite
	{
		//mapping
		private readonly Variable angle;
		private readonly Position pos;
		
		public Variable Angle
		{
			get { return this.angle; }
		}
		
		public Position Pos
		{
			get { return this.pos; }
		}
		
		//constructor
		private ConnectionSite(Variable angleValue, Position posValue)
		{
			Debug.AssertThrow(angleValue != null, ErrorCode.NullReference);
			Debug.AssertThrow(posValue != null, ErrorCode.NullReference);
			this.angle = angleValue;
			this.pos = posValue;
		}
		
		//factory
		public static ConnectionSite Create(Variable angle, Position pos)
		{
			return new ConnectionSite(angle, pos);
		}
	}
	
	/// <summary>
	/// All four edges are required Variables; nothing here checks that left is below right or top
	/// below bottom.
	/// </summary>
	public sealed class ContentsPos
	{
		//mapping
		private readonly Variable left;
		private readonly Variable top;
		private readonly Variable right;
		private readonly Variable bottom;

		public Variable Left
		{
			get { return this.left; }
		}
		public Variable Top
		{
			get { return this.top; }
		}
		public Variable Right
		{
			get { return this.right; }
		}
		public Variable Bottom
		{
			get { return this.bottom; }
		}

		//constructor
		private ContentsPos(Variable leftValue, Variable topValue, Variable rightValue, Variable bottomValue)
		{
			Debug.AssertThrow(leftValue != null, ErrorCode.NullReference);
			Debug.AssertThrow(topValue != null, ErrorCode.NullReference);
			Debug.AssertThrow(rightValue != null, ErrorCode.NullReference);
			Debug.AssertThrow(bottomValue != null, ErrorCode.NullReference);
			this.left = leftValue;
			this.top = topValue;
			this.right = rightValue;
			this.bottom = bottomValue;
		}
		
		//factory
		public static ContentsPos Create(Variable left, Variable top, Variable right, Variable bottom)
		{
			return new ContentsPos(left, top, right, bottom);
		}
	}
	
	/// <summary>
	/// Type is fixed to ahXY; only Pos is required, while the guide references and min/max bounds
	/// are optional settable Variables left null until assigned.
	/// </summary>
	public sealed class XYAdjust : Adjust
	{
		//mapping
		private readonly Position pos;

		public eAdjustType Type
		{
			get { return eAdjustType.ahXY; }
		}
		public Position Pos
		{
			get { return this.pos; }
		}
		public Variable GdRefX { get; set; }
		public Variable GdRefY { get; set; }
		public Variable MinX { get; set; }
		public Variable MaxX { get; set; }
		public Variable MinY { get; set; }
		public Variable MaxY { get; set; }
		
		//constructor
		private XYAdjust(Position pos)
		{
			// A null position fails here, so every XYAdjust has a Pos.
			Debug.AssertThrow(pos != null, ErrorCode.NullReference);
			this.pos = pos;
		}
		
		//factory
		public static XYAdjust Create(Position pos)
		{
			return new XYAdjust(pos);
		}
	}
	
	/// <summary>
	/// The polar counterpart of XYAdjust: same required Pos, with angle and radius guide references
	/// and bounds in place of X and Y.
	/// </summary>
	public sealed class PolarAdjust : Adjust
	{
		//mapping
		private readonly Position pos;

		public eAdjustType Type
		{
			get { return eAdjustType.ahPolar; }
		}
		public Position Pos
		{
			get { return this.pos; }
		}
		public Variable GdRefAng { get; set; }
		public Variable GdRefR { get; set; }
		public Variable MinAng { get; set; }
		public Variable MaxAng { get; set; }
		public Variable MinR { get; set; }
		public Variable MaxR { get; set; }

		//constructor
		private PolarAdjust(Position pos)
		{
			Debug.AssertThrow(pos != null, ErrorCode.NullReference);
			this.pos = pos;
		}
		
		//factory
		public static PolarAdjust Create(Position pos)
		{
			return new PolarAdjust(pos);
		}
	}
	
	/// <summary>
	/// Segments is created with the Path and is appended to in call order by the builder methods
	/// below; the other settings are nullable auto-properties.
	/// </summary>
	public sealed class Path
	{
		//mapping		
		public eFillStyle? FillStyle { get; set; }
		public bool? StrokeStyle { get; set; }
		public bool? ExtrusionOk { get; set; }
		public int? Width { get; set; }
		public int? Height { get; set; }
		public List<Segment> Segments
		{
			get { return this.segments; }
		}

		// Variables that enable you to reference talretec types.
		private List<Segment> segments = List<Segment>.Create();
		
		//constructor
		private Path() { }
		
		//factory
		public static Path Create()
		{
			return new Path();
		}
		
		//method
		public void Start(Position pos)
		{
			// Each builder silently drops a call with any null argument, so a segment is either
			// added whole or not at all, and the caller gets no signal.
			if (pos == null)
				return;
			this.Segments.Add(StartSegment.Create(pos));
		}
		
		/// <summary>
		/// Close takes no arguments and always appends, even on an empty path or twice in a row.
		/// </summary>
		public void Close()
		{
			this.Segments.Add(CloseSegment.Create());
		}
		
		public void LineTo(Position pos)
		{
			if (pos == null)
				return;
			this.Segments.Add(LineSegment.Create(pos));
		}
		
		/// <summary>
		/// All three points must be non-null; because nulls return early, the BezierSegment
		/// constructor checks never see null from this path.
		/// </summary>
		public void BezierTo(Position cp1, Position cp2, Position last)
		{
			if (cp1 == null)
				return;
			if (cp2 == null)
				return;
			if (last == null)
				return;
			this.Segments.Add(BezierSegment.Create(cp1, cp2, last));
		}
		
		/// <summary>
		/// Appends width, height, start and swing angle as Variables without evaluating them.
		/// </summary>
		public void ArcTo(Variable width, Variable height, Variable startAngle, Variable swingAngle)
		{
			if (width == null)
				return;
			if (height == null)
				return;
			if (startAngle == null)
				return;
			if (swingAngle == null)
				return;
			this.Segments.Add(ArcSegment.Create(width, height, startAngle, swingAngle));
		}
	}
	
	/// <summary>
	/// Every segment kind exposes the same eight data members; only the ones for its kind return
	/// data and the rest throw NotSupportedException, so readers must check Type first. A start
	/// segment answers only Pos.
	/// </summary>
	public sealed class StartSegment : Segment
	{
		//mapping
		private readonly Position pos;
		
		public eSegmentType Type
		{
			get { return eSegmentType.start; }
		}
		
		public Position Pos
		{
			get { return this.pos; }
		}
	
		public Position Cp1
		{
			// Throwing makes a read of a member that does not belong to this kind fail at once.
			get { throw new System.NotSupportedException(); }
		}
	
		public Position Cp2
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Position Last
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Variable Width
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Variable Height
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Variable StartAngle
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Variable SwingAngle
		{
			get { throw new System.NotSupportedException(); }
		}
		
		//constructor
		private StartSegment(Position pos)
		{
			// The field is readonly, so the segment's position cannot be repointed after
			// construction.
			Debug.AssertThrow(pos != null, ErrorCode.NullReference);
			this.pos = pos;
		}
		
		//factory
		public static StartSegment Create(Position pos)
		{
			return new StartSegment(pos);
		}
	}
	
	/// <summary>
	/// A close segment carries no data: every member except Type throws.
	/// </summary>
	public sealed class CloseSegment : Segment
	{
		//mapping		
		public eSegmentType Type
		{
			get { return eSegmentType.close; }
		}
		
		public Position Pos
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Position Cp1
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Position Cp2
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Position Last
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Variable Width
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Variable Height
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Variable StartAngle
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Variable SwingAngle
		{
			get { throw new System.NotSupportedException(); }
		}
		
		//constructor
		private CloseSegment() { }
		
		//factory
		public static CloseSegment Create()
		{
			return new CloseSegment();
		}
	}
	
	/// <summary>
	/// Like a start segment, a line answers only Pos; the Bezier and arc members throw.
	/// </summary>
	public sealed class LineSegment : Segment
	{
		//mapping
		private readonly Position pos;
		
		public eSegmentType Type
		{
			get { return eSegmentType.line; }
		}
		
		public Position Pos
		{
			get { return this.pos; }
		}
	
		public Position Cp1
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Position Cp2
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Position Last
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Variable Width
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Variable Height
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Variable StartAngle
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Variable SwingAngle
		{
			get { throw new System.NotSupportedException(); }
		}
		
		//constructor
		private LineSegment(Position pos)
		{
			Debug.AssertThrow(pos != null, ErrorCode.NullReference);
			this.pos = pos;
		}
		
		//factory
		public static LineSegment Create(Position pos)
		{
			return new LineSegment(pos);
		}
	}
	
	/// <summary>
	/// Answers Cp1, Cp2 and Last; Pos and the arc members throw.
	/// </summary>
	public sealed class BezierSegment : Segment
	{
		//mapping
		private readonly Position cp1;
		private readonly Position cp2;
		private readonly Position last;
		
		public eSegmentType Type
		{
			get { return eSegmentType.bezier; }
		}
		
		public Position Pos
		{
			get { throw new System.NotSupportedException(); }
		}
		
		public Position Cp1
		{
			get { return this.cp1; }
		}
		
		public Position Cp2
		{
			get { return this.cp2; }
		}
		
		public Position Last
		{
			get { return this.last; }
		}
	
		public Variable Width
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Variable Height
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Variable StartAngle
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Variable SwingAngle
		{
			get { throw new System.NotSupportedException(); }
		}
		
		//constructor
		private BezierSegment(Position cp1, Position cp2, Position last)
		{
			// BezierTo screens out nulls first, so these checks fire only when Create is called
			// directly.
			Debug.AssertThrow(cp1 != null, ErrorCode.NullReference);
			Debug.AssertThrow(cp2 != null, ErrorCode.NullReference);
			Debug.AssertThrow(last != null, ErrorCode.NullReference);
			this.cp1 = cp1;
			this.cp2 = cp2;
			this.last = last;
		}
		
		//factory
		public static BezierSegment Create(Position cp1, Position cp2, Position last)
		{
			return new BezierSegment(cp1, cp2, last);
		}
	}
	
	/// <summary>
	/// Answers only Width, Height, StartAngle and SwingAngle; the point members throw.
	/// </summary>
	public sealed class ArcSegment : Segment
	{
		//mapping
		private Variable width;
		private Variable height;
		private Variable startAngle;
		private Variable swingAngle;
		
		public eSegmentType Type
		{
			get { return eSegmentType.arc; }
		}
		
		public Position Pos
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Position Cp1
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Position Cp2
		{
			get { throw new System.NotSupportedException(); }
		}
	
		public Position Last
		{
			get { throw new System.NotSupportedException(); }
		}
		
		public Variable Width
		{
			get { return this.width; }
		}
		
		public Variable Height
		{
			get { return this.height; }
		}
		
		public Variable StartAngle
		{
			get { return this.startAngle; }
		}
		
		public Variable SwingAngle
		{
			get { return this.swingAngle; }
		}
		
		//constructor
		private ArcSegment(Variable width, Variable height, Variable startAngle, Variable swingAngle)
		{
			// All four arc values are required; ArcTo filters nulls before reaching this check.
			Debug.AssertThrow(width != null, ErrorCode.NullReference);
			Debug.AssertThrow(height != null, ErrorCode.NullReference);
			Debug.AssertThrow(startAngle != null, ErrorCode.NullReference);
			Debug.AssertThrow(swingAngle != null, ErrorCode.NullReference);
			this.width = width;
			this.height = height;
			this.startAngle = startAngle;
			this.swingAngle = swingAngle;
		}
		
		//factory
		public static ArcSegment Create(Variable width, Variable height, Variable startAngle, Variable swingAngle)
		{
			return new ArcSegment(width, height, startAngle, swingAngle);
		}
	}
	
	/// <summary>
	/// Office 형태
	/// </summary>
	public sealed class Geometry
	{
		/// <summary>
		/// The shape kind is fixed at construction; the Type property returns this field.
		/// </summary>
		public readonly eShapeType type;

		//mapping		
		public eShapeType Type
		{
			get { return this.type; }
		}
		/// <summary>
		/// Unlike Path.Segments, these lists are not created here and stay null until a caller
		/// assigns them.
		/// </summary>
		public List<Guide> Guides { get; set; }
		public List<ConnectionSite> ConnectionSites { get; set; }
		public List<Path> Paths { get; set; }
		public List<Adjust> Adjusts { get; set; }
		public ContentsPos ContentsPos { get; set; }

		//constructor
		private Geometry(eShapeType type)
		{
			this.type = type;
		}

		//factory
		public static Geometry Create()
		{
			// Without an argument the geometry gets eShapeType.none.
			return new Geometry(eShapeType.none);
		}
		public static Geometry Create(eShapeType type)
		{
			return new Geometry(type);
		}
	}
}
