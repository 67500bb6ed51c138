/*
 * Wraps a WPF ImageSource that is loaded lazily from FilePath, or supplied directly, or converted
 * from a Win32 bitmap or an icon. Reading Source loads and caches the picture. A .xaml path
 * becomes a DrawingImage, and any other path becomes a BitmapImage. With no usable path, the
 * RequestSource event is raised so a handler can set Source. IsValid follows every load attempt,
 * and Width, Height, TintColorSource and SavePng all read through Source, so they may trigger the
 * load. RefCount lets one instance be shared, and only the Dispose call that brings it to zero or
 * below releases the image and removes it from the engine's ImageManager cache under Key.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using Talretec.Base.Type;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using Talretec.Presenter;

namespace Talretec.Controls
{
    public class Image : ITalretecImage, IDisposable
    {
        public Engine Engine { get; set; }

        string defaultPath;

        public string DefaultPath
        {
            get { return defaultPath; }
            set { defaultPath = value; }
        }

        public string Key { private get; set; }

        /// <summary>
        /// The current path to load from. It can differ from defaultPath after IsFlip swaps in a
        /// right-to-left variant.
        /// </summary>
        string filePath;
        public string FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                // A non-empty path only marks the image as loadable. Whether the file really loads
                // is settled later by the Source getter.
                IsValid = string.IsNullOrEmpty(filePath) ? false : true;

                // Only the first non-null path is kept as defaultPath. For example, new
                // Image(engine, "a.png") fixes defaultPath to "a.png", and IsFlip later restores
                // FilePath from it.
                if (defaultPath == null)
                    defaultPath = filePath;
            }
        }

        /// <summary>
        /// 이미지 카드 원본을 불러오는 이벤트
        /// </summary>
        public event RoutedEventHandler RequestSource;

        protected virtual void OnRequestSource()
        {
            if (RequestSource != null)
            {
                RequestSource(this, null);
            }
        }

        ImageSource cachedSource = null;

        public ImageSource Source
        {
            get
            {
                // Once a load succeeds, every later read returns this cached object, so changing
                // FilePath alone does not reload; IsFlip clears the cache first for that reason.
                if (cachedSource != null)
                    return cachedSource;

                if (IsValid == true)
                {
                    if (System.IO.Path.GetExtension(FilePath) == ".xaml")
                        cachedSource = GetDrawingImage();
                    else
                        cachedSource = GetBitmapImage();
                }
                else
                {
                    // Without a path, the handler of RequestSource is expected to assign Source.
                    // The setter fills cachedSource, which is then returned below.
                    OnRequestSource();
                }

                // A failed load turns IsValid false, so later reads raise RequestSource instead of
                // retrying the file.
                IsValid = (cachedSource != null) ? true : false;
                return cachedSource;
            }

            set
            {
                cachedSource = value;
                // Drops the tinted copy so that TintColorSource rebuilds it from the new source.
                cachedTintColorSource = null;

                IsValid = (cachedSource != null) ? true : false;
            }
        }

        public BitmapImage BitmapImage { get; set; }

        bool isFlip = false;

        public bool IsFlip
        {
            set
            {
                // With no path there is nothing to swap, so the flag stays unchanged.
                if (string.IsNullOrEmpty(FilePath))
                    return;

                // Clears the cache so the next Source read loads from the new FilePath.
                Source = null;

                if (value == true)
                {
                    string fileName = Path.GetFileName(FilePath);
                    // Looks up a right-to-left variant by file name only. When none is found, the
                    // original path is restored, but isFlip still reports true.
                    FilePath = ImagePathMap.GetRtlPath(this.Engine.PathManager, fileName);
                    isFlip = true;

                    if (FilePath == null)
                        FilePath = defaultPath;
                }
                else
                {
                    FilePath = defaultPath;
                    isFlip = false;
                }
            }
            get
            {
                return isFlip;
            }
        }

        ImageSource cachedTintColorSource = null;

        public ImageSource TintColorSource
        {
            get
            {
                if (cachedTintColorSource != null)
                    return cachedTintColorSource;

                if (Source == null)
                    return null;

                // Only bitmaps can be recoloured pixel by pixel, so a DrawingImage is returned
                // unchanged.
                if ((Source as BitmapSource) == null)
                    return Source;

                if (this.Engine != null && this.Engine.SkinManager != null)
                {
                    // Only the dark theme recolours the bitmap, using the skin's "Icon_Gray"
                    // colour, and caches the result. Other skins get the plain Source, which is
                    // not cached.
                    if (this.Engine.PathManager != null && this.Engine.PathManager.SkinName == SkinManager.DarkTheme)
                    {
                        Pixels pixels = PixelsUtil.BitmapSourceToPixels(Source as BitmapSource);

                        Color color = (Color)this.Engine.SkinManager.Dic["Icon_Gray"];
                        TintColor.Apply(pixels, color.R, color.G, color.B);

                        cachedTintColorSource = PixelsUtil.PixelsToBitmapSource(pixels);
                    }
                    else
                    {
                        return Source;
                    }
                }

                // Reached when Engine or SkinManager is missing, or after tinting. It falls back
                // to the untinted source.
                return cachedTintColorSource != null ? cachedTintColorSource : Source;
            }
            set
            {
                cachedTintColorSource = value;
            }
        }

        /// <summary>
        /// Fallback size in pixels or DIPs, set by CreateNullImage and the sized CreateFromHBitmap.
        /// Width and Height report it while the image is invalid, or when ApplyDPI is on and it is
        /// positive.
        /// </summary>
        int width = 0;
        int height = 0;

        public double Width
        {
            get
            {
                // A placeholder from CreateNullImage stays invalid, so it reports its stored size
                // without loading anything.
                if (IsValid == false)
                    return width;

                BitmapSource source = Source as BitmapSource;
                
                if (source == null)
                {
                    DrawingImage drawing = Source as DrawingImage;
                    if (drawing != null)
                        return drawing.Width;

                    return 0;
                }

                // With ApplyDPI, a positive stored width wins. Otherwise the pixel width is
                // converted to DIPs and truncated to an integer.
                if (ApplyDPI == true)
                    return width > 0 ? width : (int)CoordinateUtil.PixelToDip(source.PixelWidth);

                return source.PixelWidth;
            }
        }

        public double Height
        {
            get
            {
                if (IsValid == false)
                    return height;

                BitmapSource source = Source as BitmapSource;

                if (source == null)
                {
                    DrawingImage drawing = Source as DrawingImage;
                    if (drawing != null)
                        return drawing.Height;

                    return 0;
                }

                // Same rule as Width. For example, ApplyDPI true, a stored height of 0 and 32
                // source pixels give (int)PixelToDip(32).
                if (ApplyDPI == true)
                    return height > 0 ? height : (int)CoordinateUtil.PixelToDip(source.PixelHeight);

                return source.PixelHeight;
            }
        }

        public bool ApplyDPI { get; set; }

        public object Tag { get; set; }

        public System.Windows.Threading.DispatcherOperation DispatcherOperation { get; set; }

        public bool IsValid { get; set; }

        public bool IsThumbnails { get; set; }

        public bool IsTintColor { get; set; }

        /// <summary>
        /// The number of holders sharing this instance. Each Dispose call subtracts one.
        /// </summary>
        public int RefCount { get; set; }

        public static void ResetDispatcherOperation(Image image)
        {
            if (image == null || image.DispatcherOperation == null)
                return;

            // Finished or aborted operations are forgotten. A pending one is aborted but its
            // reference is kept, and one that is executing is left untouched.
            if (image.DispatcherOperation.Status == System.Windows.Threading.DispatcherOperationStatus.Aborted)
            {
                image.DispatcherOperation = null;
            }
            else if (image.DispatcherOperation.Status == System.Windows.Threading.DispatcherOperationStatus.Completed)
            {
                image.DispatcherOperation = null;
            }
            else if (image.DispatcherOperation.Status == System.Windows.Threading.DispatcherOperationStatus.Pending)
            {
                image.DispatcherOperation.Abort();
            }
        }

        public Image(Engine engine, string filePath)
        {
            ApplyDPI = false;
            IsValid = false;

            this.Engine = engine;

            FilePath = filePath;
            Init();
        }

        /// <summary>
        /// Source is assigned before DefaultPath, so IsValid comes from the supplied source.
        /// DefaultPath only records a path for IsFlip and does not set FilePath.
        /// </summary>
        public Image(Engine engine, ImageSource source, string filePath = null)
        {
            ApplyDPI = false;
            IsValid = false;

            this.Engine = engine;

            Source = source;
            DefaultPath = filePath;
            Init();
        }

        public Image(Engine engine, Uri uri)
        {
            ApplyDPI = false;
            IsValid = false;

            this.Engine = engine;
            // The bitmap is kept only in the BitmapImage property. Source does not read it, so
            // IsValid stays false.
            this.BitmapImage = new BitmapImage(uri);

            Init();
        }

        public Image(ImageSource imageSource)
        {
            ApplyDPI = false;
            IsValid = false;

            this.Source = imageSource;
            Init();
        }

        private Image(Engine engine)
        {
            ApplyDPI = false;
            IsValid = false;

            this.Engine = engine;

            Init();
        }

        public void Init()
        {
        }

        /// <summary>
        /// Copies the cached picture, the fallback size, ApplyDPI and IsValid. Paths, Key,
        /// RefCount, IsThumbnails, the event handlers and Tag are not carried over, so the clone
        /// never reloads from a file.
        /// </summary>
        public Image Clone()
        {
            Image clone = new Image(this.Engine);

            // Freezable.Clone returns a modifiable copy, even when the original was frozen.
            clone.cachedSource = this.cachedSource != null ? this.cachedSource.Clone() : null;
            clone.width = this.width;
            clone.height = this.height;
            clone.Tag = null;
            clone.ApplyDPI = this.ApplyDPI;
            clone.IsValid = this.IsValid;
            clone.RequestSource = null;

            return clone;
        }

        /// <summary>
        /// 이미지를 비워두었다가 reset하기 위해서 사용하는 Image
        /// Lazy Loader를 위해서 사용됩니다.
        /// </summary>
        private Image(Engine engine, int width, int height)
        {
            this.Engine = engine;
            this.width = width;
            this.height = height;
            ApplyDPI = false;
            IsValid = false;
        }

        /// <summary>
        /// Makes a sized, invalid placeholder whose Width and Height report the given values until
        /// a real source is assigned.
        /// </summary>
        public static Image CreateNullImage(Engine engine, int width, int height)
        {
            return new Image(engine, width, height);
        }

        /// <summary>
        /// Win32 OS의 HBITMAP으로 부터 TalretecImage을 생성합니다.
        /// </summary>
        public static Image CreateFromHBitmap(Engine engine, IntPtr hBitmap)
        {
            return CreateFromHBitmap(engine, hBitmap, false, true);
        }

        /// <summary>
        /// The stored size plus ApplyDPI make Width and Height report exactly these values instead
        /// of the bitmap's pixel size.
        /// </summary>
        public static Image CreateFromHBitmap(Engine engine, IntPtr hBitmap, int width, int height)
        {
            Image image = CreateFromHBitmap(engine, hBitmap, false, true);
            image.width = width;
            image.height = height;
            image.ApplyDPI = true;
            return image;
        }

        public static Image CreateFromTransparentHBitmap(Engine engine, IntPtr hBitmap)
        {
            return CreateFromHBitmap(engine, hBitmap, true, true);
        }

        public static Image CreateFromSystemHBitmap(Engine engine, IntPtr hBitmap)
        {
            // Makes the bitmap transparent but leaves the caller's handle undeleted, so the caller
            // still owns that HBITMAP.
            return CreateFromHBitmap(engine, hBitmap, true, false);
        }

        /// <summary>
        /// When isHBitmapDelete is true, the incoming handle is deleted on both the success path
        /// and the failure path. The image is built from a second HBITMAP that is always deleted in
        /// the finally block.
        /// </summary>
        public static Image CreateFromHBitmap(Engine engine, IntPtr hBitmap, bool transparent, bool isHBitmapDelete)
        {
            if (hBitmap == IntPtr.Zero)
                return null;

            System.Drawing.Bitmap bitmap = null;

            try
            {
                bitmap = System.Drawing.Image.FromHbitmap(hBitmap);
            }
            catch (Exception)
            {
                // On a failed conversion, the caller's handle is still released before the
                // exception is rethrown.
                if (isHBitmapDelete == true)
                    Talretec.Controls.Native.NativeMethods.DeleteObject(hBitmap);

                if (bitmap != null)
                    bitmap.Dispose();

                throw;
            }

            if (isHBitmapDelete == true)
                Talretec.Controls.Native.NativeMethods.DeleteObject(hBitmap);

            if (bitmap == null)
                return new Image(engine, (ImageSource)null);

            if (transparent == true)
                bitmap.MakeTransparent();

            IntPtr newHBitmap = bitmap.GetHbitmap();
            bitmap.Dispose();

            BitmapSource source = null;

            try
            {
                source = Imaging.CreateBitmapSourceFromHBitmap(newHBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                // Frozen, so the bitmap can be used from threads other than the one that created
                // it.
                if (source.CanFreeze == true)
                    source.Freeze();
            }
            finally
            {
                Talretec.Controls.Native.NativeMethods.DeleteObject(newHBitmap);
            }

            // "Engine Image" becomes DefaultPath only. FilePath stays empty, so IsFlip does
            // nothing for these images.
            return new Image(engine, source, "Engine Image");
        }

        public static Image CreateFromIcon(Engine engine, string filePath)
        {
            if (engine == null || filePath == null)
                return null;

            bool isNetworkShared = false;
            // A path starting with two backslashes is treated as a network share.
            if (filePath.StartsWith("\\\\") == true)
                isNetworkShared = true;
            else
                isNetworkShared = false;

            bool isDirectory = System.IO.Directory.Exists(filePath);

            System.Drawing.Icon icon = null;

            // Shares and directories go through the native shell call. The icon is cloned so that
            // the native handle can be destroyed right away.
            if (isNetworkShared == true || isDirectory == true)
            {
                UInt16 iconIndex;
                System.Text.StringBuilder fileName = new System.Text.StringBuilder(filePath);
                IntPtr hIcon = Talretec.Controls.Native.NativeMethods.ExtractAssociatedIcon(IntPtr.Zero, fileName, out iconIndex);

                icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(hIcon).Clone();
                Talretec.Controls.Native.NativeMethods.DestroyIcon(hIcon);
                if (icon == null)
                    return null;
            }
            else
            {
                try
                {
                    // For an ordinary file, the managed extractor is used, and a missing file
                    // gives null.
                    icon = System.Drawing.Icon.ExtractAssociatedIcon(filePath);
                }
                catch (System.IO.FileNotFoundException)
                {
                    icon = null;
                }

                if (icon == null)
                    return null;
            }

            System.Drawing.Bitmap bitmap = icon.ToBitmap();
            if (bitmap == null)
                return null;

            IntPtr hBitmap = bitmap.GetHbitmap();

            // The temporary HBITMAP is only needed for the conversion and is deleted afterwards.
            BitmapSource source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            if (source == null)
                return null;

            Talretec.Controls.Native.NativeMethods.DeleteObject(hBitmap);

            return new Image(engine, source, filePath);
        }

        #region Saving
        /// <summary>
        /// PNG 저장
        /// </summary>
        public bool SavePng(string pathName)
        {
            // A DrawingImage does not cast to BitmapSource, so nothing is encoded and the method
            // reports false.
            return SavePng(pathName, this.Source as BitmapSource);
        }

        /// <summary>
        /// PNG 저장
        /// </summary>
        static bool SavePng(string pathName, BitmapSource source)
        {
            try
            {
                string path = pathName;
                // Creates the missing parent directory, and FileMode.Create overwrites an existing
                // file.
                if (File.Exists(path) == false)
                {
                    string dir = System.IO.Path.GetDirectoryName(path);
                    if (Directory.Exists(dir) == false)
                        Directory.CreateDirectory(dir);
                }

                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    BitmapFrame bitmapFrame = BitmapFrame.Create(source);

                    PngBitmapEncoder enc = new PngBitmapEncoder();
                    enc.Frames.Add(bitmapFrame);
                    enc.Save(fs);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion



        #region IDisposable Members
        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected bool disposed = false;
        protected virtual void Dispose(bool disposing)
        {
            if (disposed == true)
                return;

            if (disposing == true)
            {
                // While other holders remain, disposal stops here. Because disposed stays false, a
                // later call can still finish the release.
                --RefCount;
                if (RefCount > 0)
                    return;

                UnregisterEvent();

                // Removes this image from the engine's cache by Key. An image that was never
                // cached keeps its Engine reference.
                if (this.Engine != null && this.Engine.ImageManager != null  && Key != null)
                {
                    this.Engine.ImageManager.RemoveCachedImage(Key);
                    this.Engine = null;
                }

                defaultPath = null;
                filePath = null;
                cachedSource = null;
                cachedTintColorSource = null;
                BitmapImage = null;

                if (Tag != null)
                {
                    // A Data tag is not disposed here, only dropped. Any other IDisposable tag is
                    // disposed.
                    if (!(Tag is Data) && Tag is IDisposable)
                        (Tag as IDisposable).Dispose();

                    Tag = null;
                }

                if (DispatcherOperation != null)
                    ResetDispatcherOperation(this);
            }

            disposed = true;
        }
        #endregion

        #region Etc

        private void UnregisterEvent()
        {
            RequestSource.Dispose();
        }

        #endregion

        #region #### Image 로딩 ####
        private DrawingImage GetDrawingImage()
        {
            try
            {
                if (FilePath == null)
                    return null;

                DrawingImage image = new DrawingImage();

                // The XAML must be a ResourceDictionary holding a DrawingGroup under the key
                // "DrawingLayer".
                image.Drawing = Load(FilePath);

                if (image.CanFreeze == true)
                    image.Freeze();

                return image;
            }
            catch (Exception e)
            {
                // Load failures, including a path that Uri cannot parse, are logged and leave
                // Source null.
                Trace.TraceError(">> 이미지 로딩에러 : " + e.Message);
            }

            return null;
        }

        private DrawingGroup Load(string fileName)
        {
            Uri uri = new Uri(fileName);
            DrawingGroup group = null;

            try
            {
                // Non-file URIs are resolved through ResourceDictionary.Source, while local files
                // are parsed from the stream with XamlReader.
                if (uri.IsFile == false)
                {
                    ResourceDictionary resources = new ResourceDictionary();
                    resources.Source = uri;
                    if (resources != null)
                        group = resources["DrawingLayer"] as DrawingGroup;
                }
                else
                {
                    ResourceDictionary dictionary = null;
                    using (StreamReader reader = new StreamReader(fileName))
                    {
                        dictionary = System.Windows.Markup.XamlReader.Load(reader.BaseStream) as ResourceDictionary;
                    }

                    if (dictionary != null)
                        group = dictionary["DrawingLayer"] as DrawingGroup;
                }
            }
            catch
            {
            }

            return group;
        }

        private BitmapImage GetBitmapImage()
        {
            try
            {
                if (FilePath != null)
                {
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.Default;
                    // The path must be absolute. A relative one throws, and the catch below logs
                    // it.
                    image.UriSource = new Uri(FilePath, UriKind.Absolute);

                    // Thumbnails are decoded 200 pixels wide, and WPF keeps the aspect ratio when
                    // only the width is set.
                    if (IsThumbnails == true)
                        image.DecodePixelWidth = 200;

                    image.EndInit();

                    // Freezing makes the loaded bitmap usable across threads and is possible only
                    // after EndInit.
                    if (image.CanFreeze == true)
                        image.Freeze();

                    return image;
                }
            }
            catch (Exception e)
            {
                Trace.TraceError(">> 이미지 로딩에러 : " + e.Message);
            }

            return null;
        }

        #endregion
    }
}
