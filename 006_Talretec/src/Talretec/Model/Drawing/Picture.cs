/*
 * A shape whose fill is an image brush. Create wraps a given brush and runs Init. CreateFromFile
 * gets the image source from the binary manager by path and embed flag, wraps it in a stretch
 * brush, and sets the given transformation and a rectangle geometry. Disposing a picture disposes
 * its image brush, then the shape base.
 */
using System;
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
    // Picture Shape Form
    public sealed class Picture : ShapeBase
    {
        private ImageBrush image;
        public ImageBrush Image
        {
            get { return image; }
            set
            {
                Debug.AssertThrow(value != null, ErrorCode.Argument);

                image = value;
            }
        }

        // BlipFill
        public bool? RelativeSize
        {
            get;
            set;
        }

        private Picture(ImageBrush image)
        {
            // Assigning through the setter applies its non-null check to the constructor argument.
            Image = image;
        }


        public static Picture Create(ImageBrush image)
        {
            Picture picture = new Picture(image);
            picture.Init();

            return picture;
        }

        public static Picture CreateFromFile(bool embed, string pathName, Transformation transformation)
        {
            Debug.AssertThrow(pathName != null && pathName != "", ErrorCode.InvalidValue);

            ImageBrush imageBrush = ImageBrush.CreateStretch(BinaryManager.Instance.GetSource(embed, pathName));
            Picture picture = Create(imageBrush);
            picture.Transformation = transformation;
            // Init sets only Id and Name, so the rectangle geometry is assigned here, after
            // Create.
            picture.Geometry = Geometry.Create(eShapeType.rect);

            return picture;
        }


        private bool isDisposed = false;
        protected override void Init()
        {
            base.Init();
        }
        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns here without touching the image again.
            if (isDisposed)
                return;

            if (disposing)
            {
                (Image as IDisposable).Dispose();

                base.Dispose(disposing);
            }

            isDisposed = true;
        }
    }
}
