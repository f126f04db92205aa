using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

using MelveLor.Forms.Commands.Internal;

using MelveLor.Services;
using MelveLor.Commands;
using MelveLor.Forms.Commands;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms.Commands
{
	/// <summary>
	/// Shows messagebox
	/// </summary>
	/// <remarks>
	/// The command shows a message box with an 'Message' and a 'Caption'.<br/>
	/// The message 'Message' and the 'Caption' text can be a localized text if the 'Message'/'Caption' text starts with an '@'.
	/// </remarks>
	[Description("Öffnet ein Meldefenster")]
	[TypeConverter(typeof(ShowMessageboxCommandConverter))]
	public class ShowMessagebox : Command
	{
		/// <summary>
		/// Both fields start as empty strings, so the StartsWith checks in Execute do not throw on
		/// a new command.
		/// </summary>
		string _message = "";
		string _caption = "";


		/// <summary>
		/// Creates a new ShowMessagebox object.
		/// </summary>
		/// <remarks>
		/// The command shows a message box with an 'Message' and a 'Caption'.<br/>
		/// The message 'Message' and the 'Caption' text can be a localized text if the 'Message'/'Caption' text starts with an '@'.
		/// </remarks>
		public ShowMessagebox()
		{
		}


		/// <summary>
		/// Creates a new ShowMessagebox object.
		/// </summary>
		/// <param name="message">Message: The message inside the message box</param>
		/// <param name="caption">Caption: The caption of the message box</param>
		public ShowMessagebox(string message, string caption)
		{
			_message = message;
            _caption = caption;
		}


		/// <summary>
		/// Creates a new ShowMessagebox object.
		/// </summary>
		/// <param name="message">Message: The message inside the message box</param>
		/// <param name="caption">Caption: The caption of the message box</param>
		/// <param name="depth">integer depth within the command's tree</param>
		public ShowMessagebox(string message, string caption, int depth)
		{
			_message = message;
            _caption = caption;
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
		public override void Execute()
		{
            // Works on local copies so that translating the text never overwrites the stored text
            // ID. Each run looks the text up again in the current language.
            string s = _message;
            string sCaption = _caption;

            // Localize message and caption text if they start with '@'
            if (s.StartsWith("@"))
                s = Localization.GetText(s);

            // Caption and message are checked separately, so one can be a text ID while the other
            // is literal. For example, "@Err1" is looked up, but "Warning" is shown as written.
            if (sCaption.StartsWith("@"))
                sCaption = Localization.GetText(sCaption);

            // Using the active form as the owner keeps the box in front of the current screen. If
            // no form is active, ActiveForm is null and the box has no owner.
            MessageBox.Show(Form.ActiveForm, s, sCaption);

		}

		/// <summary>
		/// Message: The message inside the message box
		/// </summary>
		[Editor("MelveLor.LanguageSwitching.Design.LocalizedTextIDEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("")]
		[Description("Meldungstext")]
		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}

		/// <summary>
		/// Caption: The caption of the message box
		/// </summary>
		[Editor("MelveLor.LanguageSwitching.Design.LocalizedTextIDEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("")]
		[Description("Text in der Titelzeile")]
		public string Caption
		{
			get { return _caption; }
			set { _caption = value; }
		}

		/// <summary>
		/// Clone this command.
		/// </summary>
		/// <returns>The new created ShowMessagebox object.</returns>
		public override object Clone()
		{
			// Copies the raw text, including any leading '@', so the clone still translates its
			// text at runtime.
			return new ShowMessagebox(_message, _caption, _depth);
		}
	}

	/// <summary>
	/// Lets the designer save a ShowMessagebox as a call to its (string, string, int) constructor.
	/// </summary>
	internal class ShowMessageboxCommandConverter : System.ComponentModel.ExpandableObjectConverter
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
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is ShowMessagebox) 
			{
				ShowMessagebox cmd = (ShowMessagebox)value;
				Type tp = value.GetType();
				// Must match the (string, string, int) constructor. The two strings are message
				// first, then caption.
				System.Reflection.ConstructorInfo ci = tp.GetConstructor(new Type[] {typeof(string), typeof(string), typeof(int)});
				
				if (ci != null) 
				{
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] {cmd.Message , cmd.Caption , cmd.Depth});
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}


} // end namespace:  MelveLor.Forms.Commands
