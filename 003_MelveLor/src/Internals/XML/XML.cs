using System.Collections.Specialized;
using System.Xml;

namespace MelveLor.Internals.XML
{
	/// <summary>
	/// Result of XMLTools.ChangeXMLContent
	/// </summary>
	internal enum ChangeContentErrors
	{
		Succeeded,
		SourceFileNotFound,
		TargetNotCreated,
		WriteError
	}

	interface IAttributeHandler
	{
		/// <summary>
		/// This method have to write the attributes of the current
		/// element.
		/// </summary>
		/// <param name="reader">Pointed to the element</param>
		/// <param name="writer">To write data</param>
		/// <param name="attributes">The attributes of the element</param>
		void HandleAttributes(XmlTextReader reader,
			XmlTextWriter writer, NameValueCollection attributes);
	}

	interface IElementHandler 
	{
		/// <summary>
		/// This method have to handle all tasks for
		/// the current read element.
		/// </summary>
		/// <param name="reader">Pointed to the element to write</param>
		/// <param name="writer">To write data</param>
        /// <param name="strElementName">Name of the element</param>
        void HandleElement(XmlTextReader reader, 
			XmlTextWriter writer, string strElementName);
	}

    /// <summary>
    /// Writes all elements unchanged
    /// </summary>
    internal class DefaultElementHandler : IElementHandler 
    {
        #region IElementHandler Members

        /// <summary>
        /// Only the start tag is written; attributes, content and the end tag are left to the
        /// caller.
        /// </summary>
        public void HandleElement(XmlTextReader reader, XmlTextWriter writer, string strElementName)
        {
            writer.WriteStartElement(strElementName);
        }

        #endregion
    }
}
