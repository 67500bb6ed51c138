namespace Talretec.Foundation.Interface
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// 심볼 데이터 속성
    /// </summary>
    public interface ISymbol
    {
        /// <summary>
        /// 인스드리 프레임웍에서 해당 심볼에 대한 Symbol Data 정보에 대한 액세스
        /// </summary>
        ISymbolItems Items { get; set; }

        /// <summary>
        /// 현재 심볼에서 선택된 인덱스 번호
        /// </summary>
        int SelectedIndex { get; set; }
    }

    /// <summary>
    /// 심볼 하나의 데이터에 대한 관리 인터페이스
    /// </summary>
    public interface ISymbolItems
    {
        /// <summary>
        /// 해당 심볼의 총 아이템 개수
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Culture the symbol data belongs to; the per-index getters below take positions in the
        /// range zero to Count minus one.
        /// </summary>
        System.Globalization.CultureInfo GetCultureInfo();

        string GetFontName(int index);
        /// <summary>
        /// Overload that resolves the font name against a given family instead of the item's own.
        /// </summary>
        string GetFontName(int index, FontFamily fontFamily);
        string GetString(int index);
        string GetCaption(int index);
        FlowDirection GetDirection(int index);
        FontFamily GetFontFamily(string fontName);
        Brush GetFontColor(int index);
        /// <summary>
        /// Removal changes the indices of later items and is reported through the Removed event.
        /// </summary>
        void RemoveAt(int Index);
        void Dispose();

        event EventHandler Removed;
    }
}
