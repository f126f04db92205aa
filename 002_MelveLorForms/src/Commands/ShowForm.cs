using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

using MelveLor.Forms.Commands.Internal;

using MelveLor.Services;
using MelveLor.Commands;
using MelveLor.Forms.Commands;

namespace MelveLor.Forms.Commands
{
	/// <summary>
	/// Shows a form
	/// </summary>
	/// <remarks>
	/// The command shows the 'FormName'-form.
	/// </remarks>
	[Description("Zeigt ein anderes Formular an.")]
	[TypeConverter(typeof(ShowFormCommandConverter))]
	public class ShowForm : Command
	{
		/// <summary>
		/// The empty-string default matches DefaultValue(""), so unedited commands are left out of
		/// the generated code.
		/// </summary>
		string _formName = "";
		FormChangeModes _changeMode;


		/// <summary>
		/// Creates a new ShowForm object.
		/// </summary>
		/// <remarks>
		/// The command shows the 'FormName'-form.
		/// </remarks>
		public ShowForm()
		{
		}


		/// <summary>
		/// Creates a new ShowForm object.
		/// </summary>
		/// <param name="formName">FormName: Name of the form</param>
		/// <param name="changeMode">FormChangeMode: Determines how to change from the old to the new form</param>
		public ShowForm(string formName, FormChangeModes changeMode)
		{
			_formName = formName;
			_changeMode = changeMode;
		}


		/// <summary>
		/// Creates a new ShowForm object.
		/// </summary>
		/// <param name="formName">FormName: Name of the form</param>
		/// <param name="changeMode">FormChangeMode: Determines how to change from the old to the new form</param>
		/// <param name="depth">integer depth within the command's tree</param>
		public ShowForm(string formName, FormChangeModes changeMode, int depth)
		{
			_formName = formName;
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
			// The change mode decides what happens to the currently active form once the new form
			// is shown.
			ProjectForms.Show(_formName, _changeMode);
		}
		/// <summary>
		/// FormName: Name of the form
		/// </summary>
		[DefaultValue("")]
		[Description("Auswahl des neu anzuzeigenden Formulars")]
		[Editor("MelveLor.Forms.Design.FormNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public string FormName
		{
			get { return _formName; }
			set { _formName = value; }
		}

		/// <summary>
		/// FormChangeMode: Determines how to change from the old to the new form
		/// </summary>
		[Description("ShowNew: Legt das neue Formular über das Aktuelle\nShowNewCloseActive: Schließt das aktuelle Formular, nachdem das neue Formular angezeigt wird\nShowNewHideActive: Schaltet das aktuelle Formular unsichtbar, nachdem das neue Formular angezeigt wird")]
		[DefaultValue(FormChangeModes.ShowNew)]
		public FormChangeModes FormChangeMode
		{
			get { return _changeMode; }
			set { _changeMode = value; }
		}

		/// <summary>
		/// Clone the command.
		/// </summary>
		/// <returns>The new created ShowForm object.</returns>
		public override object Clone()
		{
			// Depth is included so the clone keeps its place in the command tree and can be
			// reserialized.
			return new ShowForm(_formName, _changeMode, _depth);
		}
	}
	/// <summary>
	/// Turns a ShowForm into an InstanceDescriptor so the designer can save it as a constructor
	/// call.
	/// </summary>
	internal class ShowFormCommandConverter : System.ComponentModel.ExpandableObjectConverter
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
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is ShowForm) 
			{
				ShowForm cmd = (ShowForm)value;
				Type tp = value.GetType();
				// Must match the ShowForm(string, FormChangeModes, int) signature. If it does not,
				// the base converter output is used.
				System.Reflection.ConstructorInfo ci = tp.GetConstructor(new Type[] {typeof(string), typeof(FormChangeModes), typeof(int)});
				
				if (ci != null) 
				{
					// The argument order must follow the constructor: name, change mode, depth.
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] {cmd.FormName, cmd.FormChangeMode, cmd.Depth});
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}


} // end namespace:  MelveLor.Forms.Commands
