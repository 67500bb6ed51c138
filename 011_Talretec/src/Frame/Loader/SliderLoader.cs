/*
 * Builds a Slider from markup. Range, current and middle values, ticks, the tooltip flag and the
 * step size come from attributes, and Snap child elements become a map from value to tooltip. Each
 * setting is copied only when supplied. The map is assigned only when at least one Snap has a
 * value.
 */
#region Imports

using System.Collections.Generic;
using System.Xml;

using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Frame.UxXml;

#endregion

namespace Talretec.Frame.Loader
{
    internal sealed class SliderLoader : ViewLoader
    {
        #region Constructors

        public SliderLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        #endregion

        #region Functions

        public override Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Slider sld = Slider.Create(FrameEngine.ControlEngine);
            SetCommand(sld, node);
            // The caption uses the slider's CommandRef, which is read only after SetCommand has
            // run.
            string caption = GetCaption(node, node.Attributes[AttributeName.Caption], containerType, sld.CommandRef);
            double? min = Loader.ConvertDouble(node.Attributes[AttributeName.Min]);
            double? max = Loader.ConvertDouble(node.Attributes[AttributeName.Max]);
            double? cur = Loader.ConvertDouble(node.Attributes[AttributeName.Cur]);
            double? mid = Loader.ConvertDouble(node.Attributes[AttributeName.Mid]);
            System.Windows.Media.DoubleCollection ticks = Loader.ConvertDoubleCollection(node.Attributes[AttributeName.Ticks]);
            bool? hasTooltip = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasTooltip]);
            double? increment = Loader.ConvertDouble(node.Attributes[AttributeName.SmallChange]);
            SetWidgetAttrs(sld, node);

            SetHelpToolTip(sld, containerType);

            sld.ContainerType = containerType;

            if (caption != null) sld.Caption = caption;
            // Min and Max are always assigned before Cur and Mid, in this fixed order.
            if (min.HasValue) sld.Min = min.Value;
            if (max.HasValue) sld.Max = max.Value;
            if (cur.HasValue) sld.Cur = cur.Value;
            if (mid.HasValue) sld.Mid = mid.Value;
            // A missing Ticks attribute, or one that converts to an empty collection, leaves the
            // slider's ticks unchanged.
            if ((ticks != null) && (ticks.Count > 0)) sld.Ticks = ticks;
            if (hasTooltip.HasValue) sld.HasToolTip = hasTooltip.Value;
            if (increment.HasValue) sld.SmallChange = increment.Value;

            Dictionary<double, string> snaps = new Dictionary<double, string>();
            // Only children named Snap are read; any other child element is ignored.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == ElementName.Snap)
                {
                    double? value = Loader.ConvertDouble(childNode.Attributes[AttributeName.Value]);
                    string tooltip = Loader.ConvertString(childNode.Attributes[AttributeName.Tooltip]);
                    // A Snap whose Value converts to null is skipped, while its tooltip is stored
                    // as whatever ConvertString returns. Dictionary.Add throws ArgumentException
                    // if two Snap elements share a value, for example two with Value 50.
                    if (value != null)
                    {
                        snaps.Add(value.Value, tooltip);
                    }
                }
            }

            // An empty map is never assigned, so a slider with no usable snaps keeps its default.
            if (0 < snaps.Count) sld.Snaps = snaps;

            return sld;
        }

        #endregion
    }
}
