namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Builder of the element "type" in the builder namespace: its value is the type whose
	/// assembly-qualified name is the element's text, e.g.
	/// &lt;wfml:type&gt;System.String&lt;/wfml:type&gt;.
	/// </summary>
	internal class TypeBuilder : BuilderBase
	{
		public TypeBuilder(BuilderBase parent, MarkupElement element) : base(parent, element)
		{
		}

		protected override object Create()
		{
			object name = Element.Attributes.Default;
			return name == null ? null : InstanceFactory.LookupType(name.ToString());
		}

		public override bool IsChild()
		{
			return true;
		}
	}
}
