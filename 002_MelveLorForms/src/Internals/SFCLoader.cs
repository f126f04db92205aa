using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Reads a SmartForm content file (.sfc, XML) and builds the objects it describes through the
	/// builders of InstanceFactory. The document element is the form; every element below it is an
	/// object ("VarOut"), a property of its parent ("VarOut.VWItem") or a method call on its parent
	/// ("method.Name"). Elements without a namespace name types of the MelveLor.Forms assembly,
	/// System.Windows.Forms, System.Drawing and System; the builder namespace holds "var" (a reference
	/// to an object by ID), "type" and the attributes id, collection, default and resource.
	/// </summary>
	internal class SFCLoader
	{
		/// <summary>
		/// Namespace of the builder's own elements and attributes.
		/// </summary>
		internal const string BuilderNamespace = "http://www.torrerel.com/DTD/WFML";

		/// <summary>
		/// CLR namespaces searched, in this order, for the types named by elements of the
		/// document's own namespace.
		/// </summary>
		private static readonly string[] m_TypeNamespaces = new string[]
		{
			"MelveLor.Forms",
			"MelveLor.Forms.Alarm",
			"MelveLor.Forms.Trend",
			"MelveLor.Forms.Recipe",
			"MelveLor.Forms.UserManagement",
			"MelveLor.Forms.LanguageSwitching",
			"MelveLor.Forms.Printing",
			"MelveLor.Forms.Printing.Commands",
			"MelveLor.Forms.Printing.Alarm",
			"MelveLor.Forms.Printing.Recipe",
			"MelveLor.Forms.Commands",
			"MelveLor.Commands",
			"MelveLor.Alarm.Commands",
			"MelveLor.Recipe.Commands",
			"MelveLor.UserManagement.Commands",
			"MelveLor.LanguageSwitching.Commands",
			"System.Windows.Forms",
			"System.Drawing",
			"System"
		};

		/// <summary>
		/// The object that the document element stands for; null lets the loader create it.
		/// </summary>
		private Control m_Instance = null;

		/// <summary>
		/// Builders whose elements carry references; they are resolved once every object exists.
		/// </summary>
		private BuilderBaseCollection m_ReferringBuilders = new BuilderBaseCollection();

		/// <summary>
		/// Load creates the object of the document element, e.g. a SmartForm or a PrinterForm.
		/// </summary>
		public SFCLoader()
		{
		}

		/// <summary>
		/// Load fills the given object with the content of the file.
		/// </summary>
		public SFCLoader(Control instance)
		{
			m_Instance = instance;
		}

		public object Load(string fileName)
		{
			return Load(fileName, null);
		}

		/// <summary>
		/// With a designer host, components are created and named by the host. Returns the object
		/// of the document element.
		/// </summary>
		public object Load(string fileName, IDesignerHost host)
		{
			XmlDocument document = new XmlDocument();
			document.Load(fileName);
			XmlElement xmlRoot = document.DocumentElement;

			InstanceFactory.AddMapping(xmlRoot.NamespaceURI, m_TypeNamespaces);
			// IDs of earlier loads must not resolve, or CreateInstance would reuse their objects.
			InstanceFactory.ClearLocals();
			InstanceFactory.SetDesignerHost(host);
			m_ReferringBuilders.Clear();
			try
			{
				MarkupElement root = CreateElement(xmlRoot, 0);
				root.Attributes.Root = true;
				InstanceFactory.Resources = LoadResources(root.Attributes.Resource as string, fileName);

				BuilderBase documentBuilder = new BuilderBase(null, null);
				BuilderBase builder;
				if (m_Instance != null)
				{
					if (root.Attributes.ID != null)
					{
						InstanceFactory.AddReference(root.Attributes.ID, m_Instance);
					}
					if (InstanceFactory.CallEndInit && m_Instance is ISupportInitialize)
					{
						((ISupportInitialize)m_Instance).BeginInit();
					}
					builder = documentBuilder.AddChildObject(m_Instance, root);
				}
				else
				{
					builder = documentBuilder.AddChild(root);
					if (builder.Value == null)
					{
						throw new TypeLoadException("SFC: unknown type '" + root.Name + "' in " + fileName);
					}
				}
				Build(builder, xmlRoot);

				foreach (BuilderBase referring in m_ReferringBuilders)
				{
					SetReferences(referring);
				}
				return builder.Value;
			}
			finally
			{
				InstanceFactory.SetDesignerHost(null);
				InstanceFactory.Resources = null;
				m_ReferringBuilders.Clear();
			}
		}

		/// <summary>
		/// Builds the children of an element with the element's builder, then closes it.
		/// </summary>
		private void Build(BuilderBase builder, XmlElement xmlElement)
		{
			if (builder.Element.Attributes.HasReferences)
			{
				m_ReferringBuilders.Add(builder);
			}
			foreach (XmlNode node in xmlElement.ChildNodes)
			{
				XmlElement xmlChild = node as XmlElement;
				if (xmlChild != null)
				{
					Build(builder.AddChild(CreateElement(xmlChild, builder.Element.Depth + 1)), xmlChild);
				}
			}
			builder.HandleEndTag();
		}

		/// <summary>
		/// Attributes in the builder namespace other than the keywords are references: the value
		/// is the ID of the object that the property gets. An unknown ID leaves the property as it
		/// is.
		/// </summary>
		private static void SetReferences(BuilderBase builder)
		{
			foreach (MarkupAttribute attribute in builder.Element.Attributes)
			{
				if (attribute.IsReference)
				{
					object obj = InstanceFactory.LookupReference(attribute.Value as string);
					if (obj != null)
					{
						InstanceFactory.SetPropertyValue(builder.Value, attribute.Name, obj);
					}
				}
			}
		}

		private static MarkupElement CreateElement(XmlElement xmlElement, int depth)
		{
			MarkupAttributeCollection attributes = new MarkupAttributeCollection();
			bool builderElement = xmlElement.NamespaceURI == BuilderNamespace;
			foreach (XmlAttribute xmlAttribute in xmlElement.Attributes)
			{
				if (xmlAttribute.NamespaceURI == "http://www.w3.org/2000/xmlns/")
				{
					continue;
				}
				// On the builder's own elements, attributes without a prefix are keywords too.
				if (xmlAttribute.NamespaceURI == BuilderNamespace || (builderElement && xmlAttribute.NamespaceURI.Length == 0))
				{
					switch (xmlAttribute.LocalName)
					{
						case "id":
							attributes.ID = xmlAttribute.Value;
							break;
						case "collection":
							attributes.Collection = xmlAttribute.Value;
							break;
						case "default":
							attributes.Default = xmlAttribute.Value;
							break;
						case "resource":
							attributes.Resource = xmlAttribute.Value;
							break;
						default:
							attributes.Add(xmlAttribute.LocalName, xmlAttribute.NamespaceURI, xmlAttribute.Value, true);
							break;
					}
				}
				else
				{
					attributes.Add(xmlAttribute.LocalName, xmlAttribute.NamespaceURI, xmlAttribute.Value, false);
				}
			}
			// A control or component is known by its name unless an ID is given; the Name of a
			// command is the variable it works on, so commands naming one variable stay apart.
			if (attributes.ID == null && xmlElement.HasAttribute("Name")
				&& typeof(IComponent).IsAssignableFrom(InstanceFactory.ResolveType(xmlElement.LocalName, xmlElement.NamespaceURI)))
			{
				attributes.ID = xmlElement.GetAttribute("Name");
			}
			// The text of an element without child elements is its default value, e.g.
			// <VarOut.Text>0.0</VarOut.Text> or <Int32>5</Int32>.
			if (attributes.Default == null && !HasChildElements(xmlElement) && xmlElement.InnerText.Length > 0)
			{
				attributes.Default = xmlElement.InnerText;
			}
			return new MarkupElement(xmlElement.LocalName, xmlElement.NamespaceURI, depth, attributes);
		}

		private static bool HasChildElements(XmlElement xmlElement)
		{
			foreach (XmlNode node in xmlElement.ChildNodes)
			{
				if (node is XmlElement)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reads the resource file named by the document element (.resx or .resources, relative to
		/// the content file); values "@SFCRes:name" take their entries.
		/// </summary>
		private static Hashtable LoadResources(string resourceFile, string fileName)
		{
			if (string.IsNullOrEmpty(resourceFile))
			{
				return null;
			}
			string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
			string path = Path.Combine(folder, resourceFile);
			Hashtable resources = new Hashtable();
			IResourceReader reader;
			if (path.EndsWith(".resx", StringComparison.OrdinalIgnoreCase))
			{
				ResXResourceReader resxReader = new ResXResourceReader(path);
				resxReader.BasePath = folder;
				reader = resxReader;
			}
			else
			{
				reader = new ResourceReader(path);
			}
			using (reader)
			{
				foreach (DictionaryEntry entry in reader)
				{
					resources[entry.Key] = entry.Value;
				}
			}
			return resources;
		}
	}
}
