/*
 * Builds a Button set up as a window entry for a submenu. Create runs the private constructor and
 * then Init, which takes the id, caption, image and mnemonic and starts the item collapsed and
 * unchecked. UpdateRenderCaption puts the mnemonic in front of the caption as an access-key
 * prefix.
 */
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using System;
using System.Text;
using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;
namespace Talretec.Controls.Widgets
{
    public sealed class WindowListItem : Button,IDisposable
    {
        private WindowListItem(Engine engine)
            :base(engine)
        {

        }
        public static WindowListItem Create(Engine engine, string frameId, string caption, Image image, string mnemonic)
        {
            WindowListItem windowListItem = new WindowListItem(engine);
            windowListItem.Init(frameId, caption, image, mnemonic);
            return windowListItem;
        }

        private void Init(string frameId,string caption, Image image, string mnemonic)
        {
            base.Init();
            Id = frameId;
            Caption = caption;
            Image = image;
            Mnemonic = mnemonic;
            Visibility = Visibility.Collapse;
            IsChecked = false;
            ContainerType = ContainerType.Submenu;
            Width = -2;
        } 
        protected override void UpdateRenderCaption()
        {
            var builder = new StringBuilder(Caption);
            // A submenu item with a mnemonic is prefixed with an underscore, the mnemonic and a
            // space, so mnemonic "3" with caption "Report" renders "_3 Report". Without a mnemonic
            // the caption is used as is.
            if (ContainerType == Talretec.Controls.ContainerType.Submenu && Mnemonic != null)
            {
                builder.Insert(0, String.Format("_{0} ",Mnemonic));
            }
            this.GetImpl().RenderCaption = builder.ToString();
        }

		private bool disposed = false;
        protected override void Dispose(bool disposing)
        {
			// Repeat calls return at once, and the releasing work is left to base.Dispose.
			if (disposed)
			{
				return;
			}



            base.Dispose(disposing);

            disposed = true;
        }
    }


}
