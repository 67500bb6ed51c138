/*
 * Holds reassignable sizing values for new items: width 116, length 21 and margin 1.
 */
using System.Windows;

namespace Lannelia.Controls.Widget
{
    public static class LanneliaNewItemDef
    {
        public static double OriginWidth = 116;
        public static double OriginLength = 21;
        public static double Margin = 1;
    }
}
