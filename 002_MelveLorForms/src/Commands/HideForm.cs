using System;
using System.Drawing.Design;
using System.ComponentModel;

using MelveLor.Commands;
using MelveLor.Forms.Commands.Internal;

using MelveLor.Services;
using MelveLor.Forms.Commands;

namespace MelveLor.Forms.Commands
{
	/// <summary>
	/// Hides form.
	/// </summary>
	[Description("Versteckt das angegebene Formular")]
	[TypeConverter(typeof(HideFormCommandConverter))]
	public class HideForm : Command
	{
		/// <summary>
		/// Starts as an empty string rather than null, so a new command saved unchanged matches the
		/// DefaultValue("") attribute and nothing extra is written.
		/// </summary>
		string _formName = "";


		/// <summary>
		/// Creates a new HideForm object.
		/// </summary>
		public HideForm()
		{
		}


		/// <summary>
		/// Creates a new HideForm object.
		/// </summary>
		/// <param name="formName">FormName: Name of the form.</param>
		public HideForm(string formName)
		{
			_formName = formName;
		}


		/// <summary>
		/// Creates a new HideForm object.
		/// </summary>
		/// <param name="formName">FormName: Name of the form.</param>
		/// <param name="depth">integer depth within the command's tree</param>
		public HideForm(string formName, int depth)
		{
			_formName = formName;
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
		/// Execute command.
		/// </summary>
		public override void Execute()
		{
            // The form is looked up by name when the command runs, so a misspelled name only shows
            // up at runtime.
            ProjectForms.Hide(_formName);
		}
		/// <summary>
		/// FormName: Name of the form.
		/// </summary>
		[DefaultValue("")]
		[Description("Name des Formulars")]
		[Editor("MelveLor.Forms.Design.FormNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public string FormName
		{
			get { return _formName; }
			set { _formName = value; }
		}

		/// <summary>
		/// Clone this command.
		/// </summary>
		/// <returns>The new created HideForm object.</returns>
		public override object Clone()
		{
			return new HideForm(_formName, _depth);
		}
	}

	/// <summary>
	/// Turns a HideForm into an InstanceDescriptor so the designer can save it as a call to the
	/// (string, int) constructor.
	/// </summary>
	internal class HideFormCommandConverter : System.ComponentModel.ExpandableObjectConverter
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
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is HideForm) 
			{
				HideForm cmd = (HideForm)value;
				Type tp = value.GetType();
				// Must stay in step with the HideForm(string, int) constructor. If the lookup
				// fails, the base converter is used instead.
				System.Reflection.ConstructorInfo ci = tp.GetConstructor(new Type[] {typeof(string), typeof(int)});
				
				if (ci != null) 
				{
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] {cmd.FormName, cmd.Depth});
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}


} // end namespace:  MelveLor.Forms.Commands
