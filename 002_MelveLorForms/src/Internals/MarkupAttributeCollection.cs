/*
 * Typed list of an element's attributes that also carries element-level settings: a root flag, a
 * collection name, an ID, a default value and a resource. HasReferences records whether any
 * reference attribute was added.
 */
namespace MelveLor.Forms.Internals
{
	using System;

	internal class MarkupAttributeCollection : System.Collections.CollectionBase
	{
		#region Member variables
		bool					_root = false;
		string					_collection = null;
		string					_id = null;
		object					_default = null;
		object					_resource = null;
		#endregion

		#region Accessor methods
		/// <summary>
		/// Set only by the four-argument Add; attributes added through Add(MarkupAttribute), Insert
		/// or the indexer do not update it, and removing one never clears it.
		/// </summary>
		public bool HasReferences
		{
			get
			{
				return _hasReferences;
			}
		}

		public bool Root
		{
			get
			{
				return _root;
			}
			set
			{
				_root = value;
			}
		}

		public string Collection
		{
			get
			{
				return _collection;
			}
			set
			{
				_collection = value;
			}
		}

		public string ID
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		public object Default
		{
			get
			{
				return _default;
			}
			set
			{
				_default = value;
			}
		}

		public object Resource
		{
			get
			{
				return _resource;
			}
			set
			{
				_resource = value;
			}
		}
		#endregion

		bool					_hasReferences;

		public MarkupAttribute this[int index]
		{
			get
			{
				return ((MarkupAttribute)(this.List[index]));
			}
			set
			{
				this.List[index] = value;
			}
		}

		public int Add(MarkupAttribute value)
		{
			return this.List.Add(value);
		}

		public int Add(string name,  string namespaceURI, object val, bool isReference)
		{				
			if (isReference)
			{
				_hasReferences = true;
			}
			// The attribute is built here from its parts, so for attributes added this way the
			// reference flag and HasReferences always agree.
			return this.List.Add(new MarkupAttribute(name, namespaceURI, val, isReference));
		}

		public void Insert(int index, MarkupAttribute value)
		{
			this.List.Insert(index, value);
		}
	
		public int IndexOf(MarkupAttribute value)
		{
			return this.List.IndexOf(value);
		}
	
		public bool Contains(MarkupAttribute value)
		{
			return this.List.Contains(value);
		}
	
		public void Remove(MarkupAttribute value)
		{
			this.List.Remove(value);
		}
	
		public void CopyTo(MarkupAttribute[] array, int index)
		{
			this.List.CopyTo(array, index);
		}
	}
}
