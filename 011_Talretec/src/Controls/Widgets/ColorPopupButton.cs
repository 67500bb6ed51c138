/*
 * A Button whose native implementation is a ColorPopupButtonImpl; Items exposes that
 * implementation's item collection so callers can fill its popup.
 */
using System.Windows.Controls;

using Windows = System.Windows;

using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets {
    public sealed class ColorPopupButton : Button {
        public ItemCollection Items {
            get {
                return GetImpl().Items;
            }
        }
        
        private ColorPopupButton(Engine engine) : base(engine) {
        }

        public static ColorPopupButton Create(Engine engine) {
            ColorPopupButton colorPopupButton = new ColorPopupButton(engine);
            colorPopupButton.Init();
            return colorPopupButton;
        }

        /// <summary>
        /// The base Button calls this to choose its native implementation, and that choice is what
        /// GetImpl returns.
        /// </summary>
        protected override ButtonImpl OnCreateButtonImpl() {
            return new ColorPopupButtonImpl();
        }
    }
}
