using System.Collections;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Builder of a member element "method.Name": at its end tag the method is called on the
	/// parent's object with the objects of the child elements as arguments, e.g.
	/// &lt;method.SetBounds&gt;&lt;Int32&gt;0&lt;/Int32&gt;...&lt;/method.SetBounds&gt;. Its value is the return value.
	/// </summary>
	internal class MethodBuilder : BuilderBase
	{
		private string _methodName;
		private ArrayList _arguments = new ArrayList();

		public MethodBuilder(BuilderBase parent, MarkupElement element, string methodName) : base(parent, element)
		{
			_methodName = methodName;
		}

		public override void AddChild(object child)
		{
			_arguments.Add(child);
		}

		public override void HandleEndTag()
		{
			object owner = Parent.Value;
			if (owner != null)
			{
				Value = InstanceFactory.CallMethod(owner, owner.GetType(), _methodName, _arguments.ToArray());
			}
		}
	}
}
