using System.Windows;

namespace Hsl.Controls.ViewModel
{
	/// <summary>
	/// 줌 정보를 가진 모델 클래스
	/// </summary>
	public class HslThumbnailViewZoomModel
	{
		public double Zoom
		{
			get;
			set;
		}

		public Size BaseSize
		{
			get;
			private set;
		}

		/// <summary>
		/// BaseSize changes only through this method; Zoom is freely settable.
		/// </summary>
		public void SetBaseSize(Size baseSize)
		{
			this.BaseSize = baseSize;
		}
	}
}
