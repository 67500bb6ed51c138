/*
 * Turns a Talretec.Model.Presentation.Doc into a zipped PresentationML package. Save builds the
 * whole part tree in a temporary folder beside the target, writes every XML part and its
 * relationship file into it, zips the folder to the target path and then deletes the folder. The
 * parts are written in a fixed order because later steps read what earlier ones registered.
 * Relationship Add calls that take a target creator feed the SaveManager instances (for masters,
 * layouts, themes and theme overrides) and the image manager. The loops that write layouts,
 * themes, overrides and media files then read names or entries from those managers. A ContentTypes
 * instance and a root Relationships instance collect entries across the whole run and are written
 * last, and each Write method opens its own XmlWriter on a single part, declaring the namespace
 * prefixes that part's content uses.
 */
namespace Talretec.Filter.Presentation
{
	/// <summary>
	/// Writes one Doc. The instance keeps only that document, and all per-save state (managers,
	/// relationship lists, content types) lives in locals of Save, so each call to Save builds its
	/// package from scratch.
	/// </summary>
	public sealed class Writer
	{
		#region Property

		#region Doc
		/// <summary>
		/// Set once by the constructor and never replaced; Save and the instance helpers read it
		/// through Doc.
		/// </summary>
		private readonly Talretec.Model.Presentation.Doc doc;
		private Talretec.Model.Presentation.Doc Doc		{ get { return this.doc; } }
		#endregion

		#endregion

		#region Create/Destroy

		#region constructor
		/// <summary>
		/// Private, so instances come only from Create. The null check here lets every later method
		/// use Doc without testing it again.
		/// </summary>
		private Writer(Talretec.Model.Presentation.Doc doc) 
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(doc != null, Talretec.Base.Type.ErrorCode.NullReference);
			#endregion

			this.doc = doc;
		}
		#endregion

		public static Writer Create(Talretec.Model.Presentation.Doc doc)
		{
			return new Writer(doc);
		}
		#endregion

		#region Get

		/// <summary>
		/// Writes the package to pathName. Three preconditions are checked before anything touches
		/// the disk: a non-empty path, an existing containing folder, and at least one slide
		/// master, because the presentation-level theme relationship reads SlideMasters[0].
		/// </summary>
		public void Save(string pathName)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(pathName != null && pathName != "", Talretec.Base.Type.ErrorCode.InvalidArgument);
			Talretec.Base.Type.Debug.AssertThrow(Talretec.Util.PathUtil.ExistsFolder(Talretec.Util.PathUtil.ParseFolderName(pathName)), Talretec.Base.Type.ErrorCode.DirectoryName);
			Talretec.Base.Type.Debug.AssertThrow(0 < this.Doc.SlideMasters.Count, Talretec.Base.Type.ErrorCode.OutOfRange);
			#endregion

			// The temporary folder sits in the target's own folder under a name from GetTempName,
			// so every part is built next to the final file and the whole tree is zipped from
			// here.
			string tempPath = Talretec.Util.PathUtil.Combine(Talretec.Util.PathUtil.ParseFolderName(pathName), Talretec.Util.PathUtil.GetTempName());
			Talretec.Util.PathUtil.Create(tempPath);
			// Each folder creation is followed by an existence check, so a folder that could not
			// be made stops the save before any part is written into it.
			Talretec.Base.Type.Debug.AssertThrow(Talretec.Util.PathUtil.ExistsFolder(tempPath), Talretec.Base.Type.ErrorCode.DirectoryName);

			// The folder tree mirrors the part names used below: _rels and docProps at the root,
			// and under ppt one folder per part kind, each with its own _rels folder for that
			// kind's relationship files.
			string rootRelsPath = Talretec.Util.PathUtil.Combine(tempPath, "_rels");
			Talretec.Util.PathUtil.Create(rootRelsPath);
			Talretec.Base.Type.Debug.AssertThrow(Talretec.Util.PathUtil.ExistsFolder(rootRelsPath), Talretec.Base.Type.ErrorCode.DirectoryName);

			string folderDocPropsPath = Talretec.Util.PathUtil.Combine(tempPath, "docProps");
			Talretec.Util.PathUtil.Create(folderDocPropsPath);
			Talretec.Base.Type.Debug.AssertThrow(Talretec.Util.PathUtil.ExistsFolder(folderDocPropsPath), Talretec.Base.Type.ErrorCode.DirectoryName);

			string folderPptPath = Talretec.Util.PathUtil.Combine(tempPath, "ppt");
			Talretec.Util.PathUtil.Create(folderPptPath);
			Talretec.Base.Type.Debug.AssertThrow(Talretec.Util.PathUtil.ExistsFolder(folderPptPath), Talretec.Base.Type.ErrorCode.DirectoryName);

			string folderPptRelsPath = Talretec.Util.PathUtil.Combine(folderPptPath, "_rels");
			Talretec.Util.PathUtil.Create(folderPptRelsPath);
			Talretec.Base.Type.Debug.AssertThrow(Talretec.Util.PathUtil.ExistsFolder(folderPptRelsPath), Talretec.Base.Type.ErrorCode.DirectoryName);

			string folderPptSlideMastersPath = Talretec.Util.PathUtil.Combine(folderPptPath, "slideMasters");
			Talretec.Util.PathUtil.Create(folderPptSlideMastersPath);
			Talretec.Base.Type.Debug.AssertThrow(Talretec.Util.PathUtil.ExistsFolder(folderPptSlideMastersPath), Talretec.Base.Type.ErrorCode.DirectoryName);

			string folderPptSlideMastersRelsPath = Talretec.Util.PathUtil.Combine(folderPptSlideMastersPath, "_rels");
			Talretec.Util.PathUtil.Create(folderPptSlideMastersRelsPath);
			Talretec.Base.Type.Debug.AssertThrow(Talretec.Util.PathUtil.ExistsFolder(folderPptSlideMastersRelsPath), Talretec.Base.Type.ErrorCode.DirectoryName);

			string folderPptSlideLayoutsPath = Talretec.Util.PathUtil.Combine(folderPptPath, "slideLayouts");
			Talretec.Util.PathUtil.Create(folderPptSlideLayoutsPath);
			Talretec.Base.Type.Debug.AssertThrow(Talretec.Util.PathUtil.ExistsFolder(folderPptSlideLayoutsPath), Talretec.Base.Type.ErrorCode.DirectoryName);

			string folderPptSlideLayoutsRelsPath = Talretec.Util.PathUtil.Combine(folderPptSlideLayoutsPath, "_rels");
			Talretec.Util.PathUtil.Create(folderPptSlideLayoutsRelsPath);
			Talretec.Base.Type.Debug.AssertThrow(Talretec.Util.PathUtil.ExistsFolder(folderPptSlideLayoutsRelsPath), Talretec.Base.Type.ErrorCode.DirectoryName);

			string folderPptSlidesPath = Talretec.Util.PathUtil.Combine(folderPptPath, "slides");
			Talretec.Util.PathUtil.Create(folderPptSlidesPath);
			Talretec.Base.Type.Debug.AssertThrow(Talretec.Util.PathUtil.ExistsFolder(folderPptSlidesPath), Talretec.Base.Type.ErrorCode.DirectoryName);

			string folderPptSlidesRelsPath = Talretec.Util.PathUtil.Combine(folderPptSlidesPath, "_rels");
			Talretec.Util.PathUtil.Create(folderPptSlidesRelsPath);
			Talretec.Base.Type.Debug.AssertThrow(Talretec.Util.PathUtil.ExistsFolder(folderPptSlidesRelsPath), Talretec.Base.Type.ErrorCode.DirectoryName);

			string folderPptThemePath = Talretec.Util.PathUtil.Combine(folderPptPath, "theme");
			Talretec.Util.PathUtil.Create(folderPptThemePath);
			Talretec.Base.Type.Debug.AssertThrow(Talretec.Util.PathUtil.ExistsFolder(folderPptThemePath), Talretec.Base.Type.ErrorCode.DirectoryName);

			string folderPptThemeRelsPath = Talretec.Util.PathUtil.Combine(folderPptThemePath, "_rels");
			Talretec.Util.PathUtil.Create(folderPptThemeRelsPath);
			Talretec.Base.Type.Debug.AssertThrow(Talretec.Util.PathUtil.ExistsFolder(folderPptThemeRelsPath), Talretec.Base.Type.ErrorCode.DirectoryName);

			// imageSaveManager collects images referenced by any slide, master, layout, theme or
			// override, and is drained only after all of them are written, at the media step.
			Talretec.Filter.Drawing.ImageSaveManager imageSaveManager = Talretec.Filter.Drawing.ImageSaveManager.Create();
			SaveManager<Talretec.Model.Presentation.SlideMaster> slideMasterSaveManager = SaveManager<Talretec.Model.Presentation.SlideMaster>.Create("slideMaster");
			SaveManager<Talretec.Model.Presentation.Layout> slideLayoutSaveManager = SaveManager<Talretec.Model.Presentation.Layout>.Create("slideLayout");
			SaveManager<Talretec.Model.Drawing.Theme> themeSaveManager = SaveManager<Talretec.Model.Drawing.Theme>.Create("theme");
			SaveManager<Talretec.Model.Drawing.ThemeOverride> themeOverrideSaveManager = SaveManager<Talretec.Model.Drawing.ThemeOverride>.Create("themeOverride");
			// Gathers one Override per part written below plus the image extensions, and is
			// serialised last into [Content_Types].xml.
			ContentTypes contentTypes = ContentTypes.Create();

			// Package-level relationships for app.xml, core.xml and presentation.xml are collected
			// here and written to _rels/.rels near the end.
			Talretec.Filter.Drawing.Relationships rootRels = Talretec.Filter.Drawing.Relationships.Create();

			// Each part written at this level gets a matching relationship in rootRels and an
			// Override in contentTypes, in the three steps that follow.
			this.WriteApp(Talretec.Util.PathUtil.Combine(folderDocPropsPath, "app.xml"));
			rootRels.Add(RelationshipType.ExtendedProperties, "docProps/app.xml");
			contentTypes.Add("/docProps/", "app.xml", ContentType.ExtendedProperties);

			this.WriteCore(Talretec.Util.PathUtil.Combine(folderDocPropsPath, "core.xml"));
			rootRels.Add(RelationshipType.CoreProperties, "docProps/core.xml");
			contentTypes.Add("/docProps/", "core.xml", ContentType.CoreProperties);

			// pptRels is filled in two steps. WritePresentation adds a slide-master relationship
			// per master and a slide relationship per slide while it writes their ids, and the
			// lines after it add the props, table styles and theme parts.
			Talretec.Filter.Drawing.Relationships pptRels = Talretec.Filter.Drawing.Relationships.Create();

			WritePresentation(Talretec.Util.PathUtil.Combine(folderPptPath, "presentation.xml"), this.Doc, pptRels, slideMasterSaveManager);
			rootRels.Add(RelationshipType.OfficeDocument, "ppt/presentation.xml");
			contentTypes.Add("/ppt/", "presentation.xml", ContentType.OfficeDocument);

			pptRels.Add(RelationshipType.PresProps, null, PresPropsTargetCreator.Create());
			pptRels.Add(RelationshipType.ViewProps, null, ViewPropsTargetCreator.Create());
			pptRels.Add(RelationshipType.TableStyles, null, TableStylesTargetCreator.Create());
			// The presentation-level theme is the first master's theme. Adding it through
			// ThemeTargetCreator with themeSaveManager registers that theme there, so the theme
			// loop further down writes it; the earlier check on SlideMasters.Count keeps index 0
			// valid.
			pptRels.Add(RelationshipType.Theme, this.Doc.SlideMasters[0].Theme, ThemeTargetCreator.Create(themeSaveManager, "theme/"));

			// The three property parts are written with fixed content and do not depend on the
			// document.
			WritePresentationProps(Talretec.Util.PathUtil.Combine(folderPptPath, "presProps.xml"));
			contentTypes.Add("/ppt/", "presProps.xml", ContentType.PresProps);

			WriteViewProps(Talretec.Util.PathUtil.Combine(folderPptPath, "viewProps.xml"));
			contentTypes.Add("/ppt/", "viewProps.xml", ContentType.ViewProps);

			WriteTableStyles(Talretec.Util.PathUtil.Combine(folderPptPath, "tableStyles.xml"));
			contentTypes.Add("/ppt/", "tableStyles.xml", ContentType.TableStyles);

			// presentation.xml.rels is written only after both WritePresentation and the four Add
			// calls above, since it serialises whatever pptRels holds at this point.
			WriteRelationship(Talretec.Util.PathUtil.Combine(folderPptRelsPath, "presentation.xml.rels"), pptRels);

			// Masters must be written before layouts. Each WriteSlideMaster call adds its layouts
			// through SlideLayoutTargetCreator, which registers them in slideLayoutSaveManager,
			// and the layout loop below asks that manager for each layout's file name.
			for (int i = 0; i < this.Doc.SlideMasters.Count; i++)
			{
				Talretec.Filter.Drawing.Relationships rels = Talretec.Filter.Drawing.Relationships.Create();
				
				// Master files are named from the loop index, so index 0 gives slideMaster1.xml.
				// These names have to match the targets slideMasterSaveManager produced when
				// WritePresentation added the master relationships.
				string fileName = ("slideMaster" + (i + 1).ToString() + ".xml");
				// masterCount is passed so WriteSlideMaster can number layout ids; dpi goes on to
				// the drawing writers.
				WriteSlideMaster(Talretec.Util.PathUtil.Combine(folderPptSlideMastersPath, fileName), this.Doc.SlideMasters[i], rels, imageSaveManager, slideLayoutSaveManager, themeSaveManager, this.Doc.SlideMasters.Count, this.Doc.LogicalUnit.Dpi);
				contentTypes.Add("/ppt/slideMasters/", fileName, ContentType.SlideMaster);

				// Each master's relationship file is named after its part, for example
				// slideMaster1.xml.rels for slideMaster1.xml, which is how a part's relationships
				// are located inside the package.
				WriteRelationship(Talretec.Util.PathUtil.Combine(folderPptSlideMastersRelsPath, fileName + ".rels"), rels);
			}

			// Layouts are visited master by master, in the same order WriteSlideMaster registered
			// them.
			foreach (Talretec.Model.Presentation.SlideMaster slideMaster in this.Doc.SlideMasters)
			{
				Talretec.Base.Type.Debug.AssertThrow(slideMaster != null, Talretec.Base.Type.ErrorCode.NullReference);

				foreach (Talretec.Model.Presentation.Layout layout in slideMaster.Layouts)
				{
					Talretec.Filter.Drawing.Relationships rels = Talretec.Filter.Drawing.Relationships.Create();

					// The layout's file name comes from slideLayoutSaveManager rather than from a
					// counter, so the file written here matches the target already placed in its
					// master's relationships.
					string fileName = slideLayoutSaveManager.GetName(layout);
					WriteLayout(Talretec.Util.PathUtil.Combine(folderPptSlideLayoutsPath, fileName), layout, rels, imageSaveManager, slideLayoutSaveManager, this.Doc.LogicalUnit.Dpi);
					contentTypes.Add("/ppt/slideLayouts/", fileName, ContentType.SlideLayout);

					// The link back to the master is added after WriteLayout, so it follows any
					// relationships the layout's own content added. Its target climbs out of
					// slideLayouts with ../slideMasters/.
					rels.Add(RelationshipType.SlideMaster, slideMaster, SlideMasterTargetCreator.Create(slideMasterSaveManager, "../slideMasters/"));

					WriteRelationship(Talretec.Util.PathUtil.Combine(folderPptSlideLayoutsRelsPath, fileName + ".rels"), rels);
				}
			}

			// Slides are named from their index, so index 0 gives slide1.xml. WriteSlide itself
			// adds the layout relationship, and any theme override relationship, to rels.
			for (int i = 0; i < this.Doc.Slides.Count; i++)
			{
				Talretec.Filter.Drawing.Relationships rels = Talretec.Filter.Drawing.Relationships.Create();

				string fileName = ("slide" + (i + 1).ToString() + ".xml");
				// themeOverrideSaveManager is filled here through each slide's ThemeOverride
				// relationship and drained by the override loop below, so these two loops must
				// stay in this order.
				WriteSlide(Talretec.Util.PathUtil.Combine(folderPptSlidesPath, fileName), this.Doc.Slides[i], rels, imageSaveManager, slideLayoutSaveManager, themeOverrideSaveManager, this.Doc.LogicalUnit.Dpi);
				contentTypes.Add("/ppt/slides/", fileName, ContentType.Slide);

				WriteRelationship(Talretec.Util.PathUtil.Combine(folderPptSlidesRelsPath, fileName + ".rels"), rels);
			}

			// Themes are written only now, after the presentation part and every master have
			// registered their themes. Each entry pairs a theme with the file name the manager
			// gave it.
			foreach (Talretec.Base.Type.MapPair<Talretec.Model.Drawing.Theme, string> pair in themeSaveManager.Collection)
			{
				Talretec.Filter.Drawing.Relationships rels = Talretec.Filter.Drawing.Relationships.Create();

				string fileName = pair.Value;
				// A theme's own relationships, such as images registered through imageSaveManager,
				// are collected in rels while ThemeWriter writes it.
				WriteTheme(Talretec.Util.PathUtil.Combine(folderPptThemePath, fileName), pair.Key, rels, imageSaveManager, this.Doc.LogicalUnit.Dpi);
				contentTypes.Add("/ppt/theme/", fileName, ContentType.Theme);

				WriteRelationship(Talretec.Util.PathUtil.Combine(folderPptThemeRelsPath, fileName + ".rels"), rels);
			}

			// Overrides share the theme folder and its _rels folder with the themes; their file
			// names come from themeOverrideSaveManager.
			foreach (Talretec.Base.Type.MapPair<Talretec.Model.Drawing.ThemeOverride, string> pair in themeOverrideSaveManager.Collection)
			{
				Talretec.Filter.Drawing.Relationships rels = Talretec.Filter.Drawing.Relationships.Create();

				string fileName = pair.Value;
				WriteThemeOverride(Talretec.Util.PathUtil.Combine(folderPptThemePath, fileName), pair.Key, rels, imageSaveManager, this.Doc.LogicalUnit.Dpi);
				contentTypes.Add("/ppt/theme/", fileName, ContentType.ThemeOverride);

				WriteRelationship(Talretec.Util.PathUtil.Combine(folderPptThemeRelsPath, fileName + ".rels"), rels);
			}

			// The media folder is made only when at least one image was registered. This step has
			// to come after every part writer, because any of them may add images.
			if (0 < imageSaveManager.Collection.Count)
			{
				string folderPptMediaPath = Talretec.Util.PathUtil.Combine(folderPptPath, "media");
				Talretec.Util.PathUtil.Create(folderPptMediaPath);
				Talretec.Base.Type.Debug.AssertThrow(Talretec.Util.PathUtil.ExistsFolder(folderPptMediaPath), Talretec.Base.Type.ErrorCode.DirectoryName);

				foreach (Talretec.Filter.Drawing.ImageSaveManager.Item pair in imageSaveManager.Collection)
				{
					// Only embedded images are copied into the package and given a content type;
					// an image that is not embedded gets no media file here.
					if (pair.Source.Embed == true)
					{
						// The image bytes are loaded from StreamSourcePath and saved under the
						// file name the manager assigned, so the targets already written into
						// relationships point at this file.
						using (Talretec.Base.Type.Stream stream = Talretec.Base.Type.Stream.Load(pair.Source.StreamSourcePath))
						{
							stream.Save(Talretec.Util.PathUtil.Combine(folderPptMediaPath, pair.FileName));
						}
						// AddImage records the extension, which WriteContentTypes turns into a
						// Default entry.
						contentTypes.AddImage(pair.Source.FileExt);
					}
				}
			}

			// Root relationships and content types are written last, after the image step may have
			// added image extensions to contentTypes.
			WriteRelationship(Talretec.Util.PathUtil.Combine(rootRelsPath, ".rels"), rootRels);
			WriteContentTypes(Talretec.Util.PathUtil.Combine(tempPath, "[Content_Types].xml"), contentTypes);

			// If the target's folder exists, whatever is at pathName is removed only now that every
			// part is built, so a save that fails on the way leaves the old file as it was. This is
			// checked against the folder, not the file.
			if (Talretec.Util.PathUtil.ExistsFolder(Talretec.Util.PathUtil.ParseFolderName(pathName)))
			{
				Talretec.Util.PathUtil.Remove(pathName);
			}

			// The temporary folder's contents become the archive, so [Content_Types].xml, _rels,
			// docProps and ppt sit at the archive root. The folder is deleted afterwards.
			Talretec.Instrument.Zip.ZipFolder(pathName, tempPath);
			Talretec.Util.PathUtil.Remove(tempPath);
		}

		/// <summary>
		/// Writes docProps/app.xml containing only an empty ep:Properties root.
		/// </summary>
		private void WriteApp(string pathName)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(pathName != null && pathName != "", Talretec.Base.Type.ErrorCode.InvalidArgument);
			#endregion

			using (Talretec.IO.XmlWriter writer = Talretec.IO.XmlWriter.Create(pathName,
				Talretec.IO.NamespaceInfo.Create("r", Talretec.Filter.Namespace.Relationships),
				Talretec.IO.NamespaceInfo.Create("ep", Talretec.Filter.Namespace.ExtendedProperties),
				Talretec.IO.NamespaceInfo.Create("vt", Talretec.Filter.Namespace.DocPropsVTypes)))
			{
				writer.StartElement("ep", "Properties");
				writer.EndElement();
				writer.Flush();
			}
			// Every part gets the same fixed creation and modification time, so the stamped times
			// do not change from one save to the next.
			Talretec.Util.PathUtil.SetCreationTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
			Talretec.Util.PathUtil.SetModifiedTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
		}

		/// <summary>
		/// Writes docProps/core.xml containing only an empty cp:coreProperties root, with the
		/// Dublin Core and XML schema instance prefixes declared on it.
		/// </summary>
		private void WriteCore(string pathName)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(pathName != null && pathName != "", Talretec.Base.Type.ErrorCode.InvalidArgument);
			#endregion

			using (Talretec.IO.XmlWriter writer = Talretec.IO.XmlWriter.Create(pathName,
				Talretec.IO.NamespaceInfo.Create("r", Talretec.Filter.Namespace.Relationships),
				Talretec.IO.NamespaceInfo.Create("cp", Talretec.Filter.Namespace.CoreProperties),
				Talretec.IO.NamespaceInfo.Create("dc", Talretec.Filter.Namespace.PurlDc),
				Talretec.IO.NamespaceInfo.Create("dcterms", Talretec.Filter.Namespace.PurlDcTerms),
				Talretec.IO.NamespaceInfo.Create("dcmitype", Talretec.Filter.Namespace.PurlDcmitype),
				Talretec.IO.NamespaceInfo.Create("xsi", Talretec.Filter.Namespace.XMLSchemaInstance)))
			{
				writer.StartElement("cp", "coreProperties");
				writer.EndElement();
				writer.Flush();
			}
			Talretec.Util.PathUtil.SetCreationTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
			Talretec.Util.PathUtil.SetModifiedTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
		}

		/// <summary>
		/// Writes an empty Properties root under the cfp prefix, which is bound to the same
		/// extended-properties namespace that WriteApp uses.
		/// </summary>
		private void WriteCustom(string pathName)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(pathName != null && pathName != "", Talretec.Base.Type.ErrorCode.InvalidArgument);
			#endregion

			using (Talretec.IO.XmlWriter writer = Talretec.IO.XmlWriter.Create(pathName,
				Talretec.IO.NamespaceInfo.Create("r", Talretec.Filter.Namespace.Relationships),
				Talretec.IO.NamespaceInfo.Create("cfp", Talretec.Filter.Namespace.ExtendedProperties),
				Talretec.IO.NamespaceInfo.Create("vt", Talretec.Filter.Namespace.DocPropsVTypes)))
			{
				writer.StartElement("cfp", "Properties");
				writer.EndElement();
				writer.Flush();
			}
			Talretec.Util.PathUtil.SetCreationTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
			Talretec.Util.PathUtil.SetModifiedTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
		}

		/// <summary>
		/// Writes ppt/presentation.xml and, while doing so, adds one relationship per master and
		/// one per slide to rels. The r:id values written into the XML are the values those Add
		/// calls return, so rels must be the same list that Save later writes as
		/// presentation.xml.rels.
		/// </summary>
		private static void WritePresentation(string pathName, Talretec.Model.Presentation.Doc doc, Talretec.Filter.Drawing.Relationships rels, SaveManager<Talretec.Model.Presentation.SlideMaster> slideMasterSaveManager)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(pathName != null && pathName != "", Talretec.Base.Type.ErrorCode.InvalidArgument);
			#endregion

			using (Talretec.IO.XmlWriter writer = Talretec.IO.XmlWriter.Create(pathName,
				Talretec.IO.NamespaceInfo.Create("a", Talretec.Filter.Namespace.DrawingML),
				Talretec.IO.NamespaceInfo.Create("r", Talretec.Filter.Namespace.Relationships),
				Talretec.IO.NamespaceInfo.Create("p", Talretec.Filter.Namespace.PresentationML)))
			{
				writer.StartElement("p", "presentation");

				writer.StartElement("p", "sldMasterIdLst");
				for (int i = 0; i < doc.SlideMasters.Count; i++)
				{
					writer.StartElement("p", "sldMasterId");
					// Ids come from the index through ToMasterId. The relationship target uses the
					// slideMasters/ prefix because presentation.xml sits in ppt.
					writer.Attrib("id", PresentationTypeConverter.ToMasterId(i));
					writer.Attrib("r", "id", Talretec.Filter.Drawing.TypeConverter.ToRId(rels.Add(RelationshipType.SlideMaster, doc.SlideMasters[i], SlideMasterTargetCreator.Create(slideMasterSaveManager, "slideMasters/"))));
					writer.EndElement();
				}
				writer.EndElement();

				writer.StartElement("p", "sldIdLst");
				for (int i = 0; i < doc.Slides.Count; i++)
				{
					writer.StartElement("p", "sldId");
					// Slide ids come from ToSlideId(i). Unlike the master creator,
					// SlideTargetCreator is given no save manager.
					writer.Attrib("id", PresentationTypeConverter.ToSlideId(i));
					writer.Attrib("r", "id", Talretec.Filter.Drawing.TypeConverter.ToRId(rels.Add(RelationshipType.Slide, doc.Slides[i], SlideTargetCreator.Create())));
					writer.EndElement();
				}
				writer.EndElement();

				// sldSz is written only when the document has a slide size, and its type attribute
				// only when a size type is set. Sizes are converted from logical units to EMU
				// using the document's dpi.
				if (doc.SlideSize != null)
				{
					writer.StartElement("p", "sldSz");
					writer.Attrib("cx", Talretec.Filter.Drawing.TypeConverter.ToString(Talretec.Office.Util.UnitConverter.LogicalToEmu(doc.SlideSize.CX, doc.LogicalUnit.Dpi)));
					writer.Attrib("cy", Talretec.Filter.Drawing.TypeConverter.ToString(Talretec.Office.Util.UnitConverter.LogicalToEmu(doc.SlideSize.CY, doc.LogicalUnit.Dpi)));
					if (doc.SlideSizeType != null)
					{
						writer.Attrib("type", PresentationTypeConverter.ToString(doc.SlideSizeType.Value));
					}
					writer.EndElement();
				}
				// notesSz is always written, so NoteSize must be set on every document that is
				// saved.
				writer.StartElement("p", "notesSz");
				writer.Attrib("cx", Talretec.Filter.Drawing.TypeConverter.ToString(Talretec.Office.Util.UnitConverter.LogicalToEmu(doc.NoteSize.CX, doc.LogicalUnit.Dpi)));
				writer.Attrib("cy", Talretec.Filter.Drawing.TypeConverter.ToString(Talretec.Office.Util.UnitConverter.LogicalToEmu(doc.NoteSize.CY, doc.LogicalUnit.Dpi)));
				writer.EndElement();

				writer.StartElement("p", "defaultTextStyle");// text style of the presentation.
				writer.StartElement("a", "defPPr");
				writer.StartElement("a", "defRPr");
				// The default run language is fixed to ko-KR for every document.
				writer.Attrib("lang", "ko-KR");
				writer.EndElement();
				writer.EndElement();

				// Each level's left margin grows by marginLeftDelta: lvl1pPr gets marL 0, lvl2pPr
				// gets 457200, and lvl9pPr gets 8 × 457200 = 3657600.
				int marginLeftDelta = 457200;
				// Levels 1 to 9 share the same settings and differ only in element name and
				// margin. Each run default uses size 1800, kern 1200, the dk1 scheme colour, and
				// the minor theme fonts through the +mn- typeface references.
				for (int i = 1; i <= 9; i++)
				{
					writer.StartElement("a", "lvl" + i.ToString() + "pPr");// paragraph (level) style
					writer.Attrib("hangingPunct", "1");
					writer.Attrib("latinLnBrk", "1");
					writer.Attrib("eaLnBrk", "1");
					writer.Attrib("rtl", "0");
					writer.Attrib("defTabSz", "914400");
					writer.Attrib("algn", "l");
					writer.Attrib("marL", ((i - 1) * marginLeftDelta).ToString());

					writer.StartElement("a", "defRPr");// character (run) style
					writer.Attrib("kern", "1200");
					writer.Attrib("sz", "1800");
					writer.StartElement("a", "solidFill");
					writer.StartElement("a", "schemeClr");
					writer.Attrib("val", "dk1");
					writer.EndElement();
					writer.EndElement();
					writer.StartElement("a", "latin");
					writer.Attrib("typeface", "+mn-lt");
					writer.EndElement();
					writer.StartElement("a", "ea");
					writer.Attrib("typeface", "+mn-ea");
					writer.EndElement();
					writer.StartElement("a", "cs");
					writer.Attrib("typeface", "+mn-cs");
					writer.EndElement();
					writer.EndElement();

					writer.EndElement();
				}
				writer.EndElement();// defaultTextStyle

				writer.EndElement();
				writer.Flush();
			}
			Talretec.Util.PathUtil.SetCreationTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
			Talretec.Util.PathUtil.SetModifiedTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
		}

		/// <summary>
		/// Serialises one Relationships collection in the package-relationships namespace. It is
		/// used for the root, presentation, master, layout, slide, theme and override rels files.
		/// </summary>
		private static void WriteRelationship(string pathName, Talretec.Filter.Drawing.Relationships rels)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(pathName != null && pathName != "", Talretec.Base.Type.ErrorCode.InvalidArgument);
			Talretec.Base.Type.Debug.AssertThrow(rels != null, Talretec.Base.Type.ErrorCode.NullReference);
			#endregion

			using (Talretec.IO.XmlWriter writer = Talretec.IO.XmlWriter.Create(pathName))
			{
				// The namespace is set on the root element itself, so Relationship children
				// written without a prefix belong to it.
				writer.StartElementUsingNamespace("Relationships", Talretec.Filter.Namespace.PackageRelationships);

				foreach (Talretec.Filter.Drawing.Relationships.Item item in rels.Collection)
				{
					WriteRelationshipItem(writer, item);
				}

				writer.EndElement();
				writer.Flush();
			}
			Talretec.Util.PathUtil.SetCreationTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
			Talretec.Util.PathUtil.SetModifiedTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
		}

		private static void WriteRelationshipItem(Talretec.IO.XmlWriter writer, Talretec.Filter.Drawing.Relationships.Item item)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(writer != null, Talretec.Base.Type.ErrorCode.NullReference);
			#endregion

			// A null item is skipped instead of written, so the file holds only the non-null items
			// of the collection.
			if (item == null) return;

			writer.StartElement("Relationship");
			// The Id is rebuilt from item.Index through ToRId, the same conversion the part
			// writers use for their r:id attributes, so the two agree.
			writer.Attrib("Id", Talretec.Filter.Drawing.TypeConverter.ToRId(item.Index));
			writer.Attrib("Type", item.Type);
			writer.Attrib("Target", item.Target);
			writer.EndElement();
		}

		/// <summary>
		/// presProps.xml, and viewProps.xml below, are written with only an empty root and do not
		/// depend on the document.
		/// </summary>
		private static void WritePresentationProps(string pathName)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(pathName != null && pathName != "", Talretec.Base.Type.ErrorCode.InvalidArgument);
			#endregion

			using (Talretec.IO.XmlWriter writer = Talretec.IO.XmlWriter.Create(pathName,
				Talretec.IO.NamespaceInfo.Create("a", Talretec.Filter.Namespace.DrawingML),
				Talretec.IO.NamespaceInfo.Create("r", Talretec.Filter.Namespace.Relationships),
				Talretec.IO.NamespaceInfo.Create("p", Talretec.Filter.Namespace.PresentationML)))
			{
				writer.StartElement("p", "presentationPr");
				writer.EndElement();
				writer.Flush();
			}
			Talretec.Util.PathUtil.SetCreationTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
			Talretec.Util.PathUtil.SetModifiedTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
		}

		private static void WriteViewProps(string pathName)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(pathName != null && pathName != "", Talretec.Base.Type.ErrorCode.InvalidArgument);
			#endregion

			using (Talretec.IO.XmlWriter writer = Talretec.IO.XmlWriter.Create(pathName,
				Talretec.IO.NamespaceInfo.Create("a", Talretec.Filter.Namespace.DrawingML),
				Talretec.IO.NamespaceInfo.Create("r", Talretec.Filter.Namespace.Relationships),
				Talretec.IO.NamespaceInfo.Create("p", Talretec.Filter.Namespace.PresentationML)))
			{
				writer.StartElement("p", "viewPr");
				writer.EndElement();
				writer.Flush();
			}
			Talretec.Util.PathUtil.SetCreationTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
			Talretec.Util.PathUtil.SetModifiedTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
		}

		private static void WriteTableStyles(string pathName)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(pathName != null && pathName != "", Talretec.Base.Type.ErrorCode.InvalidArgument);
			#endregion

			using (Talretec.IO.XmlWriter writer = Talretec.IO.XmlWriter.Create(pathName,
				Talretec.IO.NamespaceInfo.Create("a", Talretec.Filter.Namespace.DrawingML),
				Talretec.IO.NamespaceInfo.Create("r", Talretec.Filter.Namespace.Relationships),
				Talretec.IO.NamespaceInfo.Create("p", Talretec.Filter.Namespace.PresentationML)))
			{
				// The table style list names a fixed default style id and holds no styles.
				writer.StartElement("a", "tblStyleLst");
				writer.Attrib("def", "{5C22544A-7EE6-4342-B048-85BDC9FD1C3A}");
				writer.EndElement();
				writer.Flush();
			}
			Talretec.Util.PathUtil.SetCreationTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
			Talretec.Util.PathUtil.SetModifiedTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
		}

		/// <summary>
		/// Adds the slide's layout relationship first, and its theme override when it has one,
		/// before writing any content. The drawing writers called from WriteCommonSlide therefore
		/// add their relationships after these.
		/// </summary>
		private static void WriteSlide(string pathName, Talretec.Model.Presentation.Slide slide, Talretec.Filter.Drawing.Relationships rels, Talretec.Filter.Drawing.ImageSaveManager imageSaveManager, SaveManager<Talretec.Model.Presentation.Layout> slideLayoutSaveManager, SaveManager<Talretec.Model.Drawing.ThemeOverride> themeOverrideSaveManager, int dpi)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(pathName != null && pathName != "", Talretec.Base.Type.ErrorCode.InvalidArgument);
			Talretec.Base.Type.Debug.AssertThrow(rels != null, Talretec.Base.Type.ErrorCode.NullReference);
			Talretec.Base.Type.Debug.AssertThrow(slide != null, Talretec.Base.Type.ErrorCode.NullReference);
			// A slide without a layout is rejected, because the layout relationship is added
			// unconditionally for every slide.
			Talretec.Base.Type.Debug.AssertThrow(slide.Layout != null, Talretec.Base.Type.ErrorCode.NullReference);
			#endregion

			rels.Add(RelationshipType.SlideLayout, slide.Layout, SlideLayoutTargetCreator.Create(slideLayoutSaveManager));

			if (slide.ThemeOverride != null)
			{
				// The override target uses ../theme/ because slide parts sit in ppt/slides and
				// overrides are written into ppt/theme.
				rels.Add(RelationshipType.ThemeOverride, slide.ThemeOverride, ThemeOverrideTargetCreator.Create(themeOverrideSaveManager, "../theme/"));
			}

			using (Talretec.IO.XmlWriter writer = Talretec.IO.XmlWriter.Create(pathName,
				Talretec.IO.NamespaceInfo.Create("a", Talretec.Filter.Namespace.DrawingML),
				Talretec.IO.NamespaceInfo.Create("r", Talretec.Filter.Namespace.Relationships),
				Talretec.IO.NamespaceInfo.Create("p", Talretec.Filter.Namespace.PresentationML)))
			{
				writer.StartElement("p", "sld");

				WriteCommonSlide(writer, slide, rels, imageSaveManager, dpi);

				// An empty masterClrMapping inside clrMapOvr keeps the master's colour mapping for
				// this slide; layouts write the same element.
				writer.StartElement("p", "clrMapOvr");
				writer.StartElement("a", "masterClrMapping");
				writer.EndElement();
				writer.EndElement();

				writer.EndElement();
				writer.Flush();
			}
			Talretec.Util.PathUtil.SetCreationTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
			Talretec.Util.PathUtil.SetModifiedTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
		}

		/// <summary>
		/// Writes the cSld element shared by slides, masters and layouts: an optional name, an
		/// optional background, then the shapes through FormsWriter. The writer must already
		/// declare the p, r and a prefixes, which every caller's XmlWriter.Create does.
		/// </summary>
		private static void WriteCommonSlide(Talretec.IO.XmlWriter writer, Talretec.Model.Presentation.CommonSlide slide, Talretec.Filter.Drawing.Relationships rels, Talretec.Filter.Drawing.ImageSaveManager imageSaveManager, int dpi)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(writer != null, Talretec.Base.Type.ErrorCode.NullReference);
			Talretec.Base.Type.Debug.AssertThrow(writer.Contains("p") && writer.Contains("r") && writer.Contains("a"), Talretec.Base.Type.ErrorCode.InvalidOperation);
			Talretec.Base.Type.Debug.AssertThrow(slide != null, Talretec.Base.Type.ErrorCode.NullReference);
			#endregion

			writer.StartElement("p", "cSld");
			if (slide.Name != null)
			{
				writer.Attrib("name", slide.Name);
			}
			// The background takes one of two forms. With a Brush it writes bgPr holding the fill
			// and optional effects; otherwise a BrushRef becomes a bgRef style reference. When
			// both are null, the bg element holds at most the bwMode attribute.
			if (slide.Background != null)
			{
				writer.StartElement("p", "bg");
				if (slide.Background.BWMode != null)
				{
					writer.Attrib("bwMode", Talretec.Filter.Drawing.TypeConverter.ToString(slide.Background.BWMode.Value));
				}
				if (slide.Background.Brush != null)
				{
					writer.StartElement("p", "bgPr");
					if (slide.Background.ShadeToTitle != null)
					{
						writer.Attrib("shadeToTitle", Talretec.Filter.Drawing.TypeConverter.ToString(slide.Background.ShadeToTitle.Value));
					}
					// BrushWriter and EffectWriter receive rels and imageSaveManager, so an image
					// fill or effect can add its relationship and register the image for the media
					// step.
					Talretec.Filter.Drawing.BrushWriter brushWriter = Talretec.Filter.Drawing.BrushWriter.Create(writer, "a", "a", "r", rels, imageSaveManager);
					brushWriter.Write(slide.Background.Brush, dpi);
					if (slide.Background.Effects != null)
					{
						Talretec.Filter.Drawing.EffectWriter effectWriter = Talretec.Filter.Drawing.EffectWriter.Create(writer, "a", "r", rels, imageSaveManager);
						effectWriter.WriteEffects(slide.Background.Effects, dpi);
					}
					writer.EndElement();
				}
				else if (slide.Background.BrushRef != null)
				{
					Talretec.Filter.Drawing.StyleWriter.WriteStyleRef(writer, "p", "a", slide.Background.BrushRef, "bgRef");
				}
				writer.EndElement();
			}
			// Forms are written for every slide kind, after the background, using the same rels
			// and image manager.
			Talretec.Filter.Drawing.FormsWriter formsWriter = Talretec.Filter.Drawing.FormsWriter.Create(writer, "p", "a", "r", rels, imageSaveManager, dpi);
			formsWriter.Write(slide.Forms);
			writer.EndElement();
		}

		/// <summary>
		/// Writes one master part. Its theme relationship is added first; the layouts then get ids
		/// and relationships, which also registers each layout with slideLayoutSaveManager for the
		/// layout loop in Save.
		/// </summary>
		private static void WriteSlideMaster(string pathName, Talretec.Model.Presentation.SlideMaster slideMaster, Talretec.Filter.Drawing.Relationships rels, Talretec.Filter.Drawing.ImageSaveManager imageSaveManager, SaveManager<Talretec.Model.Presentation.Layout> slideLayoutSaveManager, SaveManager<Talretec.Model.Drawing.Theme> themeSaveManager, int masterCount, int dpi)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(pathName != null && pathName != "", Talretec.Base.Type.ErrorCode.InvalidArgument);
			Talretec.Base.Type.Debug.AssertThrow(rels != null, Talretec.Base.Type.ErrorCode.NullReference);
			Talretec.Base.Type.Debug.AssertThrow(slideMaster != null, Talretec.Base.Type.ErrorCode.NullReference);
			Talretec.Base.Type.Debug.AssertThrow(slideLayoutSaveManager != null, Talretec.Base.Type.ErrorCode.NullReference);
			Talretec.Base.Type.Debug.AssertThrow(themeSaveManager != null, Talretec.Base.Type.ErrorCode.NullReference);
			#endregion

			// The target uses ../theme/ because master parts sit in ppt/slideMasters.
			rels.Add(RelationshipType.Theme, slideMaster.Theme, ThemeTargetCreator.Create(themeSaveManager, "../theme/"));

			using (Talretec.IO.XmlWriter writer = Talretec.IO.XmlWriter.Create(pathName,
				Talretec.IO.NamespaceInfo.Create("a", Talretec.Filter.Namespace.DrawingML),
				Talretec.IO.NamespaceInfo.Create("r", Talretec.Filter.Namespace.Relationships),
				Talretec.IO.NamespaceInfo.Create("p", Talretec.Filter.Namespace.PresentationML)))
			{
				writer.StartElement("p", "sldMaster");

				WriteCommonSlide(writer, slideMaster, rels, imageSaveManager, dpi);

				// clrMap writes all twelve mapping entries, so ColorMap must hold a value for each
				// eColorSchemeType key read here.
				writer.StartElement("p", "clrMap");
				writer.Attrib("accent1", Talretec.Filter.Drawing.TypeConverter.ToString(slideMaster.ColorMap[Talretec.Model.Drawing.eColorSchemeType.accent1]));
				writer.Attrib("accent2", Talretec.Filter.Drawing.TypeConverter.ToString(slideMaster.ColorMap[Talretec.Model.Drawing.eColorSchemeType.accent2]));
				writer.Attrib("accent3", Talretec.Filter.Drawing.TypeConverter.ToString(slideMaster.ColorMap[Talretec.Model.Drawing.eColorSchemeType.accent3]));
				writer.Attrib("accent4", Talretec.Filter.Drawing.TypeConverter.ToString(slideMaster.ColorMap[Talretec.Model.Drawing.eColorSchemeType.accent4]));
				writer.Attrib("accent5", Talretec.Filter.Drawing.TypeConverter.ToString(slideMaster.ColorMap[Talretec.Model.Drawing.eColorSchemeType.accent5]));
				writer.Attrib("accent6", Talretec.Filter.Drawing.TypeConverter.ToString(slideMaster.ColorMap[Talretec.Model.Drawing.eColorSchemeType.accent6]));
				writer.Attrib("bg1", Talretec.Filter.Drawing.TypeConverter.ToString(slideMaster.ColorMap[Talretec.Model.Drawing.eColorSchemeType.bg1]));
				writer.Attrib("bg2", Talretec.Filter.Drawing.TypeConverter.ToString(slideMaster.ColorMap[Talretec.Model.Drawing.eColorSchemeType.bg2]));
				writer.Attrib("folHlink", Talretec.Filter.Drawing.TypeConverter.ToString(slideMaster.ColorMap[Talretec.Model.Drawing.eColorSchemeType.folHlink]));
				writer.Attrib("hlink", Talretec.Filter.Drawing.TypeConverter.ToString(slideMaster.ColorMap[Talretec.Model.Drawing.eColorSchemeType.hlink]));
				writer.Attrib("tx1", Talretec.Filter.Drawing.TypeConverter.ToString(slideMaster.ColorMap[Talretec.Model.Drawing.eColorSchemeType.tx1]));
				writer.Attrib("tx2", Talretec.Filter.Drawing.TypeConverter.ToString(slideMaster.ColorMap[Talretec.Model.Drawing.eColorSchemeType.tx2]));
				writer.EndElement();

				writer.StartElement("p", "sldLayoutIdLst");
				for (int i = 0; i < slideMaster.Layouts.Count; i++)
				{
					writer.StartElement("p", "sldLayoutId");
					// Layout ids depend on both the master count and the layout's index among the
					// layouts of all masters so far, which is the count registered before this one's
					// relationship is added below. This keeps them apart from each other and from
					// the master ids that ToMasterId gives in the presentation part.
					writer.Attrib("id", PresentationTypeConverter.ToLayoutId(masterCount, slideLayoutSaveManager.Collection.Count));
					writer.Attrib("r", "id", Talretec.Filter.Drawing.TypeConverter.ToRId(rels.Add(RelationshipType.SlideLayout, slideMaster.Layouts[i], SlideLayoutTargetCreator.Create(slideLayoutSaveManager))));
					writer.EndElement();
				}
				writer.EndElement();

				writer.EndElement();
				writer.Flush();
			}
			Talretec.Util.PathUtil.SetCreationTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
			Talretec.Util.PathUtil.SetModifiedTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
		}

		/// <summary>
		/// Writes one layout part. Unlike a master it writes no id list and no theme link, and Save
		/// adds the relationship back to its master after this method returns.
		/// </summary>
		private static void WriteLayout(string pathName, Talretec.Model.Presentation.Layout layout, Talretec.Filter.Drawing.Relationships rels, Talretec.Filter.Drawing.ImageSaveManager imageSaveManager, SaveManager<Talretec.Model.Presentation.Layout> slideLayoutSaveManager, int dpi)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(pathName != null && pathName != "", Talretec.Base.Type.ErrorCode.InvalidArgument);
			Talretec.Base.Type.Debug.AssertThrow(layout != null, Talretec.Base.Type.ErrorCode.NullReference);
			Talretec.Base.Type.Debug.AssertThrow(rels != null, Talretec.Base.Type.ErrorCode.NullReference);
			#endregion

			using (Talretec.IO.XmlWriter writer = Talretec.IO.XmlWriter.Create(pathName,
				Talretec.IO.NamespaceInfo.Create("a", Talretec.Filter.Namespace.DrawingML),
				Talretec.IO.NamespaceInfo.Create("r", Talretec.Filter.Namespace.Relationships),
				Talretec.IO.NamespaceInfo.Create("p", Talretec.Filter.Namespace.PresentationML)))
			{
				writer.StartElement("p", "sldLayout");
				// type is written only when the layout has one.
				if (layout.Type != null)
				{
					writer.Attrib("type", PresentationTypeConverter.ToString(layout.Type.Value));
				}

				WriteCommonSlide(writer, layout, rels, imageSaveManager, dpi);

				writer.StartElement("p", "clrMapOvr");
				writer.StartElement("a", "masterClrMapping");
				writer.EndElement();
				writer.EndElement();

				writer.EndElement();
				writer.Flush();
			}
			Talretec.Util.PathUtil.SetCreationTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
			Talretec.Util.PathUtil.SetModifiedTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
		}

		/// <summary>
		/// ThemeWriter writes the whole theme, root element included. Images in the theme add
		/// relationships to rels and register with imageSaveManager.
		/// </summary>
		private static void WriteTheme(string pathName, Talretec.Model.Drawing.Theme theme, Talretec.Filter.Drawing.Relationships rels, Talretec.Filter.Drawing.ImageSaveManager imageSaveManager, int dpi)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(pathName != null && pathName != "", Talretec.Base.Type.ErrorCode.InvalidArgument);
			Talretec.Base.Type.Debug.AssertThrow(theme != null, Talretec.Base.Type.ErrorCode.NullReference);
			#endregion

			using (Talretec.IO.XmlWriter writer = Talretec.IO.XmlWriter.Create(pathName,
				Talretec.IO.NamespaceInfo.Create("a", Talretec.Filter.Namespace.DrawingML),
				Talretec.IO.NamespaceInfo.Create("r", Talretec.Filter.Namespace.Relationships),
				Talretec.IO.NamespaceInfo.Create("p", Talretec.Filter.Namespace.PresentationML)))
			{
				Talretec.Filter.Drawing.ThemeWriter themeWriter = Talretec.Filter.Drawing.ThemeWriter.Create(writer, "a", "r", rels, imageSaveManager, dpi);
				themeWriter.Write(theme);
				writer.Flush();
			}
			Talretec.Util.PathUtil.SetCreationTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
			Talretec.Util.PathUtil.SetModifiedTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
		}

		/// <summary>
		/// Works like WriteTheme but calls WriteThemeOverride, for a part that Save places beside
		/// the themes in ppt/theme.
		/// </summary>
		private static void WriteThemeOverride(string pathName, Talretec.Model.Drawing.ThemeOverride themeOverride, Talretec.Filter.Drawing.Relationships rels, Talretec.Filter.Drawing.ImageSaveManager imageSaveManager, int dpi)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(pathName != null && pathName != "", Talretec.Base.Type.ErrorCode.InvalidArgument);
			Talretec.Base.Type.Debug.AssertThrow(themeOverride != null, Talretec.Base.Type.ErrorCode.NullReference);
			#endregion

			using (Talretec.IO.XmlWriter writer = Talretec.IO.XmlWriter.Create(pathName,
				Talretec.IO.NamespaceInfo.Create("a", Talretec.Filter.Namespace.DrawingML),
				Talretec.IO.NamespaceInfo.Create("r", Talretec.Filter.Namespace.Relationships),
				Talretec.IO.NamespaceInfo.Create("p", Talretec.Filter.Namespace.PresentationML)))
			{
				Talretec.Filter.Drawing.ThemeWriter themeWriter = Talretec.Filter.Drawing.ThemeWriter.Create(writer, "a", "r", rels, imageSaveManager, dpi);
				themeWriter.WriteThemeOverride(themeOverride);
				writer.Flush();
			}
			Talretec.Util.PathUtil.SetCreationTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
			Talretec.Util.PathUtil.SetModifiedTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
		}

		/// <summary>
		/// Writes [Content_Types].xml: one Override per recorded part, one Default per image
		/// extension, then fixed Defaults for rels and xml. Any part without its own Override
		/// therefore falls back by extension to the xml type.
		/// </summary>
		private void WriteContentTypes(string pathName, ContentTypes contentTypes)
		{
			#region Parameter
			Talretec.Base.Type.Debug.AssertThrow(pathName != null && pathName != "", Talretec.Base.Type.ErrorCode.InvalidArgument);
			Talretec.Base.Type.Debug.AssertThrow(contentTypes != null, Talretec.Base.Type.ErrorCode.NullReference);
			#endregion

			using (Talretec.IO.XmlWriter writer = Talretec.IO.XmlWriter.Create(pathName))
			{
				writer.StartElementUsingNamespace("Types", Namespace.ContentTypes);

				foreach (ContentTypes.Item item in contentTypes.Collection)
				{
					writer.StartElement("Override");
					writer.Attrib("PartName", item.PathName);
					writer.Attrib("ContentType", item.ContentType);
					writer.EndElement();
				}

				foreach (ContentTypes.ImageItem item in contentTypes.ImageCollection)
				{
					writer.StartElement("Default");
					writer.Attrib("Extension", item.Extension);
					writer.Attrib("ContentType", item.ContentType);
					writer.EndElement();
				}

				writer.StartElement("Default");
				writer.Attrib("Extension", "rels");
				writer.Attrib("ContentType", ContentType.Rels);
				writer.EndElement();

				writer.StartElement("Default");
				writer.Attrib("Extension", "xml");
				writer.Attrib("ContentType", ContentType.Xml);
				writer.EndElement();

				writer.EndElement();
				writer.Flush();
			}
			Talretec.Util.PathUtil.SetCreationTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
			Talretec.Util.PathUtil.SetModifiedTime(pathName, Talretec.Base.Type.Date.Create(1980, 1, 1));
		}
		#endregion
	}
}
