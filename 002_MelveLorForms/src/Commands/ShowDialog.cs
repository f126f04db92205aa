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
	/// Shows a form as modal dialog window
	/// </summary>
	/// <remarks>
	/// The command shows the 'FormName'-form as modal dialog window.
	/// </remarks>
	[Description("Zeigt ein Formular als modales Fenster an.")]
	[TypeConverter(typeof(ShowDialogCommandConverter))]
	public class ShowDialog : Command
	{
		string _formName = "";
		/// <summary>
		/// Starts as true to match DefaultValue(true). Without this, a new command would serialize
		/// as false and behave differently from what the designer shows.
		/// </summary>
		bool _activeFormAsOwner = true;


		/// <summary>
		/// Creates a new ShowDialog object.
		/// </summary>
		/// <remarks>
		/// The command shows the 'FormName'-form as modal dialog window.
		/// </remarks>
		public ShowDialog()
		{
		}


		/// <summary>
		/// Creates a new ShowDialog object.
		/// </summary>
		/// <param name="formName">FormName: name of the form to be shown</param>
		/// <param name="activeFormAsOwner">ActiveFormAsOwner: Determines whether to use the active form as owner or no.</param>
		public ShowDialog(string formName, bool activeFormAsOwner)
		{
			_formName = formName;
			_activeFormAsOwner = activeFormAsOwner;
		}


		/// <summary>
		/// Creates a new ShowDialog object.
		/// </summary>
		/// <param name="formName">FormName: name of the form to be shown</param>
		/// <param name="activeFormAsOwner">ActiveFormAsOwner: Determines whether to use the active form as owner or no.</param>
		/// <param name="depth">integer depth within the command's tree</param>
		public ShowDialog(string formName, bool activeFormAsOwner, int depth)
		{
			_formName = formName;
			_activeFormAsOwner = activeFormAsOwner;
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
		/// The command shows the 'FormName'-form as modal dialog window.
		/// </remarks>
		public override void Execute()
		{
			// The call is modal, so Execute does not return until the dialog is closed. Any
			// commands that follow run only after that.
			ProjectForms.ShowDialog(_formName, _activeFormAsOwner);
		}
		/// <summary>
		/// FormName: name of the form to be shown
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
		/// ActiveFormAsOwner: Determines whether to use the active form as owner or no.
		/// </summary>
		[DefaultValue(true)]
		[Description("True: Das aktuelle Fenster ist das Elternfenster, ansonsten False")]
		public bool ActiveFormAsOwner
		{
			get { return _activeFormAsOwner; }
			set { _activeFormAsOwner = value; }
		}

		/// <summary>
		/// Clone this command.
		/// </summary>
		/// <returns>The new created ShowDialog object.</returns>
		public override object Clone()
		{
			// The owner flag is copied explicitly. If it were left out, the clone would fall back
			// to the field default of true.
			return new ShowDialog(_formName, _activeFormAsOwner, _depth);
		}
	}
	/// <summary>
	/// Lets the designer save a ShowDialog as a call to its (string, bool, int) constructor.
	/// </summary>
	internal class ShowDialogCommandConverter : System.ComponentModel.ExpandableObjectConverter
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
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is ShowDialog) 
			{
				ShowDialog cmd = (ShowDialog)value;
				Type tp = value.GetType();
				// Must match the ShowDialog(string, bool, int) signature. Changing that
				// constructor makes this lookup return null.
				System.Reflection.ConstructorInfo ci = tp.GetConstructor(new Type[] {typeof(string), typeof(bool), typeof(int)});
				
				if (ci != null) 
				{
					// The values follow the constructor order: name, owner flag, depth.
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] {cmd.FormName, cmd.ActiveFormAsOwner, cmd.Depth});
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}


} // end namespace:  MelveLor.Forms.Commands
