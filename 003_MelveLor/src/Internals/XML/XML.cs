using System.Xml;

namespace MelveLor.Internals.XML
{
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
