using System;
using System.Xml;

using MelveLor.LanguageSwitching;
using MelveLor.UserManagement;
using MelveLor.Internals.XML;
using MelveLor.Internals.LanguageSwitching;

namespace MelveLor.Internals.UserManagement
{
	/// <summary>
	/// Internal class to hold a right definition
	/// </summary>
	internal class RightDefinition
	{
		private bool m_bDeleted = false;
		/// <summary>
		/// Gets or sets a value indicating whether this right was set (true) on config - or
		/// during runtime.
		/// </summary>
		/// <value>	<c>true</c> if deleted; otherwise, <c>false</c>.</value>
		internal bool Deleted
		{
			get { return m_bDeleted; }
			set { m_bDeleted = value; }
		}

		private bool m_bChangedDuringRuntime = false;
		/// <summary>
		/// Gets or sets a value indicating whether this right was created manually during runtime or if
		/// it was simply changed.
		/// </summary>
		/// <value>
		/// <c>true</c> if right was changed during runtime; otherwise, <c>false</c>.
		/// </value>
		internal bool ChangedDuringRuntime
		{
			get { return m_bChangedDuringRuntime; }
			set { m_bChangedDuringRuntime = value; }
		}

		/// <summary>
		/// Creates a right structure to be given to the outside world
		/// </summary>
		/// <returns></returns>
		internal Right CopyToExternalRight()
		{
            LanguageSwitchingManager myStatic = LSC.SysConti;

			// Only name, localizable text, comment and active state reach the external Right;
			// Deleted and ChangedDuringRuntime stay internal.
			return new Right() { Name = Name, LocalizableText = LocalizableName, Comment = Comment, Active = Active };
		}

		/// <summary>
		/// Reads the right attributes from XML
		/// </summary>
		/// <param name="reader">Reader.</param>
		/// <returns></returns>
		internal bool ReadRightAttributes(XmlTextReader reader)
		{
			// A missing or empty Name rejects the whole entry. Active and Deleted fall back to
			// their defaults of true and false when absent.
			Name = XMLTools.ReadStringAttribute(reader, "Name", "");
			if (Name == null || Name.Length == 0) return false;

			Comment = XMLTools.ReadStringAttribute(reader, "Cmt", "");
			Active = XMLTools.ReadBoolAttribute(reader, "Active", true);
			Deleted = XMLTools.ReadBoolAttribute(reader, "Deleted", false);
			return true;
		}
        /// <summary>
        /// Writes a partner XML structure
        /// </summary>
        /// <param name="writer">Writer.</param>
        /// <returns></returns>
        internal bool WriteRightAttributes(XmlTextWriter writer)
        {
            try
            {
                // The end element is written in the finally block, so the Right element gets
                // closed even when writing an attribute throws.
                writer.WriteStartElement("Right");

                XMLTools.WriteStringAttribute(writer, "Name", Name, "");
                XMLTools.WriteStringAttribute(writer, "Cmt", Comment, "");
                // The last argument is the default value handed to XMLTools, one for each
                // attribute.
                XMLTools.WriteBoolAttribute(writer, "Active", Active, true);
                XMLTools.WriteBoolAttribute(writer, "Deleted", Deleted, false);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                writer.WriteEndElement();
            }
        }
        
        /// <summary>Name.</summary>
        private string m_strName = "";

		/// <summary>Gets or sets the name.</summary>
		/// <value>The name.</value>
		internal string Name
		{
			get	{ return m_strName; }
			set	{ m_strName = value; }
		}

		/// <summary>Gets the localizable name.</summary>
		/// <value>The localizable name.</value>
		internal string LocalizableName
		{
			// A name of "Admin" gives "@UserSystem.Rights.Admin". An empty or null name gives ""
			// rather than a bare prefix.
			get { return (Name != null && Name.Length > 0) ? "@UserSystem.Rights." + Name : ""; }
		}

		/// <summary>Gets the text.</summary>
		/// <value>The text.</value>
		internal string Text
		{
			get
			{
				// The text is looked up on every read, so it follows the current language.
				return Localization.GetText(TextTypes.ServerSystem, LocalizableName);
			}
		}

		/// <summary>Active.</summary>
		private bool m_bActive = true;

		/// <summary>Gets or sets a value indicating whether this <see cref="RightDefinition"></see> is active.</summary>
		/// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
		internal bool Active
		{
			get	{ return m_bActive; }
			set	{ m_bActive = value; }
		}

		/// <summary>The comment.</summary>
		private string m_strComment = "";

		/// <summary>Gets or sets the comment.</summary>
		/// <value>The comment.</value>
		internal string Comment
		{
			get	{ return m_strComment; }
			set	{ m_strComment = value; }
		}
	}
}
