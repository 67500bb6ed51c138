/*
 * Resolves image names to file paths or resource URIs and hands out Image objects for them,
 * caching each one under its name without extension. One ImagePathMap exists per ImageCategory.
 * Each is built from the shared Engine on first use, and Init discards them so the next lookup
 * rebuilds them. GetImage and GetFullPathImage share one cache, including null entries for names
 * that could not be found, while GetUriImage bypasses it. A separate map groups owner-drawn Data
 * by action, group and index, so ResetOwnerDraw can give the other members of a group fresh
 * placeholder images.
 */
namespace Talretec.Controls.Manager
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Resources;

    public sealed class ImageManager : IDisposable
    {
        /// <summary>
        /// Keyed by file name without extension, and both GetImage and GetFullPathImage write here.
        /// A name that could not be resolved is stored with a null value, so later calls return
        /// null without another lookup.
        /// </summary>
        private Dictionary<string, Image> cachedImages;
        /// <summary>
        /// Each path map is created on the first read of its property. Init or Dispose disposes it
        /// and sets it to null, so the next read builds a new one from the engine's current
        /// PathManager.
        /// </summary>
        private ImagePathMap defaultImagePathMap;
        private ImagePathMap helpImagePathMap;
        private ImagePathMap skinImagePathMap;
        /// <summary>
        /// Groups the Data objects registered for one action, group and index triple. A list never
        /// holds the same Data twice.
        /// </summary>
        private Dictionary<OwnerDrawKey, List<Data>> ownerDrawMap;
        /// <summary>
        /// Created on first read of its property. Dispose disposes it, but Init does not.
        /// </summary>
        private OwnerDrawImageEffectThumbnailManager ownerDrawImageEffectThumbnail;
        private static StringBuilder targetSB;
        private static StringBuilder cultureSB;
        private bool disposed = false;
        
        public Engine Engine { get; private set; }

        /// <summary>
        /// Built on demand because constructing an ImagePathMap may scan folders and assemblies. It
        /// happens only when a Default lookup first needs it.
        /// </summary>
        private ImagePathMap DefaultImagePathMap
        {
            get
            {
                if (this.defaultImagePathMap == null)
                {
                    this.defaultImagePathMap = new ImagePathMap(ImageCategory.Default, this.Engine);
                }

                return this.defaultImagePathMap;
            }
        }

        private ImagePathMap HelpImagePathMap
        {
            get
            {
                if (this.helpImagePathMap == null)
                {
                    this.helpImagePathMap = new ImagePathMap(ImageCategory.Help, this.Engine);
                }

                return this.helpImagePathMap;
            }
        }

        private ImagePathMap SkinImagePathMap
        {
            get
            {
                if (this.skinImagePathMap == null)
                {
                    this.skinImagePathMap = new ImagePathMap(ImageCategory.Skin, this.Engine);
                }

                return this.skinImagePathMap;
            }
        }

        private Dictionary<OwnerDrawKey, List<Data>> OwnerDrawMap
        {
            get
            {
                if (this.ownerDrawMap == null)
                {
                    this.ownerDrawMap = new Dictionary<OwnerDrawKey, List<Data>>();
                }

                return this.ownerDrawMap;
            }
        }

        public OwnerDrawImageEffectThumbnailManager OwnerDrawImageEffectThumbnail
        {
            get
            {
                if (this.ownerDrawImageEffectThumbnail == null)
                {
                    this.ownerDrawImageEffectThumbnail = new OwnerDrawImageEffectThumbnailManager();
                }

                return this.ownerDrawImageEffectThumbnail;
            }
        }

        static ImageManager()
        {
            targetSB = new StringBuilder();
            cultureSB = new StringBuilder();
        }

        /// <summary>
        /// The engine is passed on to every ImagePathMap and Image this manager creates.
        /// </summary>
        public ImageManager(Engine engine)
        {
            this.Engine = engine;
            this.cachedImages = new Dictionary<string, Image>();
        }

        /// <summary>
        /// Clears the image cache and drops the three path maps so they rebuild on next use. Cached
        /// Image objects are removed without being disposed. The owner-draw lists are emptied but
        /// kept, and the thumbnail manager is left untouched.
        /// </summary>
        public void Init()
        {
            // Dispose can leave the cache null, so Init recreates it here instead of clearing it.
            if (this.cachedImages == null)
            {
                this.cachedImages = new Dictionary<string, Image>();
            }
            else
            {
                this.cachedImages.Clear();
            }

            if (this.defaultImagePathMap != null)
            {
                this.defaultImagePathMap.Dispose();
                this.defaultImagePathMap = null;
            }

            if (this.helpImagePathMap != null)
            {
                this.helpImagePathMap.Dispose();
                this.helpImagePathMap = null;
            }

            if (this.skinImagePathMap != null)
            {
                this.skinImagePathMap.Dispose();
                this.skinImagePathMap = null;
            }

            if (this.ownerDrawMap != null)
            {
                this.ownerDrawMap.Clear();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Runs once; a second call returns at the disposed flag. Unlike Init, it also disposes
        /// every cached Image and the thumbnail manager.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // An empty cache is left in place rather than set to null.
                if (this.cachedImages != null && this.cachedImages.Count > 0)
                {
                    // ToList copies the values first, so the loop walks a separate list while the
                    // images are disposed. Null entries from failed lookups are skipped.
                    foreach (Image image in this.cachedImages.Values.ToList<Image>())
                    {
                        if (image != null)
                        {
                            image.Dispose();
                        }
                    }

                    this.cachedImages.Clear();
                    this.cachedImages = null;
                }

                if (this.defaultImagePathMap != null)
                {
                    this.defaultImagePathMap.Dispose();
                    this.defaultImagePathMap = null;
                }

                if (this.helpImagePathMap != null)
                {
                    this.helpImagePathMap.Dispose();
                    this.helpImagePathMap = null;
                }

                if (this.skinImagePathMap != null)
                {
                    this.skinImagePathMap.Dispose();
                    this.skinImagePathMap = null;
                }

                if (this.ownerDrawMap != null)
                {
                    this.ownerDrawMap.Clear();
                    this.ownerDrawMap = null;
                }

                if (this.ownerDrawImageEffectThumbnail != null)
                {
                    this.ownerDrawImageEffectThumbnail.Dispose();
                    this.ownerDrawImageEffectThumbnail = null;
                }
            }

            this.disposed = true;
        }

        public Image GetImage(string fileName)
        {
            return this.GetImage(fileName, ImageCategory.Default);
        }

        /// <summary>
        /// Example: "save.png" with Skin becomes the key "save". On a cache miss the Skin map is
        /// asked for "save", and the new Image, or null if no path exists, is cached under "save".
        /// The cache ignores category, so a later Default request for "save" gets the Skin entry.
        /// </summary>
        public Image GetImage(string fileName, ImageCategory category)
        {
            // Null or empty names return null and are not cached.
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            //fileName에 .png 인지 .dib인지 확장자가 있는 형태로 들어 오는 경우가 있음.
            //패스를 못 찾는 경우 있어서 필요 없는 .png 는 지움. 
            fileName = System.IO.Path.GetFileNameWithoutExtension(fileName);

            Image image = null;
            if (this.cachedImages.TryGetValue(fileName, out image) == false)
            {
                string pathName = this.GetFullPath(fileName, category);
                if (pathName != null)
                {
                    image = new Image(this.Engine, pathName);
                }

                if (image != null)
                {
                    image.Key = fileName;
                }

                // Stored even when null, so a missing name is remembered until Init or
                // RemoveCachedImage clears it.
                this.cachedImages.Add(fileName, image);
            }
            return image;
        }

        /// <summary>
        /// Caches by file name alone, so "C:\img\save.png" shares the entry that GetImage("save")
        /// would use. If the file does not exist, null is cached under that name.
        /// </summary>
        public Image GetFullPathImage(string pathName)
        {
            if (string.IsNullOrEmpty(pathName)) return null;
            Image image = null;
            string key = Path.GetFileNameWithoutExtension(pathName);
            if (this.cachedImages.TryGetValue(key, out image) == false)
            {
                if (File.Exists(pathName))
                {
                    image = new Image(this.Engine, pathName);
                }

                if (image != null)
                {
                    image.Key = key;
                }

                this.cachedImages.Add(key, image);
            }

            return image;
        }

        /// <summary>
        /// Builds a new Image on each call and does not touch the cache.
        /// </summary>
        public Image GetUriImage(Uri uri)
        {
            if (uri == null)
            {
                return null;
            }

            return new Image(this.Engine, uri);
        }

        /// <summary>
        /// Tries the key exactly as given first, then with its directory and extension stripped,
        /// which matches how both getters form their keys. Only the cache entry is dropped; the
        /// Image is not disposed.
        /// </summary>
        public void RemoveCachedImage(string key)
        {
            if (string.IsNullOrEmpty(key) == true)
            {
                return;
            }

            Image image = null;
            if (this.cachedImages.TryGetValue(key, out image) == true)
            {
                this.cachedImages.Remove(key);
                return;
            }

            key = Path.GetFileNameWithoutExtension(key);

            if (this.cachedImages.TryGetValue(key, out image) == true)
            {
                this.cachedImages.Remove(key);
            }

        }
        public string GetFullPath(string fileName)
        {
            return this.GetFullPath(fileName, ImageCategory.Default);
        }

        /// <summary>
        /// Any category other than Default or Skin resolves through the Help map. Returns null when
        /// the chosen map has no entry for the name.
        /// </summary>
        public string GetFullPath(string fileName, ImageCategory category)
        {
            ImagePathMap imagePathMap = null;
            if (category == ImageCategory.Default)
            {
                imagePathMap = this.DefaultImagePathMap;
            }
            else if (category == ImageCategory.Skin)
            {
                imagePathMap = this.SkinImagePathMap;
            }
            else
            {
                imagePathMap = this.HelpImagePathMap;
            }

            //fileName에 .png 인지 .dib인지 확장자가 있는 형태로 들어 오는 경우가 있음.
            //패스를 못 찾는 경우 있어서 필요 없는 .png 는 지움. 
            fileName = Path.GetFileNameWithoutExtension(fileName);
            return imagePathMap.GetFullPath(fileName);
        }

        /// <summary>
        /// The triple becomes a struct key. The first call for a triple creates its list, and later
        /// calls append the Data unless the list already contains it.
        /// </summary>
        public void AddOwnerDraw(int actionId, int groupIndex, int index, Data data)
        {
            OwnerDrawKey key = new OwnerDrawKey(actionId, groupIndex, index);
            List<Data> dataList = null;
            if (this.OwnerDrawMap.TryGetValue(key, out dataList) == true)
            {
                if (dataList.Contains(data) == false)
                {
                    dataList.Add(data);
                }
            }
            else
            {
                dataList = new List<Data>();
                dataList.Add(data);
                this.OwnerDrawMap.Add(key, dataList);
            }
        }

        /// <summary>
        /// 차트나 그래프 작업 시 미리보기에서 적용 시 호출
        /// </summary>
        public void ResetOwnerDraw(int actionId, int groupIndex, int index, Data data, OwnerDrawingInfo info, int imageWidth, int imageHeight, RoutedEventHandler handler)
        {
            // Null data returns at once, and a triple with no registered list does nothing either.
            if (data == null)
            {
                return;
            }

            OwnerDrawKey key = new OwnerDrawKey(actionId, groupIndex, index);
            List<Data> dataList = null;
            if (this.OwnerDrawMap.TryGetValue(key, out dataList) == true)
            {
                // Every Data in the group except the one passed in gets a new placeholder Image of
                // the given size. The passed Data keeps its current image, and the handler is
                // subscribed to each new placeholder's RequestSource event.
                foreach (Data d in dataList)
                {
                    if (d == data)
                    {
                        continue;
                    }

                    d.Image = Image.CreateNullImage(this.Engine, imageWidth, imageHeight);
                    // info is a single object that becomes the Tag of every new image. Its Data is
                    // reassigned on each pass, so after the loop it refers to the last Data
                    // handled.
                    info.Data = d;
                    d.Image.Tag = info;
                    d.Image.RequestSource += handler;
                }
            }
        }

        /// <summary>
        /// Value-type key: two keys with equal actionId, groupIndex and index compare equal through
        /// default struct equality. That is how repeated calls with the same numbers reach the same
        /// list.
        /// </summary>
        private struct OwnerDrawKey
        {
            private int actionId;
            private int groupIndex;
            private int index;

            public OwnerDrawKey(int actionId, int groupIndex, int index)
            {
                this.actionId = actionId;
                this.groupIndex = groupIndex;
                this.index = index;
            }
        }
    }
}
