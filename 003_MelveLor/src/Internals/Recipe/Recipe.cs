using System;
using System.Collections.Specialized;
using System.Xml;
using MelveLor.Internals.XML;

namespace MelveLor.Internals.Recipe
{
    /// <summary>
    /// Handles all Names to change.
    /// </summary>
    internal class RecipeNameHandler: IElementHandler 
    {
        /// <summary>
        /// Old name to change
        /// </summary>
        private string m_strOld;

        /// <summary>
        /// New name to insert
        /// </summary>
        private string m_strNew;

        /// <summary>
        /// Name of recipe was changed, handles all other calls
        /// in the default manner.
        /// </summary>
        private bool m_bReady = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="strOldName">Name to change</param>
        /// <param name="strNewName">New Name to use</param>
        internal RecipeNameHandler(string strOldName, string strNewName)
        {
            m_strOld = strOldName;
            m_strNew = strNewName;
        }

        #region IElementHandler Members

        /// <summary>
        /// This method have to handle all tasks for
        /// the current read element.
        /// </summary>
        /// <param name="reader">Pointed to the element to write</param>
        /// <param name="writer">To write data</param>
        /// <param name="strElementName">Name of the element</param>
        public void HandleElement(XmlTextReader reader, XmlTextWriter writer, string strElementName)
        {
            if ( !m_bReady )
            {
                // Only the first element whose name matches exactly (ordinal comparison) is
                // renamed; later matches keep their name.
                if ( strElementName.CompareTo(m_strOld) == 0 )
                {
                    // Once set, this flag stays set for the life of the handler, so one instance
                    // serves one copy run.
                    m_bReady = true;
                    // element with new name
                    writer.WriteStartElement(m_strNew);
                }
                else
                    // normal handling
                    writer.WriteStartElement(strElementName);
            }
            else
            {
                // normal handling
                writer.WriteStartElement(strElementName);
            }
        }
        #endregion
    }
	#region DescriptionAttributeHandler 
    /// <summary>
    /// Replaces the first description attribute on depth 1.
    /// </summary>
    internal class DescriptionAttributeHandler: IAttributeHandler 
    {
        /// <summary>
        /// New description to insert
        /// </summary>
        private string m_strDescr;

        /// <summary>
        /// Descrition was changed, handles all other calls
        /// in the default manner.
        /// </summary>
        private bool m_bReady = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="strNewDescription">New description to use</param>
        internal DescriptionAttributeHandler(string strNewDescription)
        {
            m_strDescr = strNewDescription;
        }

        /// <summary>
        /// Writes all attributes, replacing the description.
        /// </summary>
        /// <param name="reader">Reader to get the attributes.</param>
        public void HandleAttributes(XmlTextReader reader, 
			XmlTextWriter writer, NameValueCollection attributes)
        {
			// Every attribute is copied in the collection's order; only the value of the one being
			// replaced changes.
			foreach ( string key in attributes )
			{
				if ( !m_bReady )
				{
					// Only a Description attribute on an element at depth 1 is replaced, and only
					// the first one met.
					if ( reader.Depth == 1 && key == "Description" )
					{
						m_bReady = true;
						writer.WriteAttributeString(key,m_strDescr);
					}
					else
						writer.WriteAttributeString(key,attributes[key]);
				}
				else
					writer.WriteAttributeString(key,attributes[key]);
			}
        }

    }
	#endregion
}
