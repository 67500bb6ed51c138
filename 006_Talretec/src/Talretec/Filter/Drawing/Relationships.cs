/*
 * Keeps an ordered list of relationship entries, each holding a position, a type string, a target
 * and an optional related object. The object-based Add reuses an existing entry when the same
 * object instance was already added. Otherwise it asks a TargetCreator for the target, passing how
 * many entries of that type already exist. The string-based Add always appends a fixed target with
 * no object. This class only appends, taking each entry's Index from Count just before the append,
 * so Index equals the entry's position in Collection.
 */
using System;

namespace Talretec.Filter.Drawing
{
    public sealed class Relationships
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
        private Relationships()
        {
        }
        #endregion
        // ------------------------------------------------------------------
        #region static 메서드.
        public static Relationships Create()
        {
            return new Relationships();
        }
        #endregion
        // ------------------------------------------------------------------
        #region 인스턴스 메서드.
        public int Add(string type, object relatedObject, TargetCreator creator)
        {
            // Returns the zero-based position of the entry for relatedObject. Example: with
            // entries [image for A, link with no object], adding an image for B finds nothing,
            // calls CreateName(B, 1) and returns 2; adding A again returns 0 without calling the
            // creator. The match is on the object alone, so the type of an existing entry is not
            // compared.
            Talretec.Base.Type.Debug.AssertThrow(type != null, Talretec.Base.Type.ErrorCode.InvalidArgument);
            Talretec.Base.Type.Debug.AssertThrow(creator != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

            int index = this.Find(relatedObject);
            if (index == -1)
            {
                // GetTypeCount runs before the add, so the count excludes the new entry; a null
                // target from the creator fails the Item assertion.
                this.Collection.Add(Item.Create(this.Collection.Count, type, creator.CreateName(relatedObject, this.GetTypeCount(type)), relatedObject));
                return this.Collection.Count - 1;
            }

            return index;
        }

        /// <summary>
        /// Entries from this overload have a null Object, so Find never returns them and repeated
        /// calls append duplicates.
        /// </summary>
        public void Add(string type, string target)
        {
            Talretec.Base.Type.Debug.AssertThrow(type != null, Talretec.Base.Type.ErrorCode.InvalidArgument);
            Talretec.Base.Type.Debug.AssertThrow(target != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

            this.Collection.Add(Item.Create(this.Collection.Count, type, target, null));
        }

        /// <summary>
        /// Counts entries whose Type equals the argument by string value, including entries added
        /// with a fixed target.
        /// </summary>
        private int GetTypeCount(string type)
        {
            int count = 0;

            foreach (Item item in this.Collection)
            {
                if (item.Type == type)
                    count++;
            }

            return count;
        }

        /// <summary>
        /// Returns the position of the first entry holding this exact instance; both operands are
        /// typed object, so == compares references and an equal but distinct object is not a match.
        /// A null argument never matches, so a null relatedObject is appended on every Add.
        /// </summary>
        private int Find(object relatedObject)
        {
            if (relatedObject == null)
                return -1;

            int index = 0;

            foreach (Item item in this.Collection)
            {
                if (item.Object == relatedObject)
                    return index;
                index++;
            }

            return -1;
        }
        #endregion
        // ------------------------------------------------------------------
        #region event 처리부.
        #endregion
        // ------------------------------------------------------------------
        #region 내부 사용 클래스.
        public interface TargetCreator
        {
            /// <summary>
            /// typeCount is the number of entries of the same type already in the list; the
            /// returned string becomes the entry's Target and must not be null.
            /// </summary>
            string CreateName(object relatedObject, int typeCount);
        }

        /// <summary>
        /// Immutable entry; type and target are required, while relatedObject may be null.
        /// </summary>
        public sealed class Item
        {
            // ------------------------------------------------------------------
            #region static 변수.
            #endregion
            // ------------------------------------------------------------------
            #region 인스턴스 변수.
            private readonly int index;
            private readonly string type;
            private readonly string target;
            private readonly object relatedObject;
            #endregion
            // ------------------------------------------------------------------
            #region 프로퍼티.
            public int Index { get { return this.index; } }
            public string Type { get { return this.type; } }
            public string Target { get { return this.target; } }
            public object Object { get { return this.relatedObject; } }
            #endregion
            // ------------------------------------------------------------------
            #region 생성자 & 삭제자.
            private Item(int index, string type, string target, object relatedObject)
            {
                Talretec.Base.Type.Debug.AssertThrow(type != null, Talretec.Base.Type.ErrorCode.InvalidArgument);
                Talretec.Base.Type.Debug.AssertThrow(target != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

                this.index = index;
                this.type = type;
                this.target = target;
                this.relatedObject = relatedObject;
            }
            #endregion
            // ------------------------------------------------------------------
            #region static 메서드.
            public static Item Create(int index, string type, string target, object relatedObject)
            {
                return new Item(index, type, target, relatedObject);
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
        // ------------------------------------------------------------------
    }
}
