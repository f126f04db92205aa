/*
 * Builds an object for a markup element, resolving its type from the element's name and namespace
 * URI, and attaches child objects to it. A child goes straight into the value when the type
 * implements IList. Otherwise it goes into a collection property of the value, named by
 * CollectionName or else picked by GetDefaultCollection. The type, the collection flag and the
 * collection property are each found on first use and then kept.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;

namespace MelveLor.Forms.Internals
{
	internal abstract class BaseObjectBuilder : BuilderBase
	{
		private PropertyDescriptor		_collectionProp;
		private string					_collectionName;
		private bool					_isSet;
		private bool					_isCollection;
		private Type					_type;

		public BaseObjectBuilder(BuilderBase parent, MarkupElement element) : base(parent, element)
		{
		}

		/// <summary>
		/// A failed resolution leaves _type null, so the lookup runs again on the next call.
		/// </summary>
		protected virtual Type ElementType()
		{
			if (_type == null)
			{
				_type = InstanceFactory.ResolveType(Element.Name, Element.NamespaceURI);
			}
			return _type;
		}

		public override void AddChild(object child)
		{
			object parent = IsCollection ? Value : Collection.GetValue(Value);
			InstanceFactory.AddObjectToCollection(parent, child);
		}

		/// <summary>
		/// Returning true makes the parent's AddChild(MarkupElement) attach this builder's object
		/// to the parent.
		/// </summary>
		public override bool IsChild()
		{
			return true;
		}


		protected bool IsCollection
		{
			get
			{
				// An unresolved type counts as not a collection; the setter skips this check
				// entirely.
				if (!_isSet)
				{
					Type type = ElementType();
					if (type != null && typeof(IList).IsAssignableFrom(type))
					{
						_isCollection = true;
					}
					else
					{
						_isCollection = false;	// default to assuming that the access is direct for a particular property.
					}
					_isSet = true;
				}
				return _isCollection;
			}
			set
			{
				_isCollection = value;
				_isSet = true;
			}
		}

		protected PropertyDescriptor Collection
		{
			get
			{
				if (CollectionProp == null)
				{
					// A null result is not kept, so the search runs again on the next read.
					if (CollectionName == null)
					{
						CollectionProp = GetDefaultCollection();
					}
					else
					{
						CollectionProp = TypeDescriptor.GetProperties(ElementType())[CollectionName];
					}
				}
				return CollectionProp;
			}
		}
		public void SetProperty(object obj, string name, object val)
		{
			InstanceFactory.SetPropertyValue(obj, name, val);
		}

		protected void SetProperties(object obj, MarkupAttributeCollection attributes)
		{
			foreach (MarkupAttribute attribute in attributes)
			{
				SetProperty(obj, attribute.Name, attribute.Value);
			}
		}

		protected PropertyDescriptor CollectionProp
		{
			get
			{
				return _collectionProp;
			}
			set
			{
				_collectionProp = value;
			}
		}

		protected string CollectionName
		{
			get
			{
				return _collectionName;
			}
			set
			{
				_collectionName = value;
			}
		}

		/// <summary>
		/// Prefers a property named Controls, then the first property in TypeDescriptor order whose
		/// type implements IList; returns null if neither exists.
		/// </summary>
		protected virtual PropertyDescriptor GetDefaultCollection()
		{
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(ElementType());
			PropertyDescriptor childProp = null;
			childProp = properties["Controls"];
			if (childProp == null)
			{
				foreach (PropertyDescriptor prop in properties)
				{
					if (typeof(IList).IsAssignableFrom(prop.PropertyType))
					{
						childProp = prop;
						break;
					}
				}
			}
			return childProp;
		}
	}
}
