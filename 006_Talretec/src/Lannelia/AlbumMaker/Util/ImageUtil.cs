// Outside the namespace so that Size, Point and Rect are WPF's, not Talretec.Base.Type's.
using Talretec.Base.Type;

namespace Lannelia.AlbumMaker.Util
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using Talretec.Office.Util;

    using Lannelia.AlbumMaker.Manager;
    using Lannelia.AlbumMaker.Service;

    internal sealed class ImageUtil
    {
        /// <summary>
        /// Picks an encoder from a file extension, ignoring dots and case, e.g. ".JPEG" becomes
        /// "jpeg" and gets a JPEG encoder; an extension not listed returns null.
        /// </summary>
        private static BitmapEncoder CreateEncoder(string extension)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(extension), ErrorCode.E_INVALIDARG);

            extension = extension.Replace(".", string.Empty);
            extension = extension.ToLower();

            switch (extension)
            {
                case "jpg":
                case "jpeg":
                    return new JpegBitmapEncoder();

                case "tiff":
                    return new TiffBitmapEncoder();

                case "bmp":
                    return new BmpBitmapEncoder();

                case "gif":
                    return new GifBitmapEncoder();

                case "png":
                    return new PngBitmapEncoder();

                case "wmp":
                    return new WmpBitmapEncoder();
            }

            return null;
        }

        /// <summary>
        /// Rotates an image file in place by a multiple of 90 degrees and rewrites it in the format
        /// its extension names. Shows a message and leaves the file as it was when the file cannot
        /// be opened for reading or its extension has no encoder.
        /// </summary>
        public static void RotateAndSaveImage(string filePath, double angle)
        {
            // A missing file also counts as locked, since FileNotFoundException derives from
            // IOException.
            if (IsFileLocked(filePath))
            {
                MessageBox.Show(StringManager.GetString("IDS_MessageBox_02"));
                return;
            }

            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(filePath), ErrorCode.E_INVALIDARG);
            // The angle must be a non-zero multiple of 90, such as 90, 180, 270 or -90.
            Debug.AssertThrow(angle != 0, ErrorCode.E_FAIL);
            Debug.AssertThrow(angle % 90 == 0, ErrorCode.E_FAIL);

            // GetBitmapImage reads the file fully on load, so the file is free to be overwritten
            // further down.
            BitmapImage image = DrawingUtil.GetBitmapImage(filePath);
            Size size = new Size(image.PixelWidth, image.PixelHeight);

            // Only an odd quarter turn (90 or 270) swaps the output dimensions; 180 keeps the
            // source width and height.
            bool quarterTurn = angle % 180 != 0;
            if (quarterTurn)
            {
                size.Width = image.PixelHeight;
                size.Height = image.PixelWidth;
            }

            DrawingVisual visual = new DrawingVisual();

            using (DrawingContext context = visual.RenderOpen())
            {
                TransformGroup group = new TransformGroup();

                RotateTransform rotateTransform = new RotateTransform(angle);
                // Rotating about the source centre leaves the turned picture straddling the
                // original box, which is why the translation below is needed.
                rotateTransform.CenterX = image.PixelWidth / 2D;
                rotateTransform.CenterY = image.PixelHeight / 2D;
                group.Children.Add(rotateTransform);

                TranslateTransform translateTransform = new TranslateTransform();

                // Half the difference between the sides for odd quarter turns, e.g. 400x300 gives
                // 50 on each axis; a half turn about the centre needs no shift.
                double destX = quarterTurn ? Math.Abs(image.PixelWidth - image.PixelHeight) / 2D : 0;
                double destY = destX;

                // For a 400x300 source turned 90 degrees, the rotated bounds run from (50, -50) to
                // (350, 350); a shift of (-50, +50) moves them onto the 300x400 output at (0, 0).
                if (image.PixelWidth > image.PixelHeight)
                {
                    translateTransform.X = -destX;
                    translateTransform.Y = destY;
                }
                else
                {
                    translateTransform.X = destX;
                    translateTransform.Y = -destY;
                }

                group.Children.Add(translateTransform);

                context.PushTransform(group);
                // The image is drawn at its pixel size in units, which matches pixels because the
                // target bitmap uses 96 DPI.
                context.DrawImage(image, new Rect(0, 0, image.PixelWidth, image.PixelHeight));
            }

            RenderTargetBitmap rtb = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96, 96, PixelFormats.Default);
            rtb.Render(visual);

            // File.OpenWrite does not truncate, so the early return below leaves the file
            // unchanged; SetLength(0) then clears the old bytes so that a shorter encoding leaves
            // no trailing data.
            using (FileStream outStream = File.OpenWrite(filePath))
            {
                var encoder = CreateEncoder(Path.GetExtension(filePath));

                if (encoder == null)
                {
                    MessageBox.Show(StringManager.GetString("IDS_MessageBox_01"));
                    return;
                }

                encoder.Frames.Add(BitmapFrame.Create(rtb));

                outStream.SetLength(0);
                encoder.Save(outStream);
            }
        }

        /// <summary>
        /// Treats the file as locked when opening it for reading throws an IOException; other
        /// exceptions, such as UnauthorizedAccessException, are not caught and pass to the caller.
        /// </summary>
        private static bool IsFileLocked(string path)
        {
            FileStream stream = null;

            try
            {
                stream = File.OpenRead(path);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }

            return false;
        }
    }
}
