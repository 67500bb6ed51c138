using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
    // Color Map
    public sealed class ColorMap
    {
        private Map<eColorSchemeType, eColorSchemeType> collection = Map<eColorSchemeType, eColorSchemeType>.Create();
        private Map<eColorSchemeType, eColorSchemeType> Collection
        {
            get { return collection; }
        }

        /// <summary>
        /// Unmapped keys map to themselves, so a lookup always returns a usable scheme slot.
        /// </summary>
        public eColorSchemeType this[eColorSchemeType key]
        {
            get
            {
                if (Collection.ContainsKey(key))
                    return Collection[key];

                return key;
            }
            set
            {
                Collection[key] = value;
            }
        }

        /// <summary>
        /// The start mapping sends bg1 and bg2 to the light slots and tx1 and tx2 to the dark ones;
        /// other keys pass through unchanged.
        /// </summary>
        private ColorMap()
        {
            this[eColorSchemeType.bg1] = eColorSchemeType.lt1;
            this[eColorSchemeType.bg2] = eColorSchemeType.lt2;
            this[eColorSchemeType.tx1] = eColorSchemeType.dk1;
            this[eColorSchemeType.tx2] = eColorSchemeType.dk2;
        }

        public static ColorMap Create()
        {
            return new ColorMap();
        }
    }
}
