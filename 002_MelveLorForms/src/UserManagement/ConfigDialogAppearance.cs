/*
 * Exposes the dialog appearance settings (four font class names, two minimum heights and a
 * padding) as a property-grid object that holds no values of its own. Each getter and setter reads
 * or writes the matching field of the ConfigDialogs instance given to the constructor, so a change
 * made here is seen at once by every other holder of that instance. The ExpandableObjectConverter
 * lets a designer show the settings as a nested, expandable group.
 */
using System;
using System.ComponentModel;

namespace MelveLor.Forms.UserManagement
{
	/// <summary>
	/// Fonteigenschaften für die Dialoge.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ConfigDialogAppearance
	{
		/// <summary>
		/// Backing store for every property; it is never null-checked, so a null passed to the
		/// constructor makes each property access throw NullReferenceException.
		/// </summary>
		internal Internals.ConfigDialogs _ConfigDialogs;

		/// <summary>
		/// Internal, so only this assembly can create the wrapper and bind it to a ConfigDialogs
		/// instance.
		/// </summary>
		internal ConfigDialogAppearance(Internals.ConfigDialogs cfg) 
		{
			_ConfigDialogs= cfg;
		}

		#region fontclass

		/// <summary>
		/// Name der Fontklasse, welche die Schaltflächen darstellt.
		/// </summary>
		[Category("Appearance"), Description("Legt die Fontklassendefinition für die Schaltflächen der Dialoge fest")
		, DefaultValue("Buttons"), Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontClassButtons 
		{
			// DefaultValue does not set this value; the starting name comes from the ConfigDialogs
			// field, and the designer only treats a value other than the default as changed.
			get {	return _ConfigDialogs.m_sFontClassButtons;	}
			// Stored without checks, so null, an empty string or a name that matches no font class
			// are all accepted.
			set {	_ConfigDialogs.m_sFontClassButtons= value;	}
		}
		/// <summary>
		/// Name der Fontklasse, welche die Title darstellt.
		/// </summary>
		[Category("Appearance"), Description("Legt die Fontklassendefinition für die Titelzeile der Dialoge fest")
		, DefaultValue("Captions"), Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontClassCaptions 
		{
			get {	return _ConfigDialogs.m_sFontClassCaptions;	}
			set {	_ConfigDialogs.m_sFontClassCaptions= value;	}
		}
		/// <summary>
		/// Name der Fontklasse, welche die Eingaben darstellt.
		/// </summary>
		[Category("Appearance"), Description("Legt die Fontklassendefinition für die Eingabeelemente der Dialoge fest")
		, DefaultValue("Inputs"), Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontClassInputs 
		{
			get {	return _ConfigDialogs.m_sFontClassInputs;	}
			set {	_ConfigDialogs.m_sFontClassInputs= value;	}
		}
		/// <summary>
		/// Name der Fontklasse, welche die Label darstellt.
		/// </summary>
		[Category("Appearance"), Description("Legt die Fontklassendefinition für die Beschriftungen der Dialoge fest")
		, DefaultValue("Labels"), Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontClassLabels 
		{
			get {	return _ConfigDialogs.m_sFontClassLabels;	}
			set {	_ConfigDialogs.m_sFontClassLabels= value;	}
		}
		#endregion

		/// <summary>
		/// minimale Höhe der Schaltflächen
		/// </summary>
		[Category("Appearance"), Description("Legt die minimale Höhe der Schaltflächen auf den Dialogen fest")
		, DefaultValue(28)]
		public int MinHeightButtons 
		{
			// The default of 28 only tells the designer what counts as unchanged; the setter
			// accepts any int, including zero or negative values.
			get {	return _ConfigDialogs.m_iMinHeightButtons;	}
			set {	_ConfigDialogs.m_iMinHeightButtons= value;	}
		}
		/// <summary>
		/// minimale Höhe der Eingabeelemente
		/// </summary>
		[Category("Appearance"), Description("Legt die minimale Höhe der Eingabeelemente auf den Dialogen fest")
		, DefaultValue(24)]
		public int MinHeightInputs 
		{
			get {	return _ConfigDialogs.m_iMinHeightInputs;	}
			set {	_ConfigDialogs.m_iMinHeightInputs= value;	}
		}

		/// <summary>
		/// Abstand der Elemente.
		/// </summary>
		[Category("Appearance"), Description("Gibt den Abstand der einzelnen Elemente auf den Dialogen an")
		, DefaultValue(8)]
		public int Padding 
		{
			get {	return _ConfigDialogs.m_iPadding;	}
			set {	_ConfigDialogs.m_iPadding= value;	}
		}
	}
}
