/*
 * Holds one parsed markup attribute: its name, namespace URI and value, and whether it is a
 * reference.
 */
namespace MelveLor.Forms.Internals
{
	internal class MarkupAttribute
	{	
		#region Member variables
		private string _name;
		private string _namespace;
		/// <summary>
		/// Typed as object rather than string, so consumers branch on its runtime type; for example
		/// SetPropertyValue chooses between assignment and conversion by it.
		/// </summary>
		private object _value;
		private bool _isReference = false;
		#endregion
		
		public MarkupAttribute(){}

		public MarkupAttribute(string name,  string namespaceURI, object val, bool isReference)
		{
			_name = name;
			_namespace = namespaceURI;
			_value = val;
			_isReference = isReference;
		}

		#region Accessor methods
		public string  Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public string NamespaceURI
		{
			get
			{
				return _namespace;
			}
			set
			{
				_namespace = value;
			}
		}

		public object Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		public bool IsReference
		{
			get
			{
				return _isReference;
			}
			set
			{
				_isReference = value;
			}
		}
		#endregion
	}


}
