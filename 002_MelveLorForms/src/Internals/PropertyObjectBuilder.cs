using System;
using System.ComponentModel;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Builder of a member element "Type.Property", e.g. &lt;VarOut.VWItem Name="Motor.Speed"/&gt;.
	/// Its object is the property's value on the parent's object: attributes set properties of
	/// that value, the element's text sets the property itself, and children are added to it when
	/// it is a list, or else become the property's value.
	/// </summary>
	internal class PropertyObjectBuilder : BaseObjectBuilder
	{
		private string _propertyName;
		private PropertyDescriptor _property;

		public PropertyObjectBuilder(BuilderBase parent, MarkupElement element, string propertyName) : base(parent, element)
		{
			_propertyName = propertyName;
		}

		private PropertyDescriptor Property
		{
			get
			{
				object owner = Parent.Value;
				if (_property == null && owner != null)
				{
					_property = InstanceFactory.ResolveProperties(owner, owner.GetType())[_propertyName];
				}
				return _property;
			}
		}

		protected override Type ElementType()
		{
			return Property == null ? null : Property.PropertyType;
		}

		protected override object Create()
		{
			if (Property == null)
			{
				return null;
			}
			object owner = Parent.Value;
			MarkupAttributeCollection attributes = Element.Attributes;
			if (attributes.Default != null)
			{
				InstanceFactory.SetPropertyValue(owner, _propertyName, attributes.Default);
			}
			object obj = Property.GetValue(owner);
			if (obj != null && attributes.Count > 0)
			{
				foreach (MarkupAttribute attribute in attributes)
				{
					if (!attribute.IsReference)
					{
						SetProperty(obj, attribute.Name, attribute.Value);
					}
				}
				// A structure such as Size is a copy, so it is written back.
				if (obj.GetType().IsValueType && !Property.IsReadOnly)
				{
					Property.SetValue(owner, obj);
				}
			}
			return obj;
		}

		/// <summary>
		/// The value belongs to the parent's object already; it is not added to a collection.
		/// </summary>
		public override bool IsChild()
		{
			return false;
		}

		public override void AddChild(object child)
		{
			if (Property == null)
			{
				return;
			}
			if (IsCollection && Value != null)
			{
				InstanceFactory.AddObjectToCollection(Value, child);
			}
			else if (!Property.IsReadOnly)
			{
				Property.SetValue(Parent.Value, child);
				Value = child;
			}
		}
	}
}
