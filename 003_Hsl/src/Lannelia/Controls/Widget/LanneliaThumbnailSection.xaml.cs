/*
 * Resource dictionary subclass that adds nothing beyond an empty constructor.
 */
using System.Windows;

namespace Lannelia.Controls.Widget {
    public class LanneliaThumbnailSection : ResourceDictionary {
        public LanneliaThumbnailSection() {
        }
    }
}
