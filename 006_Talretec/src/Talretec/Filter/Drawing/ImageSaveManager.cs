/*
 * Hands out file names for image sources and remembers each pairing, so a source that was already
 * named gets the same name back. GetName looks the source up with the == operator over the
 * recorded items. On a miss it builds a new name from the current item count and appends the pair.
 * The Collection property exposes those pairs in the order they were first named, one item per
 * source that missed.
 */
using System;

namespace Talretec.Filter.Drawing
{
    public sealed class ImageSaveManager
    {
        // ------------------------------------------------------------------
        #region static 변수.
        #endregion
        // ------------------------------------------------------------------
        #region 인스턴스 변수.
        private Talretec.Base.Type.List<Item> collection = Talretec.Base.Type.List<Item>.Create();
        #endregion
        // ------------------------------------------------------------------
        #region 프로퍼티.
        public Talretec.Base.Type.List<Item> Collection { get { return this.collection; } }
        #endregion
        // ------------------------------------------------------------------
        #region 생성자 & 삭제자.
        private ImageSaveManager()
        {
        }
        #endregion
        // ------------------------------------------------------------------
        #region static 메서드.
        public static ImageSaveManager Create()
        {
            return new ImageSaveManager();
        }
        #endregion
        // ------------------------------------------------------------------
        #region 인스턴스 메서드
        public string GetName(Talretec.Model.Drawing.BinarySource source)
        {
            // Returns the earlier name for a known source, otherwise creates and records a new
            // one; Collection only grows through this path in this class.
            Talretec.Base.Type.Debug.AssertThrow(source != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

            Item item = this.Find(source);
            if (item != null)
                return item.FileName;

            // The number is Count + 1 taken before the add, so names run image1, image2 and so on
            // in order of first request; with two items stored and a FileExt of ".png" the result
            // is image3.png. FileExt is appended as is, with nothing inserted between it and the
            // number.
            string fileName = "image" + (this.Collection.Count + 1) + source.FileExt;
            this.Collection.Add(Item.Create(source, fileName));

            return fileName;
        }

        /// <summary>
        /// Linear scan that returns the first item whose Source equals the argument by ==, or null;
        /// the cost grows with the number of named images.
        /// </summary>
        private Item Find(Talretec.Model.Drawing.BinarySource source)
        {
            Talretec.Base.Type.Debug.AssertThrow(source != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

            foreach (Item item in this.Collection)
            {
                if (item.Source == source)
                    return item;
            }

            return null;
        }
        #endregion
        // ------------------------------------------------------------------
        #region event 처리부.
        #endregion
        // ------------------------------------------------------------------
        #region 내부 사용 클래스.
        public sealed class Item
        {
            // ------------------------------------------------------------------
            #region static 변수.
            #endregion
            // ------------------------------------------------------------------
            #region 인스턴스 변수.
            private readonly Talretec.Model.Drawing.BinarySource source;
            /// <summary>
            /// Name assigned once by GetName, the word image, a number and the source's extension;
            /// like the source, it cannot change after construction.
            /// </summary>
            private readonly string fileName;
            #endregion
            // ------------------------------------------------------------------
            #region 프로퍼티.
            public Talretec.Model.Drawing.BinarySource Source
            {
                get
                {
                    return this.source;
                }
            }

            public string FileName
            {
                get
                {
                    return this.fileName;
                }
            }
            #endregion
            // ------------------------------------------------------------------
            #region 생성자 & 삭제자.
            private Item(Talretec.Model.Drawing.BinarySource source, string fileName)
            {
                // Both values are required, so every item carries a source and a name.
                Talretec.Base.Type.Debug.AssertThrow(source != null, Talretec.Base.Type.ErrorCode.InvalidArgument);
                Talretec.Base.Type.Debug.AssertThrow(fileName != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

                this.source = source;
                this.fileName = fileName;
            }
            #endregion
            // ------------------------------------------------------------------
            #region static 메서드.
            public static Item Create(Talretec.Model.Drawing.BinarySource source, string fileName)
            {
                return new Item(source, fileName);
            }
            #endregion
            // ------------------------------------------------------------------
            #region 인스턴스 메서드.
            #endregion
            // ------------------------------------------------------------------
            #region event 처리부.
            #endregion
            // ------------------------------------------------------------------
        }
        #endregion
    }
}
