/*
 * Wraps a lazily created native SeparatorImpl as a widget, forwarding its properties to that
 * element. Setting orientation or turning off the border also writes fixed Width and Height
 * values. Inside a WidgetMenuItem, visibility changes go to the parent item. Create runs Init and
 * then applies the requested orientation.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using Talretec.Controls.Manager;

namespace Talretec.Controls.Widgets
{
    public sealed class Separator : Widget
    {
        private bool disposed;

        public ContainerType ContainerType
        {
            get { return GetImpl().ContainerType; }
            set { GetImpl().ContainerType = value; }
        }

        /// <summary>
        /// Sets the native orientation and swaps the size values: vertical gets Width -1 and Height
        /// -2, and horizontal gets Width -2 and Height -1.
        /// </summary>
        public bool Vert
        {
            get { return GetImpl().Orientation == System.Windows.Controls.Orientation.Vertical; }
            set 
            { 
                GetImpl().Orientation = value ? 
                                        System.Windows.Controls.Orientation.Vertical:
                                        System.Windows.Controls.Orientation.Horizontal;
                if (value)
                {
                    Width = -1;
                    Height = -2;
                }
                else
                {
                    Width = -2;
                    Height = -1;
                
                }
            }
        }

        public string Caption
        {
            get { return GetImpl().Caption; }
            set { GetImpl().Caption = value; }
        }

        public bool IsExpanderStyle
        {
            get { return GetImpl().IsExpanderStyle; }
            set { GetImpl().IsExpanderStyle = value; }       
        }

        public SeparatorSizeStyle SizeStyle
        {
            get { return GetImpl().SizeStyle; }
            set { GetImpl().SizeStyle = value; }
        }

        /// <summary>
        /// Turning the border off sets both sizes to -1, replacing the values chosen by Vert.
        /// Turning it on leaves the sizes as they are.
        /// </summary>
        public bool Border
        {
            get { return GetImpl().Border; }
            set 
            { 
                GetImpl().Border = value;
                if (!value)
                {
                    Width = -1;
                    Height = -1;
                }
            }
        }

        /// <summary>
        /// With a WidgetMenuItem parent, the value goes to the parent's SetVisibility and the base
        /// value is not changed, so the getter keeps returning the earlier base value.
        /// </summary>
        public override AttrType.Visibility Visibility
        {
            get
            {
                return base.Visibility;
            }
            set
            {
                var parent = Parent as WidgetMenuItem;
                if (parent != null)
                    parent.SetVisibility(value);
                else
                    base.Visibility = value;
            }
        }

        private Separator(Engine engine) : base(engine) { }
        /// <summary>
        /// Vert is applied after Init, so the default false leaves Width -2 and Height -1.
        /// </summary>
        public static Separator Create(Engine engine , bool vert = false)
        {
            Separator self = new Separator(engine);
            self.Init();
            self.Vert = vert;
            return self;
        }

        /// <summary>
        /// The disposed flag makes repeated calls return early. The impl is disposed and dropped
        /// only on the disposing path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        #region ITalretecMnemonic
        /// <summary>
        /// Mnemonics are turned off for separators.
        /// </summary>
        public override bool IsSupportMnemonic { get { return false; } }
        #endregion

        #region ITalretecView
        /// <summary>
        /// A separator has no children, so lookups always return null.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant) { return null; }
        #endregion

        #region Native
        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }
        #endregion

        #region Native GetImpl

        private SeparatorImpl impl;
        private SeparatorImpl GetImpl()
        {
            if (impl == null)
            {
                impl = new SeparatorImpl();
            }
            return impl;
        }
        #endregion
    }
}
