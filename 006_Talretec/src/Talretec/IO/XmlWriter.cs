/*
 * Wraps System.Xml.XmlWriter to write an indented XML file whose namespaces are fixed up front as
 * prefix/URI pairs. NamespaceInfo carries one such pair, and the constructor copies every pair
 * into a prefix-to-URI map. The first element started, through any overload, also writes an
 * xmlns:prefix declaration for every registered pair. Prefixed elements and attributes later look
 * up their URI in that map. Attrib carries an optional prefix, a name and a value, and each
 * StartElement overload passes every Attrib to the three-argument Attrib method. A caller creates
 * the writer, nests StartElement/EndElement pairs, then flushes or disposes to finish the file.
 */
using System;
using System.Xml;
using Talretec.Base.Type;
using Talretec.Model.Drawing;

namespace Talretec.IO
{
	#region ===========================   NamespaceInfo   =========================

	/// <summary>
	/// XML 작성시 작성되는 namespace 정보를 저장하는 Class입니다.
	/// </summary>
	public sealed class NamespaceInfo
	{
		private readonly string prefix;
		private readonly string val;


		/// <summary>
		/// The prefix must be non-empty because it becomes the xmlns:prefix declaration name; the
		/// URI only has to be non-null.
		/// </summary>
		private NamespaceInfo(string prefix, string value)
		{
			Debug.AssertThrow((prefix != null && prefix != ""), ErrorCode.Argument);
			Debug.AssertThrow((value != null), ErrorCode.Null);

			this.prefix = prefix;
			this.val = value;
		}

		public static NamespaceInfo Create(string prefix, string value)
		{
			return (new NamespaceInfo(prefix, value));
		}

		public string Prefix
		{
			get { return this.prefix; }
		}

		public string Value
		{
			get { return this.val; }
		} 
	}

	#endregion	// NamespaceInfo





	#region =============================   Attrib   ==============================

	/// <summary>
	/// XML 작성시 작성되는 Attribute 정보를 저장하는 Class입니다.
	/// </summary>
	public sealed class Attrib
	{
		private readonly string prefix;
		private readonly string name;
		private readonly string val;


		/// <summary>
		/// Unlike the name, the prefix may be null, and a null prefix makes XmlWriter.Attrib write
		/// the attribute without a namespace.
		/// </summary>
		private Attrib(string prefix, string name, string value)
		{
			Debug.AssertThrow((name != null && name != ""), ErrorCode.Argument);
			Debug.AssertThrow((value != null), ErrorCode.Null);

			this.prefix = prefix;
			this.name = name;
			this.val = value;
		}

		public static Attrib Create(string prefix, string name, string value)
		{
			return (new Attrib(prefix, name, value));
		}

		/// <summary>
		/// Shorthand for an unqualified attribute, with the prefix left null.
		/// </summary>
		public static Attrib Create(string name, string value)
		{
			return (new Attrib(null, name, value));
		}

		public string Prefix
		{
			get { return this.prefix; }
		}

		public string Name
		{
			get { return this.name; }
		}

		public string Value
		{
			get { return this.val; }
		}
	}

	#endregion	// Attrib





	#region ============================   XmlWriter   ============================

	public sealed class XmlWriter : IDisposable
	{
		#region Members

		private readonly System.Xml.XmlWriter writer;
		/// <summary>
		/// Prefix-to-URI map, filled only in the constructor. Contains, the prefixed StartElement
		/// and the prefixed Attrib all read from it.
		/// </summary>
		private readonly Map<string, string> namespaces = Map<string, string>.Create();
		#endregion




		#region Special Member Function

		private XmlWriter(string pathName, params NamespaceInfo[] namespaceInfos)
		{
			Debug.AssertThrow((pathName != null && pathName != ""), ErrorCode.Unknown);

			// Set before any element is written, so whichever element comes first carries all the
			// namespace declarations.
			this.IsFirstElement = true;

			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			// Each nesting level is indented by four spaces in the output.
			settings.IndentChars="    ";
			this.writer = System.Xml.XmlWriter.Create(pathName, settings);
			Debug.AssertThrow((this.writer != null), ErrorCode.Resource);

			// Each entry in the params array must be non-null. Passing a null array itself makes
			// the foreach throw.
			foreach (NamespaceInfo info in namespaceInfos)
			{
				Debug.AssertThrow((info != null), ErrorCode.Argument);
				this.Namespaces[info.Prefix] = info.Value;
			}
		}

		public static XmlWriter Create(string pathName, params NamespaceInfo[] namespaceInfos)
		{
			return (new XmlWriter(pathName, namespaceInfos));
		}

		#endregion




		#region Member Function		

		/// <summary>
		/// Disposing the wrapped writer ends its output; nothing else is released here.
		/// </summary>
		public void Dispose()
		{
			this.Writer.Dispose();
		}

		/// <summary>
		/// Reports only prefixes registered at construction.
		/// </summary>
		public bool Contains(string prefix)
		{
			return this.Namespaces.ContainsKey(prefix);
		}
		/// <summary>
		/// Element와 Attribute를 작성하고 starting tag를 작성합니다.
		/// </summary>
		/// <param name="prefix">Element의 prefix</param>
		/// <param name="elementName">Element의 이름</param>
		/// <param name="attribs">Attribute에 해당하는 Attrib배열</param>
		public void StartElement(string prefix, string elementName, params Attrib[] attribs)
		{
			Debug.AssertThrow((prefix != null && prefix != ""), ErrorCode.Argument);
			Debug.AssertThrow((elementName != null && elementName != ""), ErrorCode.Argument);

			// Only the root gets its own prefix written explicitly, so later elements can resolve
			// their prefixes from these declarations.
			if (true == this.IsFirstElement)
			{
				this.Writer.WriteStartElement(prefix, elementName, this.Namespaces[prefix]);

				// Declares every registered pair on the root, including the root's own prefix
				// again with the same URI.
				foreach (MapPair<string, string> pair in this.namespaces)
				{
					this.Writer.WriteAttributeString("xmlns", pair.Key, null, pair.Value);
				}

				this.IsFirstElement = false;
			}
			else
			{
				// No prefix is passed here; System.Xml finds the prefix bound to this URI among
				// the declarations in scope, which the root provided.
				this.Writer.WriteStartElement(elementName, this.Namespaces[prefix]);
			}

			// Attributes are written after the element and any declarations, while the start tag
			// is still open.
			foreach (Attrib attrib in attribs)
			{
				Debug.AssertThrow((attrib != null), ErrorCode.Null);
				Attrib(attrib.Prefix, attrib.Name, attrib.Value);
			}
		}

		/// <summary>
		/// Element와 Attribute를 작성하고 starting tag를 작성합니다.
		/// </summary>
		/// <param name="elementName">Element의 이름</param>
		/// <param name="attribs">Attribute에 해당하는 Attrib배열</param>
		public void StartElement(string elementName, params Attrib[] attribs)
		{
			Debug.AssertThrow((elementName != null && elementName != ""), ErrorCode.Argument);

			// Writes an element in no namespace, even when it is the root that carries the
			// declarations.
			this.Writer.WriteStartElement(elementName);

			if (true == this.IsFirstElement)
			{
				foreach (MapPair<string, string> pair in this.Namespaces)
				{
					this.Writer.WriteAttributeString("xmlns", pair.Key, null, pair.Value);
				}

				this.IsFirstElement = false;
			}

			foreach (Attrib attrib in attribs)
			{
				Debug.AssertThrow((attrib != null), ErrorCode.Null);
				Attrib(attrib.Prefix, attrib.Name, attrib.Value);
			}
		}

		/// <summary>
		/// Takes the namespace URI directly instead of looking it up by prefix, so the URI need not
		/// be registered.
		/// </summary>
		public void StartElementUsingNamespace(string elementName, string ns, params Attrib[] attribs)
		{
			Debug.AssertThrow((elementName != null && elementName != ""), ErrorCode.Argument);
			Debug.AssertThrow((ns != null && ns != ""), ErrorCode.Argument);

			this.Writer.WriteStartElement(elementName, ns);

			if (true == this.IsFirstElement)
			{
				foreach (MapPair<string, string> pair in this.Namespaces)
				{
					this.Writer.WriteAttributeString("xmlns", pair.Key, null, pair.Value);
				}

				this.IsFirstElement = false;
			}

			foreach (Attrib attrib in attribs)
			{
				Debug.AssertThrow((attrib != null), ErrorCode.Null);
				Attrib(attrib.Prefix, attrib.Name, attrib.Value);
			}
		}

		/// <summary>
		/// 마지막 Start tag가 가지고 있는 element를 종료 합니다.
		/// </summary>
		public void EndElement()
		{
			this.Writer.WriteEndElement();
		}

		/// <summary>
		/// 작성중인 Start tag에 속성을 추가합니다.
		/// </summary>
		/// <param name="name">Attribute의 이름</param>
		/// <param name="value">Attribute의 값</param>
		public void Attrib(string name, string value)
		{
			Debug.AssertThrow((name != null), ErrorCode.Null);
			Debug.AssertThrow((value != null), ErrorCode.Null);

			// Writes an unqualified attribute with no prefix lookup.
			this.Writer.WriteAttributeString(name, value);
		}

		/// <summary>
		/// 작성중인 Start tag에 속성을 추가합니다.
		/// </summary>
		/// <param name="prefix">Attribute의 Prefix</param>
		/// <param name="name">Attribute의 이름</param>
		/// <param name="value">Attribute의 값</param>
		public void Attrib(string prefix, string name, string value)
		{
			Debug.AssertThrow((name != null), ErrorCode.Null);
			Debug.AssertThrow((value != null), ErrorCode.Null);

			// A null prefix skips the map lookup; otherwise the URI is taken from the map and
			// System.Xml picks the matching in-scope prefix.
			if (null == prefix)
			{
				this.Writer.WriteAttributeString(name, value);
			}
			else
			{
				this.Writer.WriteAttributeString(name, this.Namespaces[prefix], value);
			}
		}

		public void Flush()
		{
			this.Writer.Flush();
		}

		private System.Xml.XmlWriter Writer
		{
			get { return this.writer; }
		}

		private Map<string, string> Namespaces
		{
			get { return this.namespaces; }
		}

		/// <summary>
		/// Starts true in the constructor and is cleared by the first StartElement call of any
		/// overload.
		/// </summary>
		private bool IsFirstElement
		{
			get; set;
		}
		#endregion
	}

	#endregion	// XmlWriter
}
