/*
 * Common base for drawable shapes. It keeps Id, Name, Hidden, Desc, Locks and Style on itself.
 * Transformation, BWMode, Brush, Pen, Effects and Geometry are forwarded to an owned ShapeProperty
 * that exists from construction. Subclasses use the protected constructor and then call Init,
 * which sets Id to -1 and the name to empty. Disposing releases the shape property first and then
 * the Form base, and a repeated call does nothing.
 */
using System;
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
    // Shape Form
    public class ShapeBase : Form
    {
        public override int Id
        {
            get;
            set;
        }

        private string name;
        public override string Name
        {
            get { return name; }
            set
            {
                Debug.AssertThrow(value != null, ErrorCode.Argument);

                name = value;
            }
        }

        public override bool? Hidden
        {
            get;
            set;
        }

        public override string Desc
        {
            get;
            set;
        }

        public override Transformation Transformation
        {
            get { return ShapeProperty.Transformation; }
            set { ShapeProperty.Transformation = value; }
        }

        private bool isDisposed = false;
        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
                return;

            if (disposing)
            {
                (ShapeProperty as IDisposable).Dispose();

                base.Dispose(disposing);
            }

            isDisposed = true;
        }

        public Flag<eLockType> Locks
        {
            get;
            set;
        }

        /// <summary>
        /// Created at construction, and the setter refuses null, so the forwarding properties below
        /// can use it without a null check.
        /// </summary>
        private ShapeProperty shapeProperty = ShapeProperty.Create();
        public ShapeProperty ShapeProperty
        {
            get { return shapeProperty; }
            set
            {
                Debug.AssertThrow(value != null, ErrorCode.Argument);

                shapeProperty = value;
            }
        }

        // ShapeStyle
        public eBWMode? BWMode
        {
            get { return ShapeProperty.BWMode; }
            set { ShapeProperty.BWMode = value; }
        }
        public Brush Brush
        {
            get { return ShapeProperty.Brush; }
            set { ShapeProperty.Brush = value; }
        }
        public Pen Pen
        {
            get { return ShapeProperty.Pen; }
            set { ShapeProperty.Pen = value; }
        }
        public Effects Effects
        {
            get { return ShapeProperty.Effects; }
            set { ShapeProperty.Effects = value; }
        }
        public Geometry Geometry
        {
            get { return ShapeProperty.Geometry; }
            set { ShapeProperty.Geometry = value; }
        }
        public Style Style
        {
            get;
            set;
        }

        protected ShapeBase() { }

        /// <summary>
        /// Subclasses override this and call base.Init; Name is set through its setter, which
        /// accepts the empty string but not null.
        /// </summary>
        protected virtual void Init()
        {
            Id = -1;
            Name = "";
        }
    }
}
