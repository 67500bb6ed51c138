/*
 * Builds presentation models in memory, saves them with Writer and reads the saved package's parts
 * back as text or bytes to check the markup's element names, units and order. Each test starts
 * from PresetDoc.Blank with the preset theme, adds shapes, pictures, groups, connectors or masters
 * to it, saves into a folder from TestFiles.NewFolder and looks up parts by their path in the
 * package. The Path alias keeps the bare name on System.IO.Path, because Talretec.Model.Drawing
 * also has a Path, which is written out in full where a geometry path is meant. The last two tests
 * check that a failing save throws and leaves the target path as it was.
 */
using System;
using System.IO;
using Regex = System.Text.RegularExpressions.Regex;
using RegexOptions = System.Text.RegularExpressions.RegexOptions;
using Path = System.IO.Path;
using Talretec.Base.Type;
using Talretec.Filter.Presentation;
using Talretec.Model.Drawing;
using Talretec.Model.Presentation;
using Talretec.Office.Util;
using Xunit;

namespace Model.Tests
{
    public class WriterTests
    {
        [Fact]
        public void SaveWritesSlideShapesFillsThemeAndImageIntoThePackage()
        {
            string folder = TestFiles.NewFolder();
            // An 8 by 6 picture whose bytes are compared with ppt/media/image1.png below, so the
            // writer must copy the file into the package unchanged.
            string png = TestFiles.Png(folder, "photo.png", 8, 6, System.Drawing.Color.Blue);

            // The blank preset gives the Slides[0] used here and the 9144000 by 6858000 screen4x3
            // size the presentation part is checked for.
            Doc doc = PresetDoc.Blank(PresetTheme.MsDefault("Arial", Emu.Length));
            // The rectangle's values come back unchanged as a:off (914400, 457200) and a:ext
            // (1828800, 914400); the 90 degree turn is written as rot 5400000, since DrawingML
            // counts angles in 60000ths of a degree: 90 × 60000 = 5400000.
            Shape shape = Shape.Create(eShapeType.ellipse, Transformation.Create(Rect.Create(914400, 457200, 1828800, 914400), Degree.Create(90)));
            // RGB 255, 10, 0 is written as the hex srgbClr value FF0A00.
            shape.Brush = SolidBrush.Create(Color.CreateFromRgb(255, 10, 0));
            doc.Slides[0].Forms.Add(shape, true);
            doc.Slides[0].Forms.Add(Picture.CreateFromFile(true, png, Transformation.Create(Rect.Create(0, 0, 914400, 685800), null)), true);

            string package = Path.Combine(folder, "out.pptx");
            Writer.Create(doc).Save(package);

            // The content types part must name the slide part and register png by its extension.
            string types = TestFiles.Part(package, "[Content_Types].xml");
            Assert.Contains("/ppt/slides/slide1.xml", types);
            Assert.Contains("Extension=\"png\"", types);
            Assert.Contains("sldSz cx=\"9144000\" cy=\"6858000\" type=\"screen4x3\"", TestFiles.Part(package, "ppt/presentation.xml"));

            string slide = TestFiles.Part(package, "ppt/slides/slide1.xml");
            Assert.Contains("prst=\"ellipse\"", slide);
            Assert.Contains("<a:srgbClr val=\"FF0A00\"", slide);
            Assert.Contains("<a:off x=\"914400\" y=\"457200\"", slide);
            Assert.Contains("<a:ext cx=\"1828800\" cy=\"914400\"", slide);
            Assert.Contains("rot=\"5400000\"", slide);
            Assert.Contains("<a:blip r:embed=", slide);

            // The slide's relationships point relatively to its layout and to the image, stored as
            // image1.png under ppt/media.
            string rels = TestFiles.Part(package, "ppt/slides/_rels/slide1.xml.rels");
            Assert.Contains("Target=\"../slideLayouts/slideLayout1.xml\"", rels);
            Assert.Contains("Target=\"../media/image1.png\"", rels);
            Assert.Equal(File.ReadAllBytes(png), TestFiles.PartBytes(package, "ppt/media/image1.png"));

            // The theme part holds a colour scheme and the preset's Arial typeface, and the
            // master's own relationships reach it.
            string theme = TestFiles.Part(package, "ppt/theme/theme1.xml");
            Assert.Contains("<a:clrScheme", theme);
            Assert.Contains("typeface=\"Arial\"", theme);
            Assert.Contains("Target=\"../theme/theme1.xml\"", TestFiles.Part(package, "ppt/slideMasters/_rels/slideMaster1.xml.rels"));

            // The master's colour map ties the background and text slots to the theme's light and
            // dark colours.
            string master = TestFiles.Part(package, "ppt/slideMasters/slideMaster1.xml");
            Assert.Contains("bg1=\"lt1\" bg2=\"lt2\"", master);
            Assert.Contains("tx1=\"dk1\" tx2=\"dk2\"", master);
        }

        [Fact]
        public void SaveWritesGroupLocksAndSoftEdgeRadiusUnderTheirSchemaNames()
        {
            Doc doc = PresetDoc.Blank(PresetTheme.MsDefault("Arial", Emu.Length));
            Shape shape = Shape.Create(eShapeType.rect, Transformation.Create(Rect.Create(0, 0, 914400, 914400), null));
            // The soft edge radius 63500 must appear in the markup as given.
            shape.Effects = Effects.Create(SoftEdge.Create(63500));
            Group group = Group.Create();
            // The group's transform, child offset and child extents all cover the child's 914400
            // square, so child and group coordinates coincide.
            group.GroupShapeProperty.Transformation = Transformation.Create(Rect.Create(0, 0, 914400, 914400), null);
            group.GroupShapeProperty.ChildOffset = Point.Create(0, 0);
            group.GroupShapeProperty.ChildExtents = Size.Create(914400, 914400);
            // The lock flag must appear as a noUngrp attribute on a:grpSpLocks.
            group.Locks = Flag<eLockType>.Create(eLockType.noUngrp);
            group.Childs.Add(shape);
            doc.Slides[0].Forms.Add(group, true);

            string package = Path.Combine(TestFiles.NewFolder(), "out.pptx");
            Writer.Create(doc).Save(package);

            string slide = TestFiles.Part(package, "ppt/slides/slide1.xml");
            Assert.Contains("<a:grpSpLocks noUngrp=\"true\"", slide);
            Assert.Contains("<a:softEdge rad=\"63500\"", slide);
        }

        [Fact]
        public void SaveWritesAHueOffsetInAngleUnits()
        {
            Doc doc = PresetDoc.Blank(PresetTheme.MsDefault("Arial", Emu.Length));
            Shape shape = Shape.Create(eShapeType.rect, Transformation.Create(Rect.Create(0, 0, 914400, 914400), null));
            // The model takes the hue offset as 30 degrees; the markup takes 60000ths of a degree,
            // so 30 × 60000 = 1800000.
            shape.Brush = SolidBrush.Create(Color.CreateFromRgb(255, 0, 0, MapPair<eColorEffectType, float>.Create(eColorEffectType.hueOff, 30f)));
            doc.Slides[0].Forms.Add(shape, true);

            string package = Path.Combine(TestFiles.NewFolder(), "out.pptx");
            Writer.Create(doc).Save(package);

            Assert.Contains("<a:hueOff val=\"1800000\"", TestFiles.Part(package, "ppt/slides/slide1.xml"));
        }

        [Fact]
        public void SaveWritesOneImageContentTypeForExtensionsThatDifferInCase()
        {
            string folder = TestFiles.NewFolder();
            Doc doc = PresetDoc.Blank(PresetTheme.MsDefault("Arial", Emu.Length));
            // Two pictures whose file extensions differ only in case, png and PNG.
            doc.Slides[0].Forms.Add(Picture.CreateFromFile(true, TestFiles.Png(folder, "a.png", 4, 4, System.Drawing.Color.Red), Transformation.Create(Rect.Create(0, 0, 914400, 914400), null)), true);
            doc.Slides[0].Forms.Add(Picture.CreateFromFile(true, TestFiles.Png(folder, "b.PNG", 4, 4, System.Drawing.Color.Blue), Transformation.Create(Rect.Create(0, 0, 914400, 914400), null)), true);

            string package = Path.Combine(folder, "out.pptx");
            Writer.Create(doc).Save(package);

            string types = TestFiles.Part(package, "[Content_Types].xml");
            // Counting without regard to case would catch a second entry for PNG as well, so
            // exactly one match means both extensions share one Default entry.
            Assert.Equal(1, Regex.Matches(types, "Extension=\"png\"", RegexOptions.IgnoreCase).Count);
        }

        [Fact]
        public void SaveWritesPictureLocksAndRelativeResizeUnderTheirSchemaNames()
        {
            string folder = TestFiles.NewFolder();
            Doc doc = PresetDoc.Blank(PresetTheme.MsDefault("Arial", Emu.Length));
            Picture picture = Picture.CreateFromFile(true, TestFiles.Png(folder, "a.png", 4, 4, System.Drawing.Color.Red), Transformation.Create(Rect.Create(0, 0, 914400, 914400), null));
            // RelativeSize false must reach p:cNvPicPr as preferRelativeResize="false", and the
            // crop lock must reach a:picLocks.
            picture.RelativeSize = false;
            picture.Locks = Flag<eLockType>.Create(eLockType.noCrop);
            doc.Slides[0].Forms.Add(picture, true);

            string package = Path.Combine(folder, "out.pptx");
            Writer.Create(doc).Save(package);

            string slide = TestFiles.Part(package, "ppt/slides/slide1.xml");
            Assert.Contains("<p:cNvPicPr preferRelativeResize=\"false\"", slide);
            Assert.Contains("<a:picLocks noCrop=\"true\"", slide);
        }

        [Fact]
        public void SaveWritesSlideDrawingChildrenInSchemaOrder()
        {
            Doc doc = PresetDoc.Blank(PresetTheme.MsDefault("Arial", Emu.Length));
            Shape shape = Shape.Create(eShapeType.rect, Transformation.Create(Rect.Create(0, 0, 914400, 914400), null));
            // A hatch fill, a dashed round-joined line, a custom geometry with each child list
            // filled and a connector with both ends give the slide every element whose order is
            // checked below.
            shape.Brush = HatchBrush.Create(eHatchStyle.cross, Color.CreateFromRgb(255, 0, 0), Color.CreateFromRgb(0, 0, 255));
            shape.Pen = Pen.Create(Color.CreateFromRgb(0, 0, 0), 12700);
            shape.Pen.LineJoinStyle = eLineJoinStyle.round;
            shape.Pen.DashStyle = eDashStyle.dash;
            // Each geometry list holds one entry, so every custGeom child the order check names is
            // present.
            shape.Geometry = Geometry.Create();
            shape.Geometry.Guides = List<Guide>.Create();
            shape.Geometry.Guides.Add(Guide.CreateAvLst("adj", "val 0"));
            shape.Geometry.Guides.Add(Guide.CreateGdLst("g1", "val 1"));
            shape.Geometry.Adjusts = List<Adjust>.Create();
            shape.Geometry.Adjusts.Add(XYAdjust.Create(Position.Create(Variable.Create(0), Variable.Create(0))));
            shape.Geometry.ConnectionSites = List<ConnectionSite>.Create();
            shape.Geometry.ConnectionSites.Add(ConnectionSite.Create(Variable.Create(0), Position.Create(Variable.Create(0), Variable.Create(0))));
            shape.Geometry.ContentsPos = ContentsPos.Create(Variable.Create(0), Variable.Create(0), Variable.Create(1), Variable.Create(1));
            shape.Geometry.Paths = List<Talretec.Model.Drawing.Path>.Create();
            shape.Geometry.Paths.Add(Talretec.Model.Drawing.Path.Create());
            doc.Slides[0].Forms.Add(shape, true);
            Connection connection = Connection.Create();
            connection.Transformation = Transformation.Create(Rect.Create(0, 0, 914400, 914400), null);
            // Both ends are set so that stCxn and endCxn both appear.
            connection.Start = Connectee.Create(2, 0);
            connection.Last = Connectee.Create(2, 2);
            doc.Slides[0].Forms.Add(connection, true);

            string package = Path.Combine(TestFiles.NewFolder(), "out.pptx");
            Writer.Create(doc).Save(package);

            string slide = TestFiles.Part(package, "ppt/slides/slide1.xml");
            // Each call checks one sequence: foreground before background colour, the dash before
            // the join inside a:ln, the custGeom children from avLst to pathLst, and the start
            // connection before the end one.
            AssertInOrder(slide, "<a:fgClr", "<a:bgClr");
            AssertInOrder(slide, "<a:ln ", "<a:prstDash", "<a:round", "</a:ln>");
            AssertInOrder(slide, "<a:custGeom", "<a:avLst", "<a:gdLst", "<a:ahLst", "<a:cxnLst", "<a:rect", "<a:pathLst", "</a:custGeom>");
            AssertInOrder(slide, "<a:stCxn", "<a:endCxn");
        }

        [Fact]
        public void SaveWritesThemeElementsBeforeObjectDefaults()
        {
            // A theme built by hand with a shape default over the preset's colour, format and font
            // schemes, so the theme part holds both themeElements and objectDefaults.
            ObjectDefaults defaults = ObjectDefaults.Create();
            defaults[eDefaultType.spDef] = DefaultShapeDefinition.Create(ShapeProperty.Create(), null);
            Theme preset = PresetTheme.MsDefault("Arial", Emu.Length);
            Doc doc = PresetDoc.Blank(Theme.Create("T", defaults, preset.ColorScheme, preset.FormatScheme, preset.FontScheme));

            string package = Path.Combine(TestFiles.NewFolder(), "out.pptx");
            Writer.Create(doc).Save(package);

            string xml = TestFiles.Part(package, "ppt/theme/theme1.xml");
            // themeElements must close before objectDefaults opens, and spDef's children must
            // follow as spPr, bodyPr, lstStyle.
            AssertInOrder(xml, "<a:themeElements", "</a:themeElements>", "<a:objectDefaults", "<a:spDef", "<a:spPr", "<a:bodyPr", "<a:lstStyle", "</a:spDef>", "</a:objectDefaults>", "</a:theme>");
        }

        [Fact]
        public void SaveGivesEveryLayoutOfEveryMasterItsOwnId()
        {
            // The first master gets a title layout added to those of the blank preset, and a
            // second master with a blank layout follows it.
            Doc doc = PresetDoc.Blank(PresetTheme.MsDefault("Arial", Emu.Length));
            SlideMaster second = SlideMaster.Create(PresetTheme.MsDefault("Arial", Emu.Length));
            second.Layouts.Add(Layout.Create(eLayoutType.blank));
            doc.SlideMasters[0].Layouts.Add(Layout.Create(eLayoutType.title));
            doc.SlideMasters.Add(second);

            string package = Path.Combine(TestFiles.NewFolder(), "out.pptx");
            Writer.Create(doc).Save(package);

            string first = TestFiles.Part(package, "ppt/slideMasters/slideMaster1.xml");
            string last = TestFiles.Part(package, "ppt/slideMasters/slideMaster2.xml");
            // Layout ids keep counting across masters (…650 and …651, then …652), while
            // relationship ids restart in each master's part at rId2; all lie above 2147483648,
            // the schema's lower bound for layout ids.
            Assert.Contains("<p:sldLayoutId id=\"2147483650\" r:id=\"rId2\"", first);
            Assert.Contains("<p:sldLayoutId id=\"2147483651\" r:id=\"rId3\"", first);
            Assert.Contains("<p:sldLayoutId id=\"2147483652\" r:id=\"rId2\"", last);
            // The second master's layout is the third layout part, so layout part numbers also run
            // across masters.
            Assert.Contains("Target=\"../slideLayouts/slideLayout3.xml\"", TestFiles.Part(package, "ppt/slideMasters/_rels/slideMaster2.xml.rels"));
        }

        [Fact]
        public void SaveRefusesAFolderThatDoesNotExist()
        {
            Doc doc = PresetDoc.Blank(PresetTheme.MsDefault("Arial", Emu.Length));
            // The target's parent folder "missing" is never created.
            string package = Path.Combine(TestFiles.NewFolder(), "missing", "out.pptx");

            Assert.ThrowsAny<Exception>(() => Writer.Create(doc).Save(package));
            // A refused save must not leave a file behind.
            Assert.False(File.Exists(package));
        }

        [Fact]
        public void SaveThatFailsKeepsTheFileItWasToReplace()
        {
            string folder = TestFiles.NewFolder();
            // The picture is added from a file that is then deleted, which makes the save throw as
            // asserted below.
            string png = TestFiles.Png(folder, "gone.png", 4, 4, System.Drawing.Color.Red);
            Doc doc = PresetDoc.Blank(PresetTheme.MsDefault("Arial", Emu.Length));
            doc.Slides[0].Forms.Add(Picture.CreateFromFile(true, png, Transformation.Create(Rect.Create(0, 0, 914400, 914400), null)), true);
            File.Delete(png);
            string package = Path.Combine(folder, "out.pptx");
            // The target already holds known text, so any overwrite would show.
            File.WriteAllText(package, "old");

            Assert.ThrowsAny<Exception>(() => Writer.Create(doc).Save(package));
            // The existing file keeps its text, so a failing save must not replace it.
            Assert.Equal("old", File.ReadAllText(package));
        }

        /// <summary>
        /// Checks that the parts occur in the given order, each searched ordinally from the
        /// position where the previous one was found; with xml "&lt;a&gt;&lt;b&gt;", the parts
        /// "&lt;a", "&lt;b" are found at 0 and 3 and pass, while "&lt;b", "&lt;a" finds "&lt;b" at
        /// 3, finds no "&lt;a" from there, and fails naming "&lt;a".
        /// </summary>
        private static void AssertInOrder(string xml, params string[] parts)
        {
            int at = 0;
            foreach (string part in parts)
            {
                int next = xml.IndexOf(part, at, StringComparison.Ordinal);
                Assert.True(next >= 0, part + " missing or out of order");
                // The next search starts at the previous match itself, not past its end.
                at = next;
            }
        }
    }
}
