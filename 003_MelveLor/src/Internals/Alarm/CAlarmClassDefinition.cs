/*
 * Holds one alarm class as read from a project XML element: its acknowledge mode, save flag, four
 * foreground and background colour pairs, state texts and their localization IDs. The constructor
 * reads the attributes once, and LanguageChanged later fills the displayed state texts from the
 * IDs. GetStateInfo and GetStateText map an alarm state onto one of four slots, Active, ActiveAck,
 * Inactive and InactiveAck, with Reactivated folded into Active and Cleared into InactiveAck.
 */
using System;
using System.Xml;
using System.Drawing;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Alarm;

namespace MelveLor.Internals.Alarm
{
	internal class CAlarmClassDefinition
	{
		// Fields
		/// <summary>
		/// Alarm Class Name
		/// </summary>
		private string		m_strName;
		/// <summary>
		/// Alarm Class Text - not localizable
		/// </summary>
		private string		m_strText;
		/// <summary>
		/// Alarm Class Text - localizable (ID)
		/// </summary>
		private string		m_strTextID;
		/// <summary>
		/// Icons
		/// </summary>
		private Image		m_IconActive = null;
		private Image		m_IconActiveAck = null;
		private Image		m_IconInactive = null;
		private Image		m_IconInactiveAck = null;
		/// <summary>
		/// Ack Mode
		/// </summary>
		private AcknowledgeModes			m_AcknowledgeMode;
		/// <summary>
		/// Save Alarm
		/// </summary>
		private bool		m_bSave;
		/// <summary>
		/// Single Ack Alarms
		/// </summary>
		private bool m_bSingleAck = false;
		/// <summary>
		/// Colors
		/// </summary>
		private int			m_nForeColorActive;
		/// <summary>
		/// Colours are stored as ints whose low byte is red, the next byte green and the third
		/// blue; ToColor unpacks them.
		/// </summary>
		private int			m_nForeColorActiveAck;
		private int			m_nForeColorInactive;
		private int			m_nForeColorInactiveAck;
		private int			m_nBackColorActive;
		private int			m_nBackColorActiveAck;
		private int			m_nBackColorInactive;
		private int			m_nBackColorInactiveAck;
		/// <summary>
		/// State Texts - not localizable
		/// </summary>
		private string		m_strStateTextActive;
		/// <summary>
		/// Only LanguageChanged assigns the state texts, so they stay null until it has run.
		/// </summary>
		private string		m_strStateTextActiveAck;
		private string		m_strStateTextInactive;
		private string		m_strStateTextInactiveAck;
		/// <summary>
		/// State Texts - localizable (ID)
		/// </summary>
		private string		m_strStateTextIDActive;
		private string		m_strStateTextIDActiveAck;
		private string		m_strStateTextIDInactive;
		private string		m_strStateTextIDInactiveAck;
		/// <summary>
		/// Language Manager
		/// </summary>
		private LanguageSwitchingManager		m_LanguageSwitch;
		/// <summary>
		/// cTor
		/// </summary>
		/// <param name="xmlReader"></param>
		internal	CAlarmClassDefinition( XmlTextReader xmlReader)
		{
			// Any exception is logged as fatal and the object is still created. Fields read before
			// the failure keep their values, and the rest keep their defaults.
			try
			{
				// get the working dir
				string				strWorkingDir = Project.SC.SysConti.SystemConfig.ProjectPath;

				// set language-switch manager
				m_LanguageSwitch = LanguageSwitching.LSC.SysConti;

				// set minimum values
				m_strName = m_strText = m_strTextID = xmlReader.GetAttribute("Name");

				// A missing Ack attribute defaults to 1, which casts to AckOnce; a missing Save
				// attribute defaults to false.
				m_AcknowledgeMode = (AcknowledgeModes)XML.XMLTools.ReadIntAttribute( xmlReader, "Ack", 1);
				m_bSave = XML.XMLTools.ReadBoolAttribute( xmlReader, "Save", false);

				// The defaults trace through ToColor: 16777215 gives white (255,255,255), 255
				// gives pure red, and 16776960 gives (0,255,255).
				m_nForeColorActive = XML.XMLTools.ReadIntAttribute( xmlReader, "FrClrActive", 16777215);
				m_nForeColorActiveAck = XML.XMLTools.ReadIntAttribute( xmlReader, "FrClrActiveAck", 0);
				m_nForeColorInactive = XML.XMLTools.ReadIntAttribute( xmlReader, "FrClrInactive", 0);
				m_nForeColorInactiveAck = XML.XMLTools.ReadIntAttribute( xmlReader, "FrClrInactiveAck", 16777215);
				m_nBackColorActive = XML.XMLTools.ReadIntAttribute( xmlReader, "BkClrActive", 255);
				m_nBackColorActiveAck = XML.XMLTools.ReadIntAttribute( xmlReader, "BkClrActiveAck", 16776960);
				m_nBackColorInactive = XML.XMLTools.ReadIntAttribute( xmlReader, "BkClrInactive", 255);
				m_nBackColorInactiveAck = XML.XMLTools.ReadIntAttribute( xmlReader, "BkClrInactiveAck", 0);


				// The IDs take the form "@<name>.<state>", so a class named Warn gets
				// "@Warn.Active"; LanguageChanged uses them as keys for the language lookup.
				m_strStateTextIDActive = string.Format("@{0}.Active", m_strName);
				m_strStateTextIDActiveAck = string.Format("@{0}.ActiveAck", m_strName);
				m_strStateTextIDInactive = string.Format("@{0}.Inactive", m_strName);
				m_strStateTextIDInactiveAck = string.Format("@{0}.InactiveAck", m_strName);

				// SngAck is read last, so an earlier failure leaves it at false.
				m_bSingleAck = XML.XMLTools.ReadBoolAttribute( xmlReader, "SngAck", false);
			}
			catch( Exception e)
			{
				// this.Name is still null if the failure came before the Name attribute was read.
				Tools.EventLog.ExceptionLog(  EventSource.Alarm,  EventCategory.Fatal, "Alarm.ClassException", e, this.Name, e.Message);
			}
		}
		/// <summary>
		/// Trivial properties
		/// </summary>
		internal string Name
		{
			get
			{
				return this.m_strName;
			}
		}
		internal string Text
		{
			get
			{
				return this.m_strText;
			}
		}
		internal string TextID
		{
			get
			{
				return this.m_strTextID;
			}
		}
		internal AcknowledgeModes AcknowledgeMode
		{
			get
			{
				return this.m_AcknowledgeMode;
			}
		}
		internal bool Save
		{
			get
			{
				return this.m_bSave;
			}
		}
		internal int ForeColorActive
		{
			get
			{
				return this.m_nForeColorActive;
			}
		}
		internal int ForeColorActiveAck
		{
			get
			{
				return this.m_nForeColorActiveAck;
			}
		}
		internal int ForeColorInactive
		{
			get
			{
				return this.m_nForeColorInactive;
			}
		}
		internal int ForeColorInactiveAck
		{
			get
			{
				return this.m_nForeColorInactiveAck;
			}
		}
		internal int BackColorActive
		{
			get
			{
				return this.m_nBackColorActive;
			}
		}
		internal int BackColorActiveAck
		{
			get
			{
				return this.m_nBackColorActiveAck;
			}
		}
		internal int BackColorInactive
		{
			get
			{
				return this.m_nBackColorInactive;
			}
		}
		internal int BackColorInactiveAck
		{
			get
			{
				return this.m_nBackColorInactiveAck;
			}
		}
		internal string StateTextActive
		{
			get
			{
				return this.m_strStateTextActive;
			}
		}
		internal string StateTextActiveAck
		{
			get
			{
				return this.m_strStateTextActiveAck;
			}
		}
		internal string StateTextInactive
		{
			get
			{
				return this.m_strStateTextInactive;
			}
		}
		internal string StateTextInactiveAck
		{
			get
			{
				return this.m_strStateTextInactiveAck;
			}
		}
		internal string StateTextIDActive
		{
			get
			{
				return this.m_strStateTextIDActive;
			}
		}
		internal string StateTextIDActiveAck
		{
			get
			{
				return this.m_strStateTextIDActiveAck;
			}
		}
		internal string StateTextIDInactive
		{
			get
			{
				return this.m_strStateTextIDInactive;
			}
		}
		internal string StateTextIDinactiveAck
		{
			get
			{
				return this.m_strStateTextIDInactiveAck;
			}
		}
		internal Image IconActive
		{
			get
			{
				return this.m_IconActive;
			}
		}
		internal Image IconActiveAck
		{
			get
			{
				return this.m_IconActiveAck;
			}
		}
		internal Image IconInactive
		{
			get
			{
				return this.m_IconInactive;
			}
		}
		internal Image IconInactiveAck
		{
			get
			{
				return this.m_IconInactiveAck;
			}
		}
		internal bool SingleAcknowledge
		{
			get
			{
				return this.m_bSingleAck;
			}
		}
		/// <summary>
		/// Reactivated shares the Active text and Cleared shares the InactiveAck text; None or
		/// combined flags return "???".
		/// </summary>
		internal string GetStateText( AlarmStates State)
		{
			switch (State)
			{
				case AlarmStates.Active:
				case AlarmStates.Reactivated:
					return this.m_strStateTextActive;
				case AlarmStates.ActiveAck:
					return this.m_strStateTextActiveAck;
				case AlarmStates.Inactive:
					return this.m_strStateTextInactive;
				case AlarmStates.InactiveAck:
				case AlarmStates.Cleared:
					return this.m_strStateTextInactiveAck;
			}
			return "???";
		}
		/// <summary>
		/// Uses the same mapping as GetStateText, applied to the localization IDs.
		/// </summary>
		internal string GetStateTextID(AlarmStates State)
		{
			switch (State)
			{
				case AlarmStates.Active:
				case AlarmStates.Reactivated:
					return this.m_strStateTextIDActive;
				case AlarmStates.ActiveAck:
					return this.m_strStateTextIDActiveAck;
				case AlarmStates.Inactive:
					return this.m_strStateTextIDInactive;
				case AlarmStates.InactiveAck:
				case AlarmStates.Cleared:
					return this.m_strStateTextIDInactiveAck;
			}
			return "???";
		}
		/// <summary>
		/// For example, 0x0080FF40 gives R=0x40, G=0xFF, B=0x80. The top byte is dropped, and the
		/// three-argument Color.FromArgb makes alpha 255.
		/// </summary>
		private Color ToColor( int nColor)
		{
			int			nR = (nColor & 0x000000ff);
			int			nG = (nColor & 0x0000ff00) >> 8;
			int			nB = (nColor & 0x00ff0000) >> 16;


			return Color.FromArgb( nR, nG, nB);
		}
		/// <summary>
		/// Starts from black on white with no image and empty texts, which is what a state outside
		/// the four slots returns.
		/// </summary>
		internal AlarmStateInfo GetStateInfo( AlarmStates State)
		{
			Color			color = Color.Black;
			Color			BackColor = Color.White;
			System.Drawing.Image		img = null;
			string			sText = "";
			string			sTextID = "";

			switch( State)
			{
				case AlarmStates.Active:
				case AlarmStates.Reactivated:
					// The local "color" takes the converted back colour and "BackColor" the
					// converted fore colour; both reach the constructor in the order BackColor,
					// color, the same as in every case below.
					color = ToColor( m_nBackColorActive);
					BackColor = ToColor( m_nForeColorActive);
					sText = m_strStateTextActive;
					sTextID = m_strStateTextIDActive;
					img = m_IconActive;
					break;

				case AlarmStates.ActiveAck:
					color = ToColor( m_nBackColorActiveAck);
					BackColor = ToColor( m_nForeColorActiveAck);
					sText = m_strStateTextActiveAck;
					sTextID = m_strStateTextIDActiveAck;
					img = m_IconActiveAck;
					break;

				case AlarmStates.Inactive:
					color = ToColor( m_nBackColorInactive);
					BackColor = ToColor( m_nForeColorInactive);
					sText = m_strStateTextInactive;
					sTextID = m_strStateTextIDInactive;
					img = m_IconInactive;
					break;

				case AlarmStates.InactiveAck:
				case AlarmStates.Cleared:
					color = ToColor( m_nBackColorInactiveAck);
					BackColor = ToColor( m_nForeColorInactiveAck);
					sText = m_strStateTextInactiveAck;
					sTextID = m_strStateTextIDInactiveAck;
					img = m_IconInactiveAck;
					break;
			}
			// The class's save flag is passed on; the last argument is always false here.
			return new AlarmStateInfo( img, sText, sTextID, BackColor, color, this.Save, false);
		}
		/// <summary>
		/// Must run after construction for GetStateText and GetStateInfo to return texts. Each call
		/// looks up all four IDs again through the language manager, so calling it again after a
		/// language switch refreshes them.
		/// </summary>
		internal void LanguageChanged()
		{
			this.m_strStateTextActive = m_LanguageSwitch.GetAlarmClassText( this.m_strStateTextIDActive);
			this.m_strStateTextActiveAck = m_LanguageSwitch.GetAlarmClassText( this.m_strStateTextIDActiveAck);
			this.m_strStateTextInactive = m_LanguageSwitch.GetAlarmClassText( this.m_strStateTextIDInactive);
			this.m_strStateTextInactiveAck = m_LanguageSwitch.GetAlarmClassText( this.m_strStateTextIDInactiveAck);
		}
	}
}
