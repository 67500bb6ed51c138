
namespace Talretec.Base.Type
{
    /// <summary>
    /// An angle in degrees, kept in [0, 360): Create(-90) holds 270 and Create(450) holds 90.
    /// </summary>
    public sealed class Degree
    {
        private readonly float value;

        public float Value
        {
            get { return value; }
        }

        private Degree(float value)
        {
            value %= 360f;
            if (value < 0f)
                value += 360f;

            this.value = value;
        }

        public static Degree Create(float value)
        {
            return new Degree(value);
        }

        public override bool Equals(object obj)
        {
            Degree other = obj as Degree;
            return !ReferenceEquals(other, null) && other.Value == Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public static bool operator ==(Degree left, Degree right)
        {
            if (ReferenceEquals(left, right))
                return true;

            if (ReferenceEquals(left, null))
                return false;

            return left.Equals(right);
        }

        public static bool operator !=(Degree left, Degree right)
        {
            return !(left == right);
        }
    }

    /// <summary>
    /// Position, size, rotation and flips of a form (DrawingML xfrm). Rect is in logical units.
    /// </summary>
    public sealed class Transformation
    {
        public Rect Rect { get; set; }

        public Degree Angle { get; set; }

        public bool HFlip { get; set; }

        public bool VFlip { get; set; }

        private Transformation() { }

        public static Transformation Create()
        {
            return new Transformation();
        }

        public static Transformation Create(Rect rect, Degree angle)
        {
            Transformation transformation = new Transformation();
            transformation.Rect = rect;
            transformation.Angle = angle;
            return transformation;
        }
    }

    /// <summary>
    /// Insets from each side as fractions of the size (DrawingML's l, t, r, b); a null side is
    /// not set.
    /// </summary>
    public sealed class OffsetRect
    {
        public float? Left { get; set; }

        public float? Top { get; set; }

        public float? Right { get; set; }

        public float? Bottom { get; set; }

        private OffsetRect() { }

        public static OffsetRect Create(float? left, float? top, float? right, float? bottom)
        {
            OffsetRect rect = new OffsetRect();
            rect.Left = left;
            rect.Top = top;
            rect.Right = right;
            rect.Bottom = bottom;
            return rect;
        }
    }
}
