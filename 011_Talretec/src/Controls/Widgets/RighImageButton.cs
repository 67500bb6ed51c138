using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Native;

namespace Talretec.Controls.Widgets
{
	/// <summary>
	/// Represents a Button control with a left caption and a right image.
	/// </summary>
	public sealed class RighImageButton : Button
	{
        #region Field

        /// <summary>
		/// Flag: Has Dispose already been called?
		/// </summary>
		private bool disposed = false;

        #endregion

        #region Property

        /// <summary>
		/// Gets or sets the right image of the button.
		/// </summary>
		public Image RightImage
		{
			// The cast depends on OnCreateButtonImpl; any other returned type would make this
			// throw NullReferenceException.
			get { return (GetImpl() as RightImageButtonImpl).RightImage; }
			set { (GetImpl() as RightImageButtonImpl).RightImage = value; }
		}

        #endregion

        #region Constructor

        private RighImageButton(Engine engine): base(engine)
        {
        }

        #endregion

        #region Public Method

        public static RighImageButton Create(Engine engine)
		{
			var instance = new RighImageButton(engine);
			instance.Init();
			return instance;
		}

        #endregion

        #region Override Method

        /// <summary>
        /// The flag turns repeated Dispose calls into no-ops.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}
			
			base.Dispose(disposing);
			disposed = true;
		}

		/// <summary>
		/// Called by the base button to build its native part; returning this type is what lets
		/// RightImage cast GetImpl to RightImageButtonImpl.
		/// </summary>
		protected override ButtonImpl OnCreateButtonImpl()
		{
			return new RightImageButtonImpl(this.Engine);
		}

        #endregion
    }
}
