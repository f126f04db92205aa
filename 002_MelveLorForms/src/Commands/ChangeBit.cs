using System;
using System.ComponentModel;
using System.Drawing.Design;

using MelveLor.Forms.Commands.Internal;
using MelveLor.DataAccess;
using MelveLor.Services;
using MelveLor.Commands;
using MelveLor.Forms.Commands;

namespace MelveLor.Forms.Commands
{
	/// <summary>
	/// Changes a bit of a process variable
	/// </summary>
	[Description("Ändert ein Bit in der angegebenen Prozessvariablen")]
	[TypeConverter(typeof(ChangeBitCommandConverter))]
	public class ChangeBit : Command
	{
		string m_sName = "";
		string m_sNewValue = "";
		/// <summary>
		/// Stored as a string so the editor can also take something other than a plain number.
		/// HelperClass.getBitNumber turns it into an int when the command runs.
		/// </summary>
		string m_sBitNo = "0";
		bool m_avoidCache = false;

		/// <summary>
		/// Only used as a prefix for the event log messages written by Execute.
		/// </summary>
		string m_systemInfo = "";


		/// <summary>
		/// Creates a new ChangeBit object.
		/// </summary>
		public ChangeBit()
		{
		}


		/// <summary>
		/// Creates a new ChangeBit object.
		/// </summary>
		/// <param name="name">[Required]Name: Name of the process variable</param>
		/// <param name="bitNo">[Required]BitNumber: the bit number</param>
		/// <param name="val">[Required]New value: the value to be set</param>
		public ChangeBit(string name, string bitNo, string val)
		{
			m_sName = name;
			m_sNewValue = val;
			m_sBitNo = bitNo;
		}


		/// <summary>
		/// Creates a new ChangeBit object.
		/// </summary>
		/// <param name="name">[Required]Name: Name of the process variable</param>
		/// <param name="bitNo">[Required]BitNumber: the bit number</param>
		/// <param name="val">[Required]New value: the value to be set</param>
		/// <param name="depth">integer depth within the command's tree</param>
		public ChangeBit(string name, string bitNo, string val, int depth)
		{
			m_sName = name;
			m_sNewValue = val;
			m_sBitNo = bitNo;
			_depth = depth;
		}


		/// <summary>
		/// Creates a new ChangeBit object.
		/// </summary>
		/// <param name="name">[Required]Name: Name of the process variable</param>
		/// <param name="bitNo">[Required]BitNumber: the bit number</param>
		/// <param name="val">[Required]New value: the value to be set</param>
		/// <param name="avoidCache">[Required]AvoidCache [Default: false]</param>
		/// <param name="depth">integer depth within the command's tree</param>
		public ChangeBit(string name, string bitNo, string val, bool avoidCache, int depth)
		{
			m_sName = name;
			m_sNewValue = val;
			m_sBitNo = bitNo;
			this._depth = depth;
			m_avoidCache = avoidCache;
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
			// Each failure below is written to the event log and not thrown, so an invalid setup
			// simply does nothing when the command runs.
			m_systemInfo = "ChangeBit: ";
			if (m_sName == "")
			{
				Tools.EventLog.Log(EventSource.Forms, EventCategory.ExtractedInformation, m_systemInfo + " variable not set");
				return;
			}

			bool bBool = false;
			int iBitNo=0;
			// If the bit number cannot be resolved, the method stops before any write reaches the
			// process variable.
			bBool = HelperClass.getBitNumber(m_sBitNo,out iBitNo, m_avoidCache);
			if (bBool == false)
			{
				Tools.EventLog.Log(EventSource.Forms, EventCategory.ExtractedInformation, m_systemInfo + " can't get BitNumber from variable");
				return;
			}

			// An empty Value is not taken as false. It is logged and nothing is written.
			if (m_sNewValue.Length > 0)
			{
				try
				{
					// @VariableX, VariableX reads
					// 1,true write
					if (m_sNewValue[0] != '@')
					{
						// Only exactly "0" or "false" clear the bit. Any other text sets it,
						// including "False", "off" or "2".
						if (m_sNewValue == "0" || m_sNewValue == "false")
							bBool = AppService.VWSetBit(m_sName, iBitNo, false);
						else
							bBool = AppService.VWSetBit(m_sName, iBitNo, true);
					}
					else
					{
                        // source name without @
						string sValue2 = m_sNewValue.TrimStart(new char[]{'@'});
						
						ItemInfo iinf = new ItemInfo(m_sName);
						ItemInfo iinf2 = new ItemInfo(sValue2);

						// Both names are checked before any read, so no write happens if either
						// variable is unknown.
						if (!iinf.IsValid)
						{
							Tools.EventLog.Log(EventSource.Forms, EventCategory.ExtractedInformation, m_systemInfo + ": destination variable " + m_sName + " is invalid");
							return;
						}
						if (!iinf2.IsValid)
						{
							Tools.EventLog.Log(EventSource.Forms, EventCategory.ExtractedInformation, m_systemInfo + ": source variable " + sValue2 + " is invalid");
							return;
						}

						// The same bit number is used on the source and the destination: bit 3 of
						// the source is copied into bit 3 of the target.
						bool dummy = AppService.VWGetBit(sValue2, iBitNo, m_avoidCache);
						bBool = AppService.VWSetBit(m_sName, iBitNo, dummy);

					}
			
				}
				catch
				{
					// Any exception from the read or write is logged and swallowed. The bit may
					// then be left unchanged.
					Tools.EventLog.Log(EventSource.Forms, EventCategory.ExtractedInformation, m_systemInfo + "undefined variable error");
				}
			}
			else
			{
				Tools.EventLog.Log(EventSource.Forms, EventCategory.ExtractedInformation , m_systemInfo + " Value-variable is undefined");
				return;
			}
		}

		/// <summary>
		/// Name: Name of the process variable
		/// </summary>
		[Editor("MelveLor.DataAccess.Design.VWItemNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[DefaultValue("")]
		[Description("Name der Prozessvariablen")]
		public string Name
		{
			get { return m_sName; }
			set { m_sName = value; }
		}

		/// <summary>
		/// BitNumber: the bit number
		/// </summary>
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Description("Bitnummer")]
		[DefaultValue("0")]
		public string BitNumber
		{
			get { return m_sBitNo; }
			set { m_sBitNo = value; }
		}

		/// <summary>
		/// New value: the value to be set
		/// </summary>
		[DefaultValue("")]
		[Editor("MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Description("0 oder 1")]
		public string Value
		{
			get { return m_sNewValue; }
			set { m_sNewValue = value; }
		}

		/// <summary>
		/// [Default: false]
		/// </summary>
		[DefaultValue(false)]
		[Description("")]
		public bool AvoidCache 
		{ 
			get { return m_avoidCache; }  
			set { m_avoidCache = value; } 
		}

		/// <summary>
		/// Clone the command.
		/// </summary>
		/// <returns>The new created ChangeBit object.</returns>
		public override object Clone()
		{
			// Passes every setting, including AvoidCache, to the five-parameter constructor so the
			// clone reads and writes the same way.
			return new ChangeBit(m_sName, m_sBitNo, m_sNewValue, m_avoidCache, _depth);
		}
	}

	/// <summary>
	/// Lets the designer save a ChangeBit as a call to its five-parameter constructor.
	/// </summary>
	internal class ChangeBitCommandConverter : System.ComponentModel.ExpandableObjectConverter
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
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is ChangeBit) 
			{
				ChangeBit cmd = (ChangeBit)value;
				Type tp = value.GetType();
				// Must match ChangeBit(string, string, string, bool, int). Note that the bit
				// number comes before the value in this order.
				System.Reflection.ConstructorInfo ci = tp.GetConstructor(new Type[] {typeof(string), typeof(string), typeof(string), typeof(bool), typeof(int)});
				
				if (ci != null) 
				{
					// Name, BitNumber and Value are all strings, so if two of them were swapped
					// here it would still compile, but the settings would be mixed up when
					// reloaded.
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] {cmd.Name , cmd.BitNumber, cmd.Value , cmd.AvoidCache , cmd.Depth});
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	} 


} // end namespace:  MelveLor.Forms.Commands
