/*
 * A plain shape with no media, adding two optional flags to ShapeBase. Each Create overload builds
 * on the previous one. The bare overload constructs the shape and runs Init, the next also sets a
 * preset geometry, and the last also sets the transformation.
 */
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
    // Shape Form: Form without Media
    public sealed class Shape : ShapeBase
    {
        // VML attribute Textbox
        public bool? TxBox
        {
            get;
            set;
        }

        // VML attribute UseBackgroundFill
        public bool? UseBackgroundFill
        {
            get;
            set;
        }

        #region Constructor(Destructor), Create

        private Shape() { }

        public static Shape Create()
        {
            Shape shape = new Shape();
            // Init sets Id to -1 and the name to empty, so each shape from these factories starts
            // with those values.
            shape.Init();

            return shape;
        }

        public static Shape Create(eShapeType type)
        {
            Shape shape = Shape.Create();
            shape.Geometry = Geometry.Create(type);

            return shape;
        }

        public static Shape Create(eShapeType type, Transformation transformation)
        {
            Shape shape = Shape.Create(type);
            shape.Transformation = transformation;

            return shape;
        }

        #endregion


        private bool isDisposed = false;
        protected override void Init()
        {
            base.Init();
        }
        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
                return;

            if (disposing)
            {
                base.Dispose(disposing);
            }

            isDisposed = true;
        }
    }
}
