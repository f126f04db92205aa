using System.Collections.Specialized;
using System.Xml;

namespace MelveLor.Internals.XML
{
	/// <summary>The helper class used to insert attributes in unknown nodes</summary>
	internal class DefaultAttributeHandler : IAttributeHandler
	{
		#region IAttributeHandler Members

		/// <summary>This method is called every time a subnode has no wildcard
		/// attribute handler. On this occurence, the default attribute handler
		/// is used.</summary>
		/// <param name="reader">the reader</param>
		/// <param name="writer">the writer</param>
		/// <param name="attributes">thr attributes</param>
		public void HandleAttributes(XmlTextReader reader, XmlTextWriter writer, NameValueCollection attributes)
		{
			// Every name in the collection is written back unchanged onto the current element, so
			// this handler is meant to run while the writer is positioned inside a start tag.
			foreach (string strAttName in attributes)
			{
				// For a name holding several values, the NameValueCollection indexer returns them
				// joined by commas in a single attribute.
				writer.WriteAttributeString(strAttName, attributes[strAttName]);
			}
		}

		#endregion
	}
}
