/*
 * Read-only record of one parsed markup element: name, namespace URI, nesting depth and
 * attributes, from which InstanceFactory chooses a builder and resolves a type.
 */
namespace MelveLor.Forms.Internals
{
	internal class MarkupElement
	{
		#region Member variables
		private string _name;
		private string _namespaceURI;
		private int _depth;
		/// <summary>
		/// Only the reference is fixed; the collection itself stays mutable.
		/// </summary>
		private MarkupAttributeCollection _attributes;
		#endregion
		
		public MarkupElement(string name, string namespaceURI, int depth, MarkupAttributeCollection attributes)
		{
			_name = name;
			_namespaceURI = namespaceURI;
			_depth = depth;
			_attributes = attributes;
		}

		#region Accessor methods
		public string Name
		{
			get
			{
				return _name;
			}
		}

		public string NamespaceURI
		{
			get
			{
				return _namespaceURI;
			}
		}

		public int Depth
		{
			get
			{
				return _depth;
			}
		}
		
		public MarkupAttributeCollection Attributes
		{
			get
			{
				return _attributes;
			}
		}
		#endregion


	}
}
