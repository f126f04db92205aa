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
	/// Show next form stored in the form history
	/// </summary>
	/// <remarks>
	/// The command shows this form.
	/// </remarks>
	[Description("Zeigt das nächste in der Formularhistorie vermerkte Formular an")]
	[TypeConverter(typeof(FormHistoryForwardCommandConverter))]
	public class FormHistoryForward: Command
	{
		/// <summary>
		/// Left at the enum's zero value when the parameterless constructor is used. The designer
		/// default of ShowNew is only correct if ShowNew is that zero value.
		/// </summary>
		FormChangeModes _changeMode;


		/// <summary>
		/// Creates a new FormHistoryForward object.
		/// </summary>
		/// <remarks>
		/// The command shows this form.
		/// </remarks>
		public FormHistoryForward()
		{
		}


		/// <summary>
		/// Creates a new FormHistoryForward object.
		/// </summary>
		/// <param name="changeMode">FormChangeMode. [Default: ShowNew]</param>
		public FormHistoryForward(FormChangeModes changeMode)
		{
			_changeMode = changeMode;
		}

		/// <summary>
		/// Creates a new FormHistoryForward object.
		/// </summary>
		/// <param name="changeMode">FormChangeMode. [Default: ShowNew]</param>
		/// <param name="depth">integer depth within the command's tree</param>
		public FormHistoryForward(FormChangeModes changeMode, int depth)
		{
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
		/// The command shows this form.
		/// </remarks>
		public override void Execute()
		{
            // The history step and the change mode are both resolved by ProjectForms. This command
            // keeps no position of its own, so any number of clones share the same history.
            ProjectForms.Forward(_changeMode);
		}

		/// <summary>
		/// FormChangeMode. [Default: ShowNew]
		/// </summary>
		[DefaultValue(FormChangeModes.ShowNew)]
		[Description("ShowNew: Legt das neue Formular über das Aktuelle\nShowNewCloseActive: Schließt das aktuelle Formular, nachdem das neue Formular angezeigt wird\nShowNewHideActive: Schaltet das aktuelle Formular unsichtbar, nachdem das neue Formular angezeigt wird\n")]
		public FormChangeModes FormChangeMode
		{
			get { return _changeMode; }
			set { _changeMode = value; }
		}

		/// <summary>
		/// Clone the command
		/// </summary>
		/// <returns>The new created FormHistoryForward commamd.</returns>
		public override object Clone()
		{
			// Depth must travel with the clone, because the converter below reads it back when the
			// designer saves the command.
			return new FormHistoryForward(FormChangeMode, _depth);
		}
	}

	/// <summary>
	/// Lets the designer write this command into generated code as a constructor call, instead of
	/// failing to serialize an object.
	/// </summary>
	internal class FormHistoryForwardCommandConverter : System.ComponentModel.ExpandableObjectConverter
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
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is FormHistoryForward) 
			{
				FormHistoryForward cmd = (FormHistoryForward)value;
				Type tp = value.GetType();
				// The signature must match the (FormChangeModes, int) constructor exactly. If that
				// constructor is renamed or reordered, ci becomes null and saving falls back to
				// the base converter.
				System.Reflection.ConstructorInfo ci = tp.GetConstructor(new Type[] {typeof(FormChangeModes), typeof(int)});
				
				if (ci != null) 
				{
					// The argument order must follow the constructor's parameter order: change
					// mode first, then depth.
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] {cmd.FormChangeMode, cmd.Depth});
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}


} // end namespace:  MelveLor.Forms.Commands
