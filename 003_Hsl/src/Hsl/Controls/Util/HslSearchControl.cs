using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Hsl.Controls.Util
{
	/// <summary>
	/// WPF용 템플릿의 컨트롤을 찾을 때 사용
	/// </summary>
	public static class HslSearchControl
	{
		/// <summary>
		/// 부모 컨트롤을 탐색할 때 사용 그 외, OwnerControl을 사용할 수 있음.
		/// </summary>
		public static Visual GetParent(Visual element, System.Type type, bool isSelf = true)
		{
			// Matching uses GetType() == type, so a subclass of type never matches. The walk stops
			// at the first exact match or at the root, which returns null.
			if (element == null)
			{
				return null;
			}
			// 자신이 필요할 때
			if (isSelf && (element.GetType() == type))
			{
				return element;
			}
			Visual vParent = VisualTreeHelper.GetParent(element) as Visual;
			if (vParent != null)
			{
				if (vParent.GetType() == type)
				{
					return vParent;
				}
				return GetParent(vParent, type);
			}

			return null;
		}

        /// <summary>
        /// 자손 컨트롤을 탐색할 때 사용
        /// </summary>
        public static Visual GetDescendantByType(Visual element, System.Type type)
		{
			// Exact type match only, depth-first, returning the first hit in child order.
			if (element == null)
			{
				return null;
			}
			// 기본적으로 자신이 type이면 한개만 탐색
			if (element.GetType() == type)
			{
				return element;
			}
			// Applying the template first creates its parts; otherwise a control not yet templated
			// reports no children.
			if(element is FrameworkElement)
			{
				(element as FrameworkElement).ApplyTemplate();
			}
			Visual foundElement = null;
			int childrenCount = VisualTreeHelper.GetChildrenCount(element);
			for (int i = 0; i < childrenCount; i++)
			{
				foundElement = GetDescendantByType(VisualTreeHelper.GetChild(element, i) as Visual, type);
				if (foundElement != null)
				{
					break;
				}
			}

			return foundElement;
		}

		/// <summary>
		/// XAML에서 정의된 x:name을 통한 검사 방식
		/// </summary>
		public static Visual GetDescendantByName(this FrameworkElement element, string name)
		{
			if (element == null)
			{
				return null;
			}
			// Name comparison is ordinal and case-sensitive.
			if (element.Name == name)
			{
				return element;
			}
			element.ApplyTemplate();
			Visual foundElement = null;
			int childrenCount = VisualTreeHelper.GetChildrenCount(element);
			for (int i = 0; i < childrenCount; i++)
			{
				// Children that are not FrameworkElement become null here, so their subtrees are
				// never searched.
				foundElement = GetDescendantByName(VisualTreeHelper.GetChild(element, i) as FrameworkElement, name);
				if (foundElement != null)
				{
					break;
				}
			}

			return foundElement;
		}
	}
}
