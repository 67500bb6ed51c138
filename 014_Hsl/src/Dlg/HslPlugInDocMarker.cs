/*
 * Gives plug-ins access to the current document through the marker of the current frame. Each call
 * reads HslApp.Instance.Current again, gets its marker and forwards the request. When there is no
 * frame or no marker, the method returns null, 0 or an empty string, or does nothing. The image
 * methods take a native bitmap handle from the marker, wrap it in a frozen BitmapSource, delete
 * the handle and return a new Image control. Any failure along that path is rethrown as an
 * ArgumentException with a fixed message, and the original exception is dropped. The class keeps
 * no state, so results always follow whichever frame is current at the time of the call.
 */
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using HShow.Controls.PlugIn;
using HslAppModule;
using System.Windows;
using System.Windows.Interop;

namespace Hsl.Dlg
{
    class HslPlugInDocMarker : IPlugDocMarker
    {
        /// <summary>
        /// Builds the image from the relative string "sample.png" through ImageSourceConverter. If
        /// the conversion throws, the caller gets the generic ArgumentException instead of the
        /// converter's error.
        /// </summary>
        public System.Windows.Controls.Image GetImage()
        {
            try
            {
                System.Windows.Controls.Image retPage = new System.Windows.Controls.Image();
                ImageSourceConverter imageSource = new ImageSourceConverter();
                retPage.Source = imageSource.ConvertFromString("sample.png") as ImageSource;
                return retPage;
            }
            catch
            {
                throw new System.ArgumentException("Image not found");
            }
        }

        /// <summary>
        /// The page count is fixed at 1 and does not ask the marker.
        /// </summary>
        public UInt32 GetPageCount()
        {
            return 1;
        }

        /// <summary>
        /// Returns 1 for every pageIndex and does not check the index against GetPageCount.
        /// </summary>
        public UInt32 GetShapeCount(UInt32 pageIndex)
        {
            
            return 1;
        }

        public System.Windows.Controls.Image GetShapeImage(UInt32 pageIndex, UInt32 formIndex)
        {
            try
            {
                HslFrame frame = HslApp.Instance.Current;
                if (frame == null)
                    return null;

                HslAppModule.HslMarker marker = frame.GetMarker();
                if (marker == null)
                    return null;

                // The unsigned indexes are cast to int. In the default unchecked context a value
                // above int.MaxValue wraps to a negative number before it reaches the marker.
                IntPtr bitmap = marker.GetImage((int)pageIndex, (int)formIndex, false);
                if (bitmap == IntPtr.Zero)
                    return null;
                // Int32Rect.Empty takes the whole bitmap, and IntPtr.Zero means no palette is
                // passed.
                BitmapSource imageSource = Imaging.CreateBitmapSourceFromHBitmap(bitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                
                // The native handle is deleted once the BitmapSource has been built from it, so
                // every call releases the bitmap the marker handed over. Without this step each
                // call would leave one GDI object behind.
                Talretec.Controls.Native.NativeMethods.DeleteObject(bitmap);
                // Freezing makes the source read-only, so the returned image can be used from
                // other threads.
                imageSource.Freeze();

                System.Windows.Controls.Image retPage = new System.Windows.Controls.Image();
                retPage.Source = imageSource;

                return retPage;
            }
            catch
            {
                throw new System.ArgumentException("Image not found");
            }
        }
        public System.Windows.Controls.Image GetPageThumbnail(UInt32 pageIndex)
        {
            throw new System.ArgumentException("구현해야함");
        }


    

        public bool GetShapeImageTransform(UInt32 pageIndex, UInt32 formIndex, ref float offsetX, ref float offsetY, ref float width, ref float height)
        {
            offsetX = 0.3f;
            return true;
        }

        /// <summary>
        /// A return of 0 can mean either page 0 or that no frame or marker exists, and callers
        /// cannot tell the two apart.
        /// </summary>
        public UInt32 GetWorkingPageIndex()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return 0;

            HslAppModule.HslMarker marker = frame.GetMarker();
            if (marker == null)
                return 0;

            // A negative index from the marker wraps when cast to uint: for example, -1 becomes
            // 4294967295.
            return (uint)marker.GetWorkingPageIndex();
        }

        public UInt32 GetSelectIndex()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return 0;
            HslAppModule.HslMarker marker = frame.GetMarker();
            if (marker == null)
                return 0;

            return (uint)marker.GetSelectIndex() ;

        }



        /// <summary>
        /// Follows the same handle-to-Image path as GetShapeImage, but the source bitmap is the
        /// marker's thumbnail of the current selection.
        /// </summary>
        public System.Windows.Controls.Image GetSelectShapeImage()
        {

            try
            {
                HslFrame frame = HslApp.Instance.Current;
                if (frame == null)
                    return null;

                HslAppModule.HslMarker marker = frame.GetMarker();
                if (marker == null)
                    return null;

                IntPtr bitmap = marker.GetSelectedThumbImage();
                if (bitmap == IntPtr.Zero)
                    return null;
                BitmapSource imageSource = Imaging.CreateBitmapSourceFromHBitmap(bitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                
                Talretec.Controls.Native.NativeMethods.DeleteObject(bitmap);
                imageSource.Freeze();

                System.Windows.Controls.Image retPage = new System.Windows.Controls.Image();
                retPage.Source = imageSource;

                return retPage;
            }
            catch
            {
                throw new System.ArgumentException("Image not found");
            }
        }

        /// <summary>
        /// Returns an empty string when there is no frame or marker. Otherwise it passes on
        /// whatever SaveSelectForm returns.
        /// </summary>
        public string SaveSlectToFile()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return "";

            HslAppModule.HslMarker marker = frame.GetMarker();
            if (marker == null)
                return "";

            return marker.SaveSelectForm();
            
        }


        public string GetCurrentFilePath()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return "";

            HslAppModule.HslMarker marker = frame.GetMarker();
            if (marker == null)
                return "";

            return marker.GetCurrentFilePath();
        }
        public string GetCurrentPackagePath()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return "";

            HslAppModule.HslMarker marker = frame.GetMarker();
            if (marker == null)
                return "";

            return marker.GetCurrentPackagePath();
        }
      
        /// <summary>
        /// Does nothing silently when there is no frame or marker, so callers get no sign that the
        /// form was not added.
        /// </summary>
        public void AddFormToFile(System.String path)
        {    

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslAppModule.HslMarker marker = frame.GetMarker();
            if (marker == null)
                return;

            marker.AddFormFromFile(path);
        }


        /// <summary>
        /// Same conversion path as the other image methods, here applied to a page thumbnail the
        /// marker renders from the given file path.
        /// </summary>
        public System.Windows.Controls.Image GetPageThumbnailFromFile(string path)
        {
            try
            {
                HslFrame frame = HslApp.Instance.Current;
                if (frame == null)
                    return null;

                HslAppModule.HslMarker marker = frame.GetMarker();
                if (marker == null)
                    return null;

                IntPtr bitmap = marker.GetPageThumbnail(path);
                if (bitmap == IntPtr.Zero)
                    return null;
                BitmapSource imageSource = Imaging.CreateBitmapSourceFromHBitmap(bitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                
                Talretec.Controls.Native.NativeMethods.DeleteObject(bitmap);
                imageSource.Freeze();

                System.Windows.Controls.Image retPage = new System.Windows.Controls.Image();
                retPage.Source = imageSource;

                return retPage;
            }
            catch
            {
                throw new System.ArgumentException("Image not found");
            }
        }

        /// <summary>
        /// The theme branch needs only the frame and never touches the marker. A null path throws
        /// at Contains before anything is done.
        /// </summary>
        public void AddPageFromFile(string path)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            // This is a case-sensitive substring test, not an extension check: "a.thmx.bak" takes
            // the theme branch, while "A.THMX" goes to the marker.
            if(path.Contains(".thmx"))
            {
                TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(12345);
                set.SetString(TalretecParameterSetModule.EEquipment.kEqpArg, path);
                
                // Passes the file path to the frame's apply-theme action, carried in the parameter
                // set under kEqpArg.
                frame.ExecuteSetAction(ActionCommandModule.ActionCommands.Theme_ApplyTheme, set);
                   
            }
            else
            {
                HslAppModule.HslMarker marker = frame.GetMarker();
                if (marker == null)
                    return;
                marker.AddPageFromFile(path);
            }
        }


    }
}
