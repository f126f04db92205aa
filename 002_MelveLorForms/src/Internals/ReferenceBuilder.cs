namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Builder of the element "var" in the builder namespace: its value is the object registered
	/// under its id, e.g. &lt;wfml:var id="cmdOK"/&gt;, which joins the parent like a new object.
	/// </summary>
	internal class ReferenceBuilder : BuilderBase
	{
		public ReferenceBuilder(BuilderBase parent, MarkupElement element) : base(parent, element)
		{
		}

		protected override object Create()
		{
			return InstanceFactory.LookupReference(Element.Attributes.ID);
		}

		public override bool IsChild()
		{
			return true;
		}
	}
}
