/*
 * Holds the data behind one timeline bar as plain auto-properties: identifiers and ordering
 * numbers, start and end times, repeat and link settings, the button icon type and text-delay
 * settings. The copy constructor copies every property from another instance, so a copy compares
 * equal to its source. Equality is by value over most of the properties, with == and != routed
 * through Equals. The hash uses four of the compared properties, so equal instances hash alike.
 */
using System;
namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Every property is settable, so equality and the hash code follow the current values rather
    /// than the values at construction.
    /// </summary>
    public class TimeLineData :ITimeLineDataItem
    {
        #region 构造函数

        public TimeLineData()
        {
            // Zero is already the default for uint, so this only makes the starting bar number
            // explicit.
            this.TimelineBarNumber = 0;
        }

        /// <summary>
        /// other must not be null, because the first property read would throw
        /// NullReferenceException.
        /// </summary>
        public TimeLineData(TimeLineData other)
        {
            TimelineBarNumber = other.TimelineBarNumber;
            TimenodeID = other.TimenodeID;
            Index = other.Index;
            ListIndex = other.ListIndex;
            ProgressIndex = other.ProgressIndex;
            PresetClass = other.PresetClass;
            AnimationID = other.AnimationID;
            NodeType =other.NodeType;
            SlideType = other.SlideType; 
            LayoutType = other.LayoutType;
            IsIndefiniteTime = other.IsIndefiniteTime;
            StartTime = other.StartTime;
            EndTime = other.EndTime;
            MinLinePos = other.MinLinePos;
            MaxLinePos = other.MaxLinePos;
            AnimationString = other.AnimationString;//Animation的string
            Name = other.Name;//TimelineBarの動作或いは対象Obj的名称
            Contents = other.Contents;
            RepeatCount = other.RepeatCount;//繰り返し回数
            IsLinkTarget = other.IsLinkTarget;//是否有Link
            LinkTargetName = other.LinkTargetName;//链接Obj的名字
            LinkTargetContents = other.LinkTargetContents;//链接Obj的
            IsNextClick = other.IsNextClick;
            IsNextSlide = other.IsNextSlide;
            IsIndefiniteRepeatCount = other.IsIndefiniteRepeatCount;
            IsShowTimelinebar = other.IsShowTimelinebar;
            IsAfterLastGroup = other.IsAfterLastGroup;
            ItemUIState = other.ItemUIState;//当前条目的状态
            GroupID = other.GroupID;

            #region 章71 增加对Button类型的支持
            BtnIconType = other.BtnIconType;
            #endregion

            NodeString = other.NodeString;
            TextDelayType = other.TextDelayType;
            TextDelay = other.TextDelay;
            TextIsAbsoluteDelay = other.TextIsAbsoluteDelay;
            IsTextDelayControl = other.IsTextDelayControl;
            TextDelayStartTime = other.TextDelayStartTime;
            TextDelayEndTime = other.TextDelayEndTime;
       }
        #endregion

        #region 接口实现
        /// <summary>
        /// TimelineBarのControlDataOrder設定用NO
        /// </summary> 
        public uint TimelineBarNumber { get; set; }
        /// <summary>
        /// TimeNode_IDの値
        /// </summary>
        public uint? TimenodeID { get; set; }
        /// <summary>
        /// V4の情報に基づいたTimelinedataの順番
        /// </summary>
        public uint Index { get; set; }
        /// <summary>
        /// listIndex
        /// </summary>
        public int ListIndex { get; set; }
        /// <summary>
        /// ProgressIndex
        /// </summary>
      
        public int ProgressIndex { get; set; }
        /// <summary>
        /// プレゼットクラス
        /// </summary>
        public uint PresetClass { get; set; }
        /// <summary>
        /// AnimationのID
        /// </summary>
        public uint AnimationID { get; set; }
        /// <summary>
        /// AnimationのNodeType
        /// </summary>
        public uint NodeType { get; set; }
        /// <summary>
        /// スライドのタイプ
        /// </summary>
        public uint SlideType { get; set; }
        /// <summary>
        /// スライドのレイアウトタイプ
        /// </summary>
        public uint LayoutType { get; set; }
        /// <summary>
        /// 操作する時間を設定しているかどうかのフラグ
        /// </summary>
        public bool IsIndefiniteTime { get; set; }
        /// <summary>
        /// 操作開始時刻
        /// </summary>
        public DateTime? StartTime { get; set; }
        /// <summary>
        /// 操作終了時刻
        /// </summary>
        public DateTime? EndTime { get; set; }


        /// <summary>
        /// MinLinePos and MaxLinePos are only copied and compared within this class. Two nulls
        /// compare equal, but a null and a value do not.
        /// </summary>
        public DateTime? MinLinePos { get;set; }
        public DateTime? MaxLinePos { get; set; }





        /// <summary>
        /// アニメーションのタイプ
        /// </summary>
        public string AnimationString { get; set; }
        /// <summary>
        /// 操作する対象のオブジェクトの名前
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 操作する対象のオブジェクトの情報
        /// </summary>
        public string Contents { get; set; }
        /// <summary>
        /// 繰り返し回数
        /// </summary>
        public uint RepeatCount
        {
            get;
            set;
        }
        /// <summary>
        /// 操作する対象にリンクが設定されているか
        /// </summary>
        public bool IsLinkTarget { get; set; }
        /// <summary>
        /// リンクの名前
        /// </summary>
        public string LinkTargetName { get; set; }
        /// <summary>
        /// リンクの情報
        /// </summary>
        public string LinkTargetContents { get; set; }
        /// <summary>
        /// 新スライドフラグーク
        /// </summary>
        public bool IsNextClick { get; set; }
        /// <summary>
        /// 次のスライドフラグ
        /// </summary>
        public bool IsNextSlide { get; set; }
        /// <summary>
        /// 繰り返し回数が指定されているかどうかのフラグ
        /// </summary>
        public bool IsIndefiniteRepeatCount { get; set; }
        /// <summary>
        /// TimelineBarを表示しているかどうかのフラグ
        /// </summary>
        public bool IsShowTimelinebar { get; set; }
        /// <summary>
        /// 最後のアクションかどうか
        /// </summary>
        public bool IsAfterLastGroup { get; set; }
       
        /// <summary>
        /// TimelineBarの状態
        /// </summary>
        public uint ItemUIState { get; set; }
       
        /// <summary>
        /// GroupID
        /// </summary>
        public int GroupID { get; set; }
        /// <summary>
        /// Bouton处理的类型
        /// 章71 增加对Button类型的支持
        /// </summary>
        public ButtonIconType? BtnIconType { get; set; }
       
        /// <summary>
        /// NodeのStringプロパティを設定します
        /// </summary>
        public string NodeString { get; set; }

        /// <summary>
        /// TextDelayType and TextDelay take part in Equals. TextIsAbsoluteDelay, IsTextDelayControl
        /// and the two text-delay times below are copied but not compared.
        /// </summary>
        public uint TextDelayType
        {
            get;
            set;
        }
        public uint TextDelay
        {
            get;
            set;
        }
        public bool TextIsAbsoluteDelay
        {
            get;
            set;
        }
        public bool IsTextDelayControl
        {
            get;
            set;
        }
        public DateTime? TextDelayStartTime
        {
            get;
            set;
        }
        public DateTime? TextDelayEndTime
        {
            get;
            set;
        }

        #endregion

        #region 重载

        /// <summary>
        /// The exact runtime type must match, so an instance of a subclass never equals a plain
        /// TimeLineData, even with identical values.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (GetType() != obj.GetType()) return false;
            TimeLineData other = obj as TimeLineData;
            // Every property is compared except TimelineBarNumber, SlideType, AnimationString,
            // Contents, IsAfterLastGroup, TextIsAbsoluteDelay, IsTextDelayControl,
            // TextDelayStartTime and TextDelayEndTime, so two bars that differ only in those are
            // equal. Nullable values such as StartTime and BtnIconType match when both are null or
            // both hold the same value, and strings compare by content.
            return TimenodeID == other.TimenodeID
                && Index == other.Index
                && ListIndex == other.ListIndex
                && ProgressIndex == other.ProgressIndex
                && PresetClass == other.PresetClass
                && NodeType == other.NodeType
                && AnimationID == other.AnimationID
                && IsIndefiniteTime == other.IsIndefiniteTime
                && StartTime == other.StartTime
                && EndTime == other.EndTime
                && MinLinePos == other.MinLinePos
                && MaxLinePos == other.MaxLinePos
                && Name == other.Name                
                && RepeatCount == other.RepeatCount
                && IsLinkTarget == other.IsLinkTarget
                && LinkTargetName == other.LinkTargetName
                && LinkTargetContents == other.LinkTargetContents
                && IsNextClick == other.IsNextClick
                && IsNextSlide == other.IsNextSlide
                && IsIndefiniteRepeatCount == other.IsIndefiniteRepeatCount
                && IsShowTimelinebar == other.IsShowTimelinebar
                && ItemUIState == other.ItemUIState
                && GroupID == other.GroupID
                && BtnIconType == other.BtnIconType
                && NodeString == other.NodeString
                && TextDelayType == other.TextDelayType
                && TextDelay == other.TextDelay
                && LayoutType == other.LayoutType;
        }

        public static bool operator ==(TimeLineData left, TimeLineData right)
        {
            // Covers both operands being the same instance and both being null.
            if(ReferenceEquals(left,right))
                return true;
            // The cast to object avoids calling this operator recursively. A null left with a
            // non-null right is unequal, and a null right reaches Equals, which returns false.
            return (object)left != null ? left.Equals(right) : false;
        }

        public static bool operator !=(TimeLineData left, TimeLineData right)
        {
            // Defined as the negation of == so the two operators cannot disagree.
            return !(left == right);
        }

        /// <summary>
        /// All four hash inputs are mutable. Changing TimenodeID, Index, ListIndex or Name while
        /// the instance is a key in a Dictionary or HashSet changes its hash and makes it
        /// unfindable there.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash is derived from a subset of the fields compared in Equals.
            unchecked
            {
                // unchecked lets the multiplications wrap on overflow. Example: TimenodeID null
                // (hash 0), Index 1, ListIndex 2 and Name null give 17*31+0 = 527, then 527*31+1 =
                // 16338, then 16338*31+2 = 506480, then 506480*31+0 = 15700880.
                int hash = 17;
                hash = hash * 31 + TimenodeID.GetHashCode();
                hash = hash * 31 + Index.GetHashCode();
                hash = hash * 31 + ListIndex.GetHashCode();
                hash = hash * 31 + (Name != null ? Name.GetHashCode() : 0);
                return hash;
            }
        }

        #endregion
    }
}
