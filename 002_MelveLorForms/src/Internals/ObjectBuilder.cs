using System;
using System.ComponentModel;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Builder of an element that names a type, e.g. &lt;VarOut Name="varOut1" Location="8, 8"/&gt;.
	/// The object is created, registered under its ID and initialized between BeginInit and the end
	/// tag; its attributes are its property values and its children go into its collection.
	/// </summary>
	internal class ObjectBuilder : BaseObjectBuilder
	{
		public ObjectBuilder(BuilderBase parent, MarkupElement element) : base(parent, element)
		{
			CollectionName = element.Attributes.Collection;
		}

		/// <summary>
		/// A type without a default constructor, or a value type, is built from the element's
		/// default value (its text), e.g. &lt;Int32&gt;5&lt;/Int32&gt;; any other type gets its default
		/// property set from that text. An unresolved type gives no object.
		/// </summary>
		protected override object Create()
		{
			Type type = ElementType();
			if (type == null)
			{
				return null;
			}
			MarkupAttributeCollection attributes = Element.Attributes;
			object obj;
			bool fromArgument = attributes.Default != null && (type.IsValueType || type.GetConstructor(Type.EmptyTypes) == null);
			if (fromArgument)
			{
				obj = InstanceFactory.CreateInstanceFromArgument(type, attributes.Default);
			}
			else
			{
				obj = InstanceFactory.CreateInstance(type, attributes.ID == null ? string.Empty : attributes.ID);
			}
			if (obj != null)
			{
				if (attributes.ID != null)
				{
					InstanceFactory.AddReference(attributes.ID, obj);
				}
				if (InstanceFactory.CallEndInit && obj is ISupportInitialize)
				{
					((ISupportInitialize)obj).BeginInit();
				}
				if (!fromArgument && attributes.Default != null)
				{
					InstanceFactory.SetDefaultPropertyValue(obj, attributes.Default.ToString());
				}
				// References are set by the loader once every object exists.
				foreach (MarkupAttribute attribute in attributes)
				{
					if (!attribute.IsReference)
					{
						SetProperty(obj, attribute.Name, attribute.Value);
					}
				}
			}
			return obj;
		}

		public override void HandleEndTag()
		{
			ISupportInitialize init = Value as ISupportInitialize;
			if (InstanceFactory.CallEndInit && init != null)
			{
				init.EndInit();
			}
		}
	}
}
