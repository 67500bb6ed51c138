/*
 * Holds a named theme palette as a map from each scheme slot to a Color. The Create factory
 * forwards to the private constructor, which asserts that the name is non-empty and that each of
 * the twelve colors, dk1 through folHlink, is non-null, then stores them through the indexer.
 * Later lookups go through the same indexer. A slot that was never set reads as black instead of
 * causing a missing-key lookup.
 */
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
    // Color Scheme
    public sealed class ColorScheme
    {
        private readonly string name;
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Keyed by slot, each key holds at most one color, so setting a slot again replaces the
        /// earlier color.
        /// </summary>
        private Map<eColorSchemeType, Color> collection = Map<eColorSchemeType, Color>.Create();
        private Map<eColorSchemeType, Color> Collection
        {
            get { return collection; }
        }

        public Color this[eColorSchemeType key]
        {
            get
            {
                // Slots never assigned, such as bg1 unless a caller sets it later, are not in the
                // map and read as the color from CreateFromRgb(0, 0, 0).
                if (!Collection.ContainsKey(key))
                    return Color.CreateFromRgb(0, 0, 0);

                return Collection[key];
            }
            set
            {
                // Rejecting null here keeps null out of the map, so the getter returns either a
                // stored color or the black fallback.
                Debug.AssertThrow(value != null, ErrorCode.Argument);

                Collection[key] = value;
            }
        }

        private ColorScheme(string name,
            Color dk1, Color lt1, Color dk2, Color lt2,
            Color accent1, Color accent2, Color accent3,
            Color accent4, Color accent5, Color accent6,
            Color hlink, Color folHlink)
        {
            // The name must be neither null nor empty, while the twelve colors only need to be
            // non-null.
            Debug.AssertThrow(name != null && name != "", ErrorCode.InvalidArg);
            Debug.AssertThrow(dk1 != null, ErrorCode.Argument);
            Debug.AssertThrow(lt1 != null, ErrorCode.Argument);
            Debug.AssertThrow(dk2 != null, ErrorCode.Argument);
            Debug.AssertThrow(lt2 != null, ErrorCode.Argument);
            Debug.AssertThrow(accent1 != null, ErrorCode.Argument);
            Debug.AssertThrow(accent2 != null, ErrorCode.Argument);
            Debug.AssertThrow(accent3 != null, ErrorCode.Argument);
            Debug.AssertThrow(accent4 != null, ErrorCode.Argument);
            Debug.AssertThrow(accent5 != null, ErrorCode.Argument);
            Debug.AssertThrow(accent6 != null, ErrorCode.Argument);
            Debug.AssertThrow(hlink != null, ErrorCode.Argument);
            Debug.AssertThrow(folHlink != null, ErrorCode.Argument);

            this.name = name;
            // Storing through the indexer reuses its null check, and the map's replace-on-set
            // behavior.
            this[eColorSchemeType.dk1] = dk1;
            this[eColorSchemeType.lt1] = lt1;
            this[eColorSchemeType.dk2] = dk2;
            this[eColorSchemeType.lt2] = lt2;
            this[eColorSchemeType.accent1] = accent1;
            this[eColorSchemeType.accent2] = accent2;
            this[eColorSchemeType.accent3] = accent3;
            this[eColorSchemeType.accent4] = accent4;
            this[eColorSchemeType.accent5] = accent5;
            this[eColorSchemeType.accent6] = accent6;
            this[eColorSchemeType.hlink] = hlink;
            this[eColorSchemeType.folHlink] = folHlink;
        }

        public static ColorScheme Create(string name,
            Color dk1, Color lt1, Color dk2, Color lt2,
            Color accent1, Color accent2, Color accent3,
            Color accent4, Color accent5, Color accent6,
            Color hlink, Color folHlink)
        {
            return new ColorScheme(name, dk1, lt1, dk2, lt2,
                accent1, accent2, accent3, accent4, accent5, accent6,
                hlink, folHlink);
        }
    }
}
