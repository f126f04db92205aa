namespace MelveLor.DataAccess
{
	/// <summary>
	/// Known as Bad, may be orone of Uncertain, Good, Manual,
	/// LastKnown, LastUsableValue or SensorCalibrated
	/// 
	/// So these values are bit-coded !!
	/// </summary>
	public enum DataQualities
	{
		/// <summary>
		/// OPC-Quality = 0...63
		/// </summary>
		Bad				= 0,

		/// <summary>
		/// OPC-Quality = 64...191
		/// </summary>
		Uncertain		= 64,

		/// <summary>
		/// OPC-Quality = 192...255
		/// </summary>
		Good			= 192,
	
		/*
		 * 0x04 –>  Configuration Error Error matter discovered with the PLC/DCS configuration
		 * 0x08  –>  Not Connected PLC/DCS point data not connected
		 * 0x0C  –>  Device Failure PLC/DCS point detects device failure
		 * 0x10  –>  Sensor/Electrical Failure PLC/DCS detects discrete or input/output failure
		 * 0x14  –>  Last Known Value PLC/DCS point holds last known value
		 * 0x18  –>  Comm Failure PLC/DCS point detects communication failure
		 * 0x1C  –>  Out of Service Point out-of-service in PLC/DCS
		 * 0x44  –>  Last Usable Value PLC/DCS point holds last usable value
		 * 0x50  –>  Sensor Calibration PLC/DCS point holds value based off a calibration
		 * 0x54  –>  EGU Exceeded PLC/DCS point currently exceeds the engineering units of the point
		 * 0x58  –>  Sub Normal PLC/DCS scales the point to some extent
		 * 0xD8  –>  Local Override PLC/DCS point has a local override
		 * 
		 */

		/// <summary>
		/// Quality-Code = 0x04
		/// </summary>
		ConfigError			= 0x04,

		/// <summary>
		/// Quality-Code = 0x08
		/// </summary>
		NotConnected		= 0x08,

		/// <summary>
		/// Quality-Code = 0x0C
		/// </summary>
		DeviceFailure		= 0x0C,

		/// <summary>
		/// Quality-Code = 0x10
		/// </summary>
		SensorFailure		= 0x10,

		/// <summary>
		/// Quality-Code = 0x14
		/// </summary>
		LastKnown			= 0x14,

		/// <summary>
		/// Quality-Code = 0x18
		/// </summary>
		CommFailure			= 0x18,

		/// <summary>
		/// Quality-Code = 0x1C
		/// </summary>
		OutofService		= 0x1C,

		/// <summary>
		/// Quality-Code = 0x44
		/// </summary>
		LastUsable			= 0x44,

		/// <summary>
		/// Quality-Code = 0x50
		/// </summary>
		SensorCal			= 0x50,

		/// <summary>
		/// Quality-Code = 0x54
		/// </summary>
		EguExceeded			= 0x54,
		
		/// <summary>
		/// Quality-Code = 0x58
		/// </summary>
		SubNormal			= 0x58,
		
		/// <summary>
		/// Quality-Code = 0xD8
		/// </summary>
		LocalOverride		= 0xD8,
	}

	/// <summary>
	/// 
	/// </summary>
	public enum MainQualities
	{
		/// <summary>
		/// 
		/// </summary>
		Bad				= 0,
		/// <summary>
		/// 
		/// </summary>
		Uncertain		= 1,
		/// <summary>
		/// 
		/// </summary>
		Good			= 3,
	}

	/// <summary>
	/// 
	/// </summary>
	public enum LimitQualities
	{
		/// <summary>
		/// 
		/// </summary>
		Ok				= 0,
		/// <summary>
		/// 
		/// </summary>
		Low				= 1,
		/// <summary>
		/// 
		/// </summary>
		High			= 2,
		/// <summary>
		/// Upper and lower limit the same
		/// </summary>
		Const			= 3,
	}
}
