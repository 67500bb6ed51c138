/*
 * Builds a Spin widget from an XML node. SetCommand runs first so the command reference is ready
 * for the caption lookup. Each optional attribute is then read into a nullable value, the shared
 * widget, compat-option and help-tooltip settings are applied, and only the attributes present on
 * the node are assigned. Order matters in two places: ConvertDefaultUnit and IsShapePrecision are
 * set before Unit because the unit step reads both, and hiding the edit box resizes the widget
 * from skin resources.
 */
using System.Xml;
using System.Windows;
using Talretec.Controls;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// <see cref="Spin"/> 형식 관련 사용자 인터페이스 위젯 로딩에 대해 정의합니다.
    /// </summary>
    /// <createdate>2007-10-19</createdate>
    internal sealed class SpinLoader : ViewLoader
    {
        /// <summary>
        /// 새로운 인터페이스 자료형과 UI <see cref="Element"/>를 로드하는 인터페이스 <see cref="Loader"/>를 멤버로 가지지 않는 <see cref="FrameEngine"/> 엔진을 사용하여 <see cref="SpinLoader"/>의 새로운 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="frameEngine">UI <see cref="Element"/>를 로딩하기 위해 사용되는 <see cref="FrameEngine"/>를 지정합니다.</param>
        public SpinLoader(FrameEngine frameEngine) : base(frameEngine)
        { 
        }
        
        /// <summary>
        /// 지정한 <see cref="XmlNode"/> 노드를 사용하여 지정한 인터페이스의 자료형과 UI <see cref="Element"/>를 로드합니다. 선택적으로 지정한 컨테이너 형식을 사용합니다.
        /// </summary>
        /// <param name="node">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="XmlNode"/>를 지정합니다.</param>
        /// <param name="containerType">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="ContainerType"/>을 지정합니다.</param>
        /// <param name="args">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 필요한 선택적인 인수의 배열을 지정합니다.</param>
        /// <returns>로드한 <see cref="Widget"/>에 대한 <see cref="View"/> 값을 반환합니다.</returns>
        /// <createdate>2007-10-19</createdate>
        public override Controls.Views.View Load(System.Xml.XmlNode node, Controls.ContainerType containerType = Controls.ContainerType.None, params object[] args)
        {
            Controls.Widgets.Spin spin = Controls.Widgets.Spin.Create(this.FrameEngine.ControlEngine);

            SetCommand(spin, node);

            // GetCaption receives the command reference set by SetCommand, so SetCommand has to
            // stay above this line.
            string caption = GetCaption(node, node.Attributes[UxXml.AttributeName.Caption], containerType, spin.CommandRef);
            bool hasImage = false;
            // The LabelImage attribute is first turned into an image id by ConvertImageId, and
            // that id is then passed to GetImage.
            Controls.Image labelImage = GetImage(node, ConvertImageId(node.Attributes[UxXml.AttributeName.LabelImage], null, false), ref hasImage);
            double? min = Loader.ConvertDouble(node.Attributes[UxXml.AttributeName.Min]);
            double? max = Loader.ConvertDouble(node.Attributes[UxXml.AttributeName.Max]);
            double? cur = Loader.ConvertDouble(node.Attributes[UxXml.AttributeName.Cur]);
            double? increase = Loader.ConvertDouble(node.Attributes[UxXml.AttributeName.Increase]);
            int? precision = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.Precision]);
            double? baseUnit = Loader.ConvertDouble(node.Attributes[UxXml.AttributeName.BaseUnit]);
            UnitType? unit = Loader.ConvertUnitType(node.Attributes[UxXml.AttributeName.Unit]);
            bool? editVisibility = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.hasEdit]);
            int? ratio = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.Ratio]);
            bool? hasUnitCh = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasUnitCh]);
            bool? hasUnitTwip = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasUnitTwip]);
            bool? hasUnitLine = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasUnitLine]);
            bool? isFixedUnit = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsFixedUnit]);
            bool? isInt = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsInt]);
            bool? isConvertDefaultUnit = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsConvertDefaultUnit]);
            bool? isShapePrecision = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsShapePrecision]);

            // The specific attributes below are assigned after these helpers, so where both touch
            // the same property the later assignment here wins.
            SetWidgetAttrs(spin, node);
            SetCompatOptions(spin, node.FirstChild);
            SetHelpToolTip(spin, containerType, null);

            if (caption != null)
            {
                spin.Caption = caption;
            }
            if (labelImage != null)
            {
                spin.LabelImage = labelImage;
            }
            spin.ContainerType = containerType;
            // Min, Max and Cur are assigned in that order with no range check in this method, and
            // each only when its attribute parsed to a value.
            if (min != null)
            {
                spin.Min = (double)min;
            }
            if (max != null)
            {
                spin.Max = (double)max;
            }
            if (cur != null)
            {
                spin.Cur = (double)cur;
            }
            if (increase != null)
            {
                spin.Increase = (double)increase;
            }
            if (precision != null)
            {
                spin.Precision = (int)precision;
            }
            if (baseUnit != null)
            {
                spin.BaseUnit = (double)baseUnit;
            }
            // These two flags are set before the unit block because it reads both. If the node has
            // no IsConvertDefaultUnit attribute, the widget's existing ConvertDefaultUnit value
            // decides the branch.
            if (isConvertDefaultUnit != null)
            {
                spin.ConvertDefaultUnit = (bool)isConvertDefaultUnit;
            }
            if (isShapePrecision != null)
            {
                spin.IsShapePrecision = (bool)isShapePrecision;
            }
            if (unit != null)
            {
                // With default conversion on, the requested unit is mapped through DefaultUnit. If
                // the mapped unit differs, Precision is recomputed from DefaultPrecision for the
                // new unit, overwriting any Precision attribute applied above. If it matches,
                // Precision stays as read from the node.
                if (spin.ConvertDefaultUnit)
                {
                    spin.Unit = spin.DefaultUnit((UnitType)unit);

                    if (spin.Unit != (UnitType)unit)
                    {
                        spin.Precision = DefaultPrecision.GetDefaultPrecision(spin.Unit, spin.IsShapePrecision);
                    }
                }
                else
                {
                    // Without default conversion, the unit from the node is used as is and
                    // Precision is not touched.
                    spin.Unit = (UnitType)unit;
                }
            }
            if (ratio != null)
            {
                spin.Ratio = (int)ratio;
            }
            if (hasUnitCh != null)
            {
                spin.HasUnitCh = (bool)hasUnitCh;
            }
            if (hasUnitTwip != null)
            {
                spin.HasUnitTwip = (bool)hasUnitTwip;
            }
            if (hasUnitLine != null)
            {
                spin.HasUnitLine = (bool)hasUnitLine;
            }

            // The value comes from the hasEdit attribute; nothing changes when the attribute is
            // absent.
            if (editVisibility != null)
            {
                spin.EditVisibility = (bool)editVisibility;

                // With the edit box hidden, the widget is sized to one repeat button plus the left
                // and right control margins. For example, a button width of 16 with margins of 2
                // and 3 gives 21. Width gets the same value, so any width assigned earlier is
                // replaced.
                if (!(bool)editVisibility)
                {
                    // Both values are cast directly from skin dictionary entries, so each key must
                    // exist and hold a double or a Thickness respectively.
                    spin.MinWidth = (double)this.FrameEngine.ControlEngine.SkinManager.Dic["_Spin.RepeatButton.Width"]
                                    + ((Thickness)this.FrameEngine.ControlEngine.SkinManager.Dic["_Control.Margin"]).Left
                                    + ((Thickness)this.FrameEngine.ControlEngine.SkinManager.Dic["_Control.Margin"]).Right;
                    spin.Width = spin.MinWidth;
                }
            }

            if (isFixedUnit != null)
            {
                spin.IsFixedUnit = (bool)isFixedUnit;
            }
            if (isInt != null)
            {
                // The IsInt attribute maps to the OnlyInteger property.
                spin.OnlyInteger = (bool)isInt;
            }

            return spin;
        }
    }
}
