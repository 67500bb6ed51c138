/*
 * Turns a ShapeProperty model into a DrawingML spPr element on the shared XmlWriter. Write opens
 * spPr under Prefix and adds the optional bwMode attribute. It then writes the transform, the
 * geometry, the fill, the line and the effects in that order, passing the same Dpi to
 * TransformWriter, BrushWriter, PenWriter and EffectWriter. The geometry is written in this class.
 * A preset type becomes prstGeom with its adjust values, and eShapeType.none becomes custGeom with
 * guides, handles, connection sites, a text rectangle and paths. All children use DrawingMLPrefix,
 * and each StartElement in this class is matched by an EndElement in the same method.
 */
using System;
using System.Linq;
using Talretec.Base.Type;
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Office.Util;

namespace Talretec.Filter.Drawing
{
    /// <summary>
    /// Instances hold only readonly settings and build their sub-writers inside each Write call, so
    /// no state carries over from one ShapeProperty to the next.
    /// </summary>
    internal sealed class ShapePropertyWriter
    {
        #region Writers

        XmlWriter Writer { get { return writer; } }
        string Prefix { get { return prefix; } }
        string DrawingMLPrefix { get { return drawingMLPrefix; } }
        string RelationPrefix { get { return relationPrefix; } }
        Relationships Relationships { get { return relationships; } }
        ImageSaveManager ImageSaveManager { get { return imageSaveManager; } }
        int Dpi { get { return dpi; } }

        #endregion // Writers

        #region MemberVariables

        private readonly XmlWriter   writer;
        private readonly string      prefix;
        private readonly string      drawingMLPrefix;
        private readonly string      relationPrefix;
        private readonly Relationships relationships;
        private readonly ImageSaveManager imageSaveManager;
        /// <summary>
        /// Resolution passed to every sub-writer and to UnitConverter.LogicalToEmu for path sizes;
        /// it is the only setting the constructor does not check.
        /// </summary>
        private readonly int         dpi;

        #endregion // MemberVariables

        #region ConstructAndDestruct
        /// <summary>
        /// Private, so instances come only through Create. Every reference argument must be
        /// non-null; a null one fails Debug.AssertThrow with ErrorCode.InvalidLogic here rather
        /// than later inside Write. dpi is stored as given, with no range check.
        /// </summary>
        private ShapePropertyWriter(
            XmlWriter writer,
            string prefix,
            string drawingMLPrefix,
            string relationPrefix,
            Relationships relationships,
            ImageSaveManager imageSaveManager,
            int dpi)
        {
            Debug.AssertThrow(writer                   != null, ErrorCode.InvalidLogic);
            Debug.AssertThrow(prefix                   != null, ErrorCode.InvalidLogic);
            Debug.AssertThrow(drawingMLPrefix          != null, ErrorCode.InvalidLogic);
            Debug.AssertThrow(relationPrefix           != null, ErrorCode.InvalidLogic);
            Debug.AssertThrow(relationships            != null, ErrorCode.InvalidLogic);
            Debug.AssertThrow(imageSaveManager         != null, ErrorCode.InvalidLogic);

            this.writer            = writer;
            this.prefix            = prefix;
            this.drawingMLPrefix   = drawingMLPrefix;
            this.relationPrefix    = relationPrefix;
            this.relationships     = relationships;
            this.imageSaveManager  = imageSaveManager;
            this.dpi               = dpi;
        }
        #endregion // ConstructAndDestruct

        #region PublicMethods
        /// <summary>
        /// Passes its arguments unchanged to the private constructor, so the same non-null rules
        /// apply.
        /// </summary>
        public static ShapePropertyWriter Create(
            XmlWriter writer,
            string prefix,
            string drawingMLPrefix,
            string relationPrefix,
            Relationships relationships,
            ImageSaveManager imageSaveManager,
            int dpi)
        {
            return new ShapePropertyWriter(writer,
                                           prefix,
                                           drawingMLPrefix,
                                           relationPrefix,
                                           relationships,
                                           imageSaveManager,
                                           dpi);
        }

        /// <summary>
        /// sp must be non-null. The order of the calls below fixes the order of the children inside
        /// spPr: transform, geometry, fill, line, effects. WriteGeometry writes nothing for a null
        /// Geometry; how a null Transformation, Brush, Pen or Effects is handled is left to the
        /// sub-writers.
        /// </summary>
        public void Write(ShapeProperty sp)
        {
            Debug.AssertThrow(sp != null, ErrorCode.InvalidLogic);

            Writer.StartElement(Prefix, "spPr");

            // bwMode is added right after spPr is opened, before any child element, and only when
            // the model sets a value.
            if (sp.BWMode != null)
            {
                this.Writer.Attrib("bwMode", TypeConverter.ToString(sp.BWMode.Value));
            }

            TransformWriter.Write(Writer, DrawingMLPrefix, sp.Transformation, Dpi);
            WriteGeometry(sp.Geometry);
            // BrushWriter receives DrawingMLPrefix for both of its prefix parameters. It also
            // receives the relation prefix, relationships and image save manager, which this class
            // holds only to pass on to BrushWriter and EffectWriter.
            BrushWriter bw = BrushWriter.Create(
                              Writer,
                              DrawingMLPrefix,
                              DrawingMLPrefix,
                              RelationPrefix,
                              Relationships,
                              ImageSaveManager);
            bw.Write(sp.Brush, Dpi);

            // PenWriter needs only the writer and DrawingMLPrefix; it gets Dpi at the Write call.
            PenWriter pw = PenWriter.Create(Writer, DrawingMLPrefix);
            pw.Write(sp.Pen, Dpi);

            // A new EffectWriter is built on each call with the same relationship and image
            // objects as the brush writer.
            EffectWriter ew = EffectWriter.Create(
                                Writer,
                                DrawingMLPrefix,
                                RelationPrefix,
                                Relationships,
                                ImageSaveManager);
            ew.WriteEffects(sp.Effects, Dpi);

            Writer.EndElement();
        }

        #endregion // PublicMethods

        #region PrivateMethods

        /// <summary>
        /// A null geometry writes nothing. Any Type other than eShapeType.none is a preset: it
        /// writes prstGeom with prst converted from the type, plus the adjust-value guides.
        /// eShapeType.none means a custom outline, written as custGeom.
        /// </summary>
        private void WriteGeometry(Geometry geometry)
        {
            if (geometry == null) return;
            if (geometry.Type != eShapeType.none)
            {
                Writer.StartElement(
                    DrawingMLPrefix,
                    "prstGeom",
                    Attrib.Create("prst", TypeConverter.ToString(geometry.Type))
                    );
                // Only guides tagged avLst are written for a preset, so gdLst guides on a preset
                // geometry do not appear in the output.
                WriteAvList(geometry.Guides);
                Writer.EndElement();
            }
            else
            {
                // The custGeom children are written in the fixed order avLst, gdLst, ahLst,
                // cxnLst, rect, pathLst; changing the call order changes the element order in the
                // XML.
                Writer.StartElement(DrawingMLPrefix, "custGeom");
                WriteAvList(geometry.Guides);
                // The same Guides list feeds both lists, and each writer filters it by guide type.
                // A list holding 2 avLst guides and 3 gdLst guides gives 2 gd children in avLst
                // and 3 in gdLst.
                WriteGdList(geometry.Guides);
                WriteAhList(geometry.Adjusts);
                WriteCxnList(geometry.ConnectionSites);
                WriteRect(geometry.ContentsPos);
                WritePathList(geometry.Paths);
                Writer.EndElement();
            }
        }

        /// <summary>
        /// A null list writes nothing. A non-null list always produces an avLst element, which is
        /// empty when no guide has type avLst. Each matching guide becomes an empty gd element with
        /// its name and formula copied as text. Null entries fail the assertion.
        /// </summary>
        private void WriteAvList(List<Guide> guides)
        {
            if (guides == null) return;
            Writer.StartElement(DrawingMLPrefix, "avLst");

            foreach (Guide guide in guides)
            {
                Debug.AssertThrow(guide != null, ErrorCode.InvalidLogic);
                if (guide.Type == eGuideType.avLst)
                {
                    Writer.StartElement(
                        DrawingMLPrefix,
                        "gd",
                        Attrib.Create("name", guide.Name),
                        Attrib.Create("fmla", guide.Formula)
                        );
                    Writer.EndElement();
                }
            }

            Writer.EndElement();
        }

        /// <summary>
        /// Same as WriteAvList but for guides of type gdLst. A non-null list with no match still
        /// writes an empty gdLst.
        /// </summary>
        private void WriteGdList(List<Guide> guides)
        {
            if (guides == null) return;
            Writer.StartElement(DrawingMLPrefix, "gdLst");

            foreach (Guide guide in guides)
            {
                Debug.AssertThrow(guide != null, ErrorCode.InvalidLogic);
                if (guide.Type == eGuideType.gdLst)
                {
                    Writer.StartElement(
                        DrawingMLPrefix,
                        "gd",
                        Attrib.Create("name", guide.Name),
                        Attrib.Create("fmla", guide.Formula)
                        );
                    Writer.EndElement();
                }
            }

            Writer.EndElement();
        }

        /// <summary>
        /// A null list writes nothing. The Type tag picks both the element name and the subclass
        /// the adjust is cast to: an adjust tagged ahXY is read as an XYAdjust and one tagged
        /// ahPolar as a PolarAdjust. Adjusts of any other type add nothing inside ahLst.
        /// </summary>
        private void WriteAhList(List<Adjust> adjusts)
        {
            if (adjusts == null) return;
            Writer.StartElement(DrawingMLPrefix, "ahLst");

            foreach (Adjust adjust in adjusts)
            {
                Debug.AssertThrow(adjust != null, ErrorCode.InvalidLogic);

                switch (adjust.Type)
                {
                    case eAdjustType.ahXY:
                        XYAdjust xyAdjust = adjust as XYAdjust;
                        Writer.StartElement(DrawingMLPrefix, "ahXY");

                        // Each guide reference and limit is written only when set. All of these
                        // attributes are added before WritePosition starts the pos child.
                        if (xyAdjust.GdRefX != null)
                        {
                            this.Writer.Attrib("gdRefX", TypeConverter.ToString(xyAdjust.GdRefX));
                        }

                        if (xyAdjust.GdRefY != null)
                        {
                            this.Writer.Attrib("gdRefY", TypeConverter.ToString(xyAdjust.GdRefY));
                        }

                        if (xyAdjust.MaxX != null)
                        {
                            this.Writer.Attrib("maxX", TypeConverter.ToString(xyAdjust.MaxX));
                        }

                        if (xyAdjust.MaxY != null)
                        {
                            this.Writer.Attrib("maxY", TypeConverter.ToString(xyAdjust.MaxY));
                        }

                        if (xyAdjust.MinX != null)
                        {
                            this.Writer.Attrib("minX", TypeConverter.ToString(xyAdjust.MinX));
                        }

                        if (xyAdjust.MinY != null)
                        {
                            this.Writer.Attrib("minY", TypeConverter.ToString(xyAdjust.MinY));
                        }

                        // Pos is required, because WritePosition asserts it is non-null.
                        WritePosition(xyAdjust.Pos, "pos");

                        Writer.EndElement();
                        break;
                    case eAdjustType.ahPolar:
                        PolarAdjust polarAdjust = adjust as PolarAdjust;
                        Writer.StartElement(DrawingMLPrefix, "ahPolar");

                        // Same pattern as ahXY, with angle and radius references and limits
                        // instead of x and y.
                        if (polarAdjust.GdRefAng != null)
                        {
                            this.Writer.Attrib("gdRefAng", TypeConverter.ToString(polarAdjust.GdRefAng));
                        }

                        if (polarAdjust.GdRefR != null)
                        {
                            this.Writer.Attrib("gdRefR", TypeConverter.ToString(polarAdjust.GdRefR));
                        }

                        if (polarAdjust.MaxAng != null)
                        {
                            this.Writer.Attrib("maxAng", TypeConverter.ToString(polarAdjust.MaxAng));
                        }

                        if (polarAdjust.MaxR != null)
                        {
                            this.Writer.Attrib("maxR", TypeConverter.ToString(polarAdjust.MaxR));
                        }

                        if (polarAdjust.MinAng != null)
                        {
                            this.Writer.Attrib("minAng", TypeConverter.ToString(polarAdjust.MinAng));
                        }

                        if (polarAdjust.MinR != null)
                        {
                            this.Writer.Attrib("minR", TypeConverter.ToString(polarAdjust.MinR));
                        }

                        WritePosition(polarAdjust.Pos, "pos");

                        Writer.EndElement();
                        break;
                }
            }

            Writer.EndElement();
        }

        /// <summary>
        /// Writes an empty element whose name the caller gives (pos or pt), with x and y
        /// attributes. The coordinates are only formatted by TypeConverter, with no Dpi conversion,
        /// unlike the w and h of a path.
        /// </summary>
        private void WritePosition(Position pos, string elementName)
        {
            Debug.AssertThrow(pos != null, ErrorCode.InvalidLogic);
            Debug.AssertThrow(elementName != null, ErrorCode.InvalidLogic);

            Writer.StartElement(
                DrawingMLPrefix,
                elementName,
                Attrib.Create("x", TypeConverter.ToString(pos.X)),
                Attrib.Create("y", TypeConverter.ToString(pos.Y))
                );
            Writer.EndElement();
        }

        /// <summary>
        /// A null list writes nothing. Otherwise each site becomes a cxn with an optional ang
        /// attribute and a required pos child; null sites fail the assertion.
        /// </summary>
        private void WriteCxnList(List<ConnectionSite> connectionSites)
        {
            if (connectionSites == null) return;

            Writer.StartElement(DrawingMLPrefix, "cxnLst");

            foreach (ConnectionSite connectionSite in connectionSites)
            {
                Debug.AssertThrow(connectionSite != null, ErrorCode.InvalidLogic);
                Writer.StartElement(DrawingMLPrefix, "cxn");
                if (connectionSite.Angle != null)
                {
                    Writer.Attrib("ang", TypeConverter.ToString(connectionSite.Angle));
                }
                WritePosition(connectionSite.Pos, "pos");

                Writer.EndElement();
            }

            Writer.EndElement();
        }

        /// <summary>
        /// A null list writes nothing. A non-null list writes pathLst, which is empty if the list
        /// is empty, and passes each non-null path to WritePath.
        /// </summary>
        private void WritePathList(List<Path> paths)
        {
            if (paths == null) return;
            Writer.StartElement(DrawingMLPrefix, "pathLst");

            foreach (Path path in paths)
            {
                Debug.AssertThrow(path != null, ErrorCode.InvalidLogic);
                WritePath(path);
            }

            Writer.EndElement();
        }

        /// <summary>
        /// The attributes extrusionOk, fill, h, stroke and w are each written only when set, and
        /// all of them come before the segment children.
        /// </summary>
        private void WritePath(Path path)
        {
            Debug.AssertThrow(path != null, ErrorCode.InvalidLogic);

            Writer.StartElement(DrawingMLPrefix, "path");

            if (path.ExtrusionOk != null)
            {
                Writer.Attrib("extrusionOk", TypeConverter.ToString(path.ExtrusionOk.Value));
            }

            if (path.FillStyle != null)
            {
                Writer.Attrib("fill", TypeConverter.ToString(path.FillStyle.Value));
            }

            if (path.Height != null)
            {
                // Only h and w go through UnitConverter.LogicalToEmu with Dpi; segment and
                // rectangle values are written as stored.
                Writer.Attrib("h", TypeConverter.ToString(UnitConverter.LogicalToEmu(path.Height.Value, Dpi)));
            }

            if (path.StrokeStyle != null)
            {
                Writer.Attrib("stroke", TypeConverter.ToString(path.StrokeStyle.Value));
            }

            if (path.Width != null)
            {
                Writer.Attrib("w", TypeConverter.ToString(UnitConverter.LogicalToEmu(path.Width.Value, Dpi)));
            }

            // Segments is enumerated without a null check, so every path needs a list, which may
            // be empty. The mapping is arc to arcTo, bezier to cubicBezTo, close to close, line to
            // lnTo and start to moveTo. A segment type not listed writes nothing.
            foreach (Segment segment in path.Segments)
            {
                switch (segment.Type)
                {
                    case eSegmentType.arc:
                        // The segment's Height becomes hR and its Width becomes wR, next to the
                        // start and swing angles, all formatted as stored.
                        Writer.StartElement(
                            DrawingMLPrefix,
                            "arcTo",
                            Attrib.Create("hR", TypeConverter.ToString(segment.Height)),
                            Attrib.Create("stAng", TypeConverter.ToString(segment.StartAngle)),
                            Attrib.Create("swAng", TypeConverter.ToString(segment.SwingAngle)),
                            Attrib.Create("wR", TypeConverter.ToString(segment.Width))
                            );
                        Writer.EndElement();
                        break;
                    case eSegmentType.bezier:
                        // Three pt children in a fixed order: first control point, second control
                        // point, end point.
                        Writer.StartElement(DrawingMLPrefix, "cubicBezTo");
                        WritePosition(segment.Cp1, "pt");
                        WritePosition(segment.Cp2, "pt");
                        WritePosition(segment.Last, "pt");
                        Writer.EndElement();
                        break;
                    // close takes no attributes or children; it is opened and closed at once.
                    case eSegmentType.close:
                        Writer.StartElement(DrawingMLPrefix, "close");
                        Writer.EndElement();
                        break;
                    case eSegmentType.line:
                        Writer.StartElement(DrawingMLPrefix, "lnTo");
                        WritePosition(segment.Pos, "pt");
                        Writer.EndElement();
                        break;
                    case eSegmentType.start:
                        Writer.StartElement(DrawingMLPrefix, "moveTo");
                        WritePosition(segment.Pos, "pt");
                        Writer.EndElement();
                        break;
                }
            }

            Writer.EndElement();
        }

        /// <summary>
        /// A null ContentsPos writes nothing. Otherwise an empty rect is written with b, l, r and t
        /// taken from the bottom, left, right and top values, without unit conversion.
        /// </summary>
        private void WriteRect(ContentsPos contentsPos)
        {
            if (contentsPos == null) return;
            Writer.StartElement(
                DrawingMLPrefix,
                 "rect",
                 Attrib.Create("b", TypeConverter.ToString(contentsPos.Bottom)),
                 Attrib.Create("l", TypeConverter.ToString(contentsPos.Left)),
                 Attrib.Create("r", TypeConverter.ToString(contentsPos.Right)),
                 Attrib.Create("t", TypeConverter.ToString(contentsPos.Top))
                );
            Writer.EndElement();
        }

        #endregion // PrivateMethods
    }
}
