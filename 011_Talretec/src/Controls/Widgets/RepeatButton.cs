using Talretec.Controls.Native;
using Talretec.Util;
using System;

namespace Talretec.Controls.Widgets
{
	/// <summary>
	/// Repeatedly raises the System.Windows.Controls.Button.Click event when the button is pressed and released.
	/// </summary>
	public sealed class RepeatButton : Button
	{
        #region Field

        /// <summary>
        /// Enables access to the underlying WPF implementation in this version of the managed wrapper.
        /// </summary>
        private RepeatButtonImpl impl;

        /// <summary>
        /// Flag: Has Dispose already been called?
        /// </summary>
        private bool disposed = false;

		#endregion

		#region Constructor

		private RepeatButton(Engine engine) : base(engine)
		{
		}

		#endregion

		#region Public Method

		public static RepeatButton Create(Engine engine)
		{
			var instance = new RepeatButton(engine);
			instance.Init();
			return instance;
		}

        #endregion

        #region Protected Method

        /// <summary>
        /// Base Init must run first because it builds the native part through OnCreateButtonImpl;
        /// only then can Pressed be subscribed. If the cast gives null, no handler is attached.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            impl = this.GetImpl() as RepeatButtonImpl;
            if (impl != null)
            {
                impl.Pressed += new EventHandler(this.impl_Pressed);
            }
        }

        /// <summary>
        /// The Pressed handler is detached only on explicit disposal; repeated calls return early.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				this.UnregisterEvent();
			}
			
			base.Dispose(disposing);
			disposed = true;
		}

		#endregion

		#region Override Method

		protected override ButtonImpl OnCreateButtonImpl()
		{
			return new RepeatButtonImpl();
		}

        #endregion

        #region Event Handler

        /// <summary>
        /// Every repeated press sends a backward-drag command. Shift is checked on each press, so
        /// the Shift variant can start or stop partway through holding the button.
        /// </summary>
        private void impl_Pressed(object sender, EventArgs e)
        {
			if (KeyUtil.IsShiftPressed)
			{
				this.OnCommanding(CommandType.Previous_ShiftDrag);
			}
			else
			{
				this.OnCommanding(CommandType.Previous_Drag);
			}
		}

        #endregion

		#region EventRegister

		/// <summary>
		/// A new delegate over the same method matches the one added in Init, so this removal
		/// detaches it.
		/// </summary>
		private void UnregisterEvent()
		{
			if (impl != null)
			{
				impl.Pressed -= new EventHandler(this.impl_Pressed);
			}
		}

		#endregion
	}
}
