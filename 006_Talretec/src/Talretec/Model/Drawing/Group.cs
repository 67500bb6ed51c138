/*
 * Models a group of shapes. GroupShapeProperty holds the group's transformation, child offset and
 * extents, black-and-white mode, brush and effects. Group owns one such object and a list of child
 * Forms, and forwards Transformation, BWMode, Brush and Effects to that object. Disposing a Group
 * disposes its property object first, which releases any image brush held directly or inside a
 * fill-overlay effect. Each child is disposed next, then the Form base.
 */
using System;
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
    // Group Shape Form
    public sealed class GroupShapeProperty : IDisposable
    {
        private GroupShapeProperty() { }

        // Tranformation
        public Transformation Transformation
        {
            get;
            set;
        }

        // GroupTransform
        public Point ChildOffset
        {
            get;
            set;
        }
        public Size ChildExtents
        {
            get;
            set;
        }

        // GroupStyle
        public eBWMode? BWMode
        {
            get;
            set;
        }
        public Brush Brush
        {
            get;
            set;
        }
        public Effects Effects
        {
            get;
            set;
        }

        public static GroupShapeProperty Create()
        {
            return new GroupShapeProperty();
        }

        public void Dispose()
        {
            // Only image brushes are disposed here; other brush kinds are left alone.
            if (Brush != null && Brush is ImageBrush)
                (Brush as ImageBrush).Dispose();

            if (Effects != null)
            {
                // The as cast yields null when the fill-overlay entry is not a FillOverlay, and
                // that case is skipped.
                FillOverlay fillOverlay = Effects[eEffectType.fillOverlay] as FillOverlay;
                if (fillOverlay != null)
                {
                    ImageBrush imageBrush = fillOverlay.Brush as ImageBrush;
                    if (imageBrush != null)
                        imageBrush.Dispose();
                }
            }
        }
    }

    // Group Shape Form
    public sealed class Group : Form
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
            get { return GroupShapeProperty.Transformation; }
            set { GroupShapeProperty.Transformation = value; }
        }

        private bool isDisposed = false;
        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
                return;

            if (disposing)
            {
                (GroupShapeProperty as IDisposable).Dispose();

                foreach (Form form in Childs)
                {
                    // Each child is asserted non-null before it is disposed.
                    Debug.AssertThrow(form != null, ErrorCode.Argument);

                    form.Dispose();
                }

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
        private GroupShapeProperty groupShapeProperty = GroupShapeProperty.Create();
        public GroupShapeProperty GroupShapeProperty
        {
            get { return groupShapeProperty; }
            set
            {
                Debug.AssertThrow(value != null, ErrorCode.Argument);

                groupShapeProperty = value;
            }
        }

        // GroupStyle
        public eBWMode? BWMode
        {
            get { return GroupShapeProperty.BWMode; }
            set { GroupShapeProperty.BWMode = value; }
        }
        public Brush Brush
        {
            get { return GroupShapeProperty.Brush; }
            set { GroupShapeProperty.Brush = value; }
        }
        public Effects Effects
        {
            get { return GroupShapeProperty.Effects; }
            set { GroupShapeProperty.Effects = value; }
        }

        private List<Form> childs = List<Form>.Create();
        public List<Form> Childs
        {
            get { return childs; }
        }

        /// <summary>
        /// Starts with Id -1 and an empty name; the Name setter rejects only null, so the empty
        /// string is allowed.
        /// </summary>
        private Group()
        {
            Id = -1;
            Name = "";
        }

        public static Group Create()
        {
            return new Group();
        }
    }
}
