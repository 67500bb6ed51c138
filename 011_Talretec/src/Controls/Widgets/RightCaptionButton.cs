using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Native;

namespace Talretec.Controls.Widgets
{
	/// <summary>
	/// Represents a Button control with a left image and a right caption.
	/// </summary>
	public sealed class RightCaptionButton : Button
	{
        #region Field

        /// <summary>
		/// Flag: Has Dispose already been called?
		/// </summary>
		private bool disposed = false; 

        #endregion

        #region Property

        /// <summary>
        /// Gets or sets the right caption of the button.
        /// </summary>
		public string RightCaption
		{
			// The cast depends on OnCreateButtonImpl; any other returned type would make this
			// throw NullReferenceException.
			get{ return (GetImpl() as RightCaptionButtonImpl).RightCaption; }
			set{ (GetImpl() as RightCaptionButtonImpl).RightCaption = value; }
		}

        #endregion

        #region Constructor

        private RightCaptionButton(Engine engine): base(engine)
        {
        }

        #endregion

        #region Public Method

        public static RightCaptionButton Create(Engine engine)
		{
			var instance = new RightCaptionButton(engine);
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
		/// RightCaption cast GetImpl to RightCaptionButtonImpl.
		/// </summary>
		protected override ButtonImpl OnCreateButtonImpl()
		{
			return new RightCaptionButtonImpl(this.Engine);
		}

		#endregion
	}
}
