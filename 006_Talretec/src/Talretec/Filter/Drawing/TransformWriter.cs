/*
 * Writes a Transformation as a DrawingML xfrm element. Optional flip and rotation attributes come
 * first, then off and ext from the shape rectangle, then chOff and chExt when a child offset and
 * child extents are supplied. Positions and sizes are passed through LogicalToEmu with the given
 * dpi.
 */
using System;

using Talretec.Base.Type;
using Talretec.Office.Util;

namespace Talretec.Filter.Drawing
{
  // CT_Transform2D
  public static class TransformWriter
  {
    public static void Write(Talretec.IO.XmlWriter writer
                           , string drawingMLPrefix
                           , Transformation transformation
                           , int dpi)
    {
      // Passes null child offset and extents, so only off and ext can be written.
      Write(writer, drawingMLPrefix, transformation, null, null, dpi);
    }

    public static void Write(Talretec.IO.XmlWriter writer
                           , string drawingMLPrefix
                           , Transformation transformation
                           , Talretec.Base.Type.Point chidOffset
                           , Talretec.Base.Type.Size childExtents
                           , int dpi)
    {
      Debug.AssertThrow(writer != null, ErrorCode.E_INVALIDARG);
      Debug.AssertThrow(drawingMLPrefix != null, ErrorCode.E_INVALIDARG);

      // A null transformation writes nothing, even when a child offset or extents are given.
      if (transformation == null)
        return;

      writer.StartElement(drawingMLPrefix, "xfrm");
      {
        // Flips are emitted only when true, so false values are left to the schema default.
        if (transformation.HFlip)
          writer.Attrib("flipH", TypeConverter.ToString(transformation.HFlip));

        if (transformation.VFlip)
          writer.Attrib("flipV", TypeConverter.ToString(transformation.VFlip));

        if (transformation.Angle != null)
          writer.Attrib("rot", TypeConverter.ToString(UnitConverter.DegreeToEmu(transformation.Angle.Value)));

        if (transformation.Rect != null)
        {
          // Normalizing a clone leaves the model's Rect unchanged.
          Rect rect = transformation.Rect.Clone();
          rect.Normalize();

          writer.StartElement(drawingMLPrefix, "off");
          {
            writer.Attrib("x", TypeConverter.ToString(UnitConverter.LogicalToEmu(rect.X, dpi)));
            writer.Attrib("y", TypeConverter.ToString(UnitConverter.LogicalToEmu(rect.Y, dpi)));
          }
          writer.EndElement();

          writer.StartElement(drawingMLPrefix, "ext");
          {
            writer.Attrib("cx", TypeConverter.ToString(UnitConverter.LogicalToEmu(rect.Width, dpi)));
            writer.Attrib("cy", TypeConverter.ToString(UnitConverter.LogicalToEmu(rect.Height, dpi)));
          }
          writer.EndElement();
        }

        // chOff and chExt follow off and ext, as the schema orders them; each is checked on its
        // own, so either may appear without the other.
        if (chidOffset != null)
        {
          writer.StartElement(drawingMLPrefix, "chOff");
          {
            writer.Attrib("x", TypeConverter.ToString(UnitConverter.LogicalToEmu(chidOffset.X, dpi)));
            writer.Attrib("y", TypeConverter.ToString(UnitConverter.LogicalToEmu(chidOffset.Y, dpi)));
          }
          writer.EndElement();
        }

        if (childExtents != null)
        {
          writer.StartElement(drawingMLPrefix, "chExt");
          {
            writer.Attrib("cx", TypeConverter.ToString(UnitConverter.LogicalToEmu(childExtents.CX, dpi)));
            writer.Attrib("cy", TypeConverter.ToString(UnitConverter.LogicalToEmu(childExtents.CY, dpi)));
          }
          writer.EndElement();
        }
      }
      writer.EndElement();
    }
  }
}
