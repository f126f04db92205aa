using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

using MelveLor.Commands;
using MelveLor.Forms.Commands.Internal;

using MelveLor.Services;
using MelveLor.Forms.Commands;

namespace MelveLor.Forms.Commands
{
	/// <summary>
	/// Shows a form as child of another form
	/// </summary>
	/// <remarks>
	/// The command shows the 'FormName'-form.
	/// </remarks>
	[Description("Öffnet das angegebene Formular. Dabei kann bestimmt werden, welches Formular als Elternfenster für das aufzurufende Formular verwendet wird.")]
	[TypeConverter(typeof(ShowChildFormCommandConverter))]
	public class ShowChildForm : Command
	{
		/// <summary>
		/// Both names default to empty strings so that unedited commands match their DefaultValue
		/// attributes and are not serialized.
		/// </summary>
		string _formName = "";
		string _ownerFormName = "";
		/// <summary>
		/// False and the enum's zero value are the field defaults. These line up with
		/// DefaultValue(false) and, assuming ShowNew is zero, with ShowNew.
		/// </summary>
		bool _addToHistory;
		FormChangeModes _changeMode;


		/// <summary>
		/// Creates a new ShowChildForm object.
		/// </summary>
		/// <remarks>
		/// The command shows the 'FormName'-form.
		/// </remarks>
		public ShowChildForm()
		{
		}


		/// <summary>
		/// Creates a new ShowChildForm object.
		/// </summary>
		/// <param name="formName">FormName: Name of the form.</param>
		/// <param name="ownerFormName">OwnerName: Name of the owner form.</param>
		/// <param name="addToHistory">AddToHistory: Determines whether to add the form to the form history or no.</param>
		/// <param name="changeMode">FormChangeMode: Determines how to change from the old to the new form.</param>
		public ShowChildForm(string formName, string ownerFormName, bool addToHistory, FormChangeModes changeMode)
		{
			_formName = formName;
			_ownerFormName = ownerFormName;
			_addToHistory = addToHistory;
			_changeMode = changeMode;
		}


		/// <summary>
		/// Creates a new ShowChildForm object.
		/// </summary>
		/// <param name="formName">FormName: Name of the form.</param>
		/// <param name="ownerFormName">OwnerName: Name of the owner form.</param>
		/// <param name="addToHistory">AddToHistory: Determines whether to add the form to the form history or no.</param>
		/// <param name="changeMode">FormChangeMode: Determines how to change from the old to the new form.</param>
		/// <param name="depth">integer depth within the command's tree</param>
		public ShowChildForm(string formName, string ownerFormName, bool addToHistory, FormChangeModes changeMode, int depth)
		{
			_formName = formName;
			_ownerFormName = ownerFormName;
			_addToHistory = addToHistory;
			_changeMode = changeMode;
			_depth = depth;
		}

		
		/// <summary>
		/// Object destructor
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// Execute command
		/// </summary>
		/// <remarks>
		/// The command shows the 'FormName'-form.
		/// </remarks>
		public override void Execute()
		{
			// All four settings are handed on unchanged. How an empty owner name or an unknown
			// form is handled is left to ProjectForms.
			ProjectForms.ShowChildForm(_formName, _ownerFormName, _addToHistory, _changeMode);
		}
		/// <summary>
		/// FormName: Name of the form.
		/// </summary>
		[Editor("MelveLor.Forms.Design.FormNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Auswahl des neu anzuzeigenden Formulars")]
		[DefaultValue("")]
		public string FormName
		{
			get { return _formName; }
			set { _formName = value; }
		}

		/// <summary>
		/// OwnerName: Name of the owner form.
		/// </summary>
		[Editor("MelveLor.Forms.Design.FormNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Description("Auswahl des Formulars, das als Elternfenster fungiert")]
		[DefaultValue("")]
		public string OwnerForm
		{
			get { return _ownerFormName; }
			set { _ownerFormName = value; }
		}

		/// <summary>
		/// FormChangeMode: Determines how to change from the old to the new form.
		/// </summary>
		[Description("ShowNew: Legt das neue Formular über das Aktuelle\nShowNewCloseActive: Schließt das aktuelle Formular, nachdem das neue Formular angezeigt wird\nShowNewHideActive: Schaltet das aktuelle Formular unsichtbar, nachdem das neue Formular angezeigt wird")]
		[DefaultValue(FormChangeModes.ShowNew)]
		public FormChangeModes FormChangeMode
		{
			get { return _changeMode; }
			set { _changeMode = value; }
		}

		/// <summary>
		/// AddToHistory: Determines whether to add the form to the form history or no.
		/// </summary>
		[DefaultValue(false)]
		[Description("True: Das Formular wird in die Formularwechselhistorie aufgenommen, ansonsten False")]
		public bool AddToHistory
		{
			get { return _addToHistory; }
			set { _addToHistory = value; }
		}

		/// <summary>
		/// Clone the command.
		/// </summary>
		/// <returns>The new created ShowChildForm object.</returns>
		public override object Clone()
		{
			// Copies every setting, including depth, so a clone serializes the same way as the
			// original.
			return new ShowChildForm(_formName, _ownerFormName, _addToHistory, _changeMode, _depth);
		}
	}
	/// <summary>
	/// Lets the designer emit a five-argument constructor call for a ShowChildForm placed in a
	/// form.
	/// </summary>
	internal class ShowChildFormCommandConverter : System.ComponentModel.ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) 
			{
				return true;
			}

			return base.CanConvertTo(context, destinationType);
		}
		
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is ShowChildForm) 
			{
				ShowChildForm cmd = (ShowChildForm)value;
				Type tp = value.GetType();
				// The type list must match the five-parameter constructor in order: form name,
				// owner name, history flag, change mode, depth. Any mismatch returns null and
				// drops back to the base converter.
				System.Reflection.ConstructorInfo ci = tp.GetConstructor(new Type[] {typeof(string), typeof(string), typeof(bool), typeof(FormChangeModes), typeof(int)});
				
				if (ci != null) 
				{
					// The values are listed in the same order as the constructor parameters.
					// Swapping FormName and OwnerForm would still compile, but the two names would
					// be exchanged when the form is reloaded.
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] {
						cmd.FormName, 
						cmd.OwnerForm, 
						cmd.AddToHistory, 
						cmd.FormChangeMode, 
						cmd.Depth});
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}


} // end namespace:  MelveLor.Forms.Commands
