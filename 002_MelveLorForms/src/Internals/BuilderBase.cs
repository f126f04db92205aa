/*
 * Base of the builder tree: each builder pairs a markup element with the object it yields and a
 * link to its parent builder. AddChild(MarkupElement) asks InstanceFactory for a child builder and
 * creates the child's object by reading its Value. It hands that object to this builder's
 * AddChild(object) when the child builder says it is a child. The base Create, AddChild(object),
 * HandleEndTag and IsChild return null or false, or do nothing.
 */
using System.ComponentModel.Design;

namespace MelveLor.Forms.Internals
{
	internal class BuilderBase
	{
		#region Member variables
		private BuilderBase _parent;
		private MarkupElement _element;
		private object _object;
		#endregion

		public BuilderBase(BuilderBase parent, MarkupElement element)
		{
			Element = element;
			Parent = parent;
		}

		#region Accessor methods
		public BuilderBase Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
			}
		}

		public MarkupElement Element
		{
			get
			{
				return _element;
			}
			set
			{
				_element = value;
			}
		}

		public object Value
		{
			get
			{
				// Created lazily on first read; while Create returns null, it is called again on
				// each read.
				if (_object == null)
				{
					_object = Create();
				}
				return _object;
			}
			set
			{
				_object = value;
			}
		}
		#endregion

		#region Public interface
		protected virtual object Create()
		{
			return null;
		}
		public virtual void AddChild(object child)
		{
		}

		public virtual void HandleEndTag()
		{
		}

		public virtual bool IsChild()
		{
			return false;
		}

		protected virtual BuilderBase GetBuilder(MarkupElement element)
		{
			return InstanceFactory.GetBuilder(this, element);
		}
		#endregion

		public virtual BuilderBase AddChild(MarkupElement element)
		{
			BuilderBase builder = GetBuilder(element);
			object obj = builder.Value;
			if (builder.IsChild() && obj != null)
			{
				// if a parent's default collection is specified, the child should this it add itself.
				AddChild(obj);
			}
			return builder;
		}

		public virtual BuilderBase AddChildObject(object child, MarkupElement element)
		{
			// The existing object is wrapped rather than created, and its attributes are applied
			// before it is attached to this builder.
			BuilderBase builder = new ObjectBuilder(this, element);
			builder.Value = child;
			foreach (MarkupAttribute attribute in element.Attributes)
			{
				InstanceFactory.SetPropertyValue(builder.Value, attribute.Name, attribute.Value);
			}
			if (child != null)
			{
				// if a parent's default collection is specified, the child should this it add itself.
				AddChild(child);
			}
			return builder;
		}
	}
}
