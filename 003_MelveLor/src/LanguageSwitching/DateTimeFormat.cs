/*
 * Turns a date/time mode and two format settings into one .NET format string and applies it. A
 * setting starting with '@' names a localized text whose value is the pattern; other settings are
 * used as the pattern itself. UpdateFormat resolves both settings when the instance is built,
 * whenever FormatDate or FormatTime change, and on each language change, so
 * LocalizedDateTimeFormat and FormatDateTime always use the last resolved patterns. Each of those
 * changes, and a Mode change, raises PropertyChanged. Dispose unsubscribes from the Localization
 * language event.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Internals.Services;

namespace MelveLor.LanguageSwitching
{
	[Editor("MelveLor.LanguageSwitching.Design.DateTimeFormatEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class DateTimeFormat : IDateTimeFormat, IDisposable
	{
		public const string DefaultTimeFormat = "hh:mm:ss tt";

		public const string DefaultDateFormat = "MM/dd/yyyy";

		[Browsable(false)]
		public event EventHandler PropertyChanged;

		private DateTimeMode m_eDateTimeMode = DateTimeMode.DateTime;

		private string m_strFormatDate = "@LongDate";

		private string m_strFormatTime = "@LongTime";


		private Localization m_Localization = new Localization();

		private string m_strLocalizedTimeFormat = "";

		private string m_strLocalizedDateFormat = "";

		private bool m_bDisposed = false;


		public DateTimeFormat() {
			this.m_Localization.LanguageChange += new LanguageChangeHandler(this.OnLanguageChange);
			this.UpdateFormat();
		}
		
		/// <summary>
		/// The first call unsubscribes from the language event; later calls do nothing.
		/// </summary>
		internal virtual void Dispose(bool bDisposing)
		{
			if (!this.m_bDisposed)
			{
				this.m_bDisposed = true;
                this.m_Localization.LanguageChange -= new LanguageChangeHandler(this.OnLanguageChange);
			}
		}
		
		public void Dispose() {
			lock (this)
			{
				if (this.m_bDisposed)
				{
					return;
				}
				this.Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
		
		~DateTimeFormat()
		{
			lock (this)
			{
				this.Dispose(false);
			}
		}

		[Description("Legt die Formatierung für das Datum fest")]
		[DefaultValue("@LongDate")]
		public string FormatDate
		{
			get
			{

				return (string) this.m_strFormatDate;
			}
			set
			{
				this.m_strFormatDate = value;
				this.UpdateFormat();
				this.FirePropertyChanged();
			}
		}

		[DefaultValue("@LongTime")]
		[Description("Legt die Formatierung für die Uhrzeit fest")]
		public string FormatTime
		{
			get
			{

				return (string) this.m_strFormatTime;
			}
			set
			{
				this.m_strFormatTime = value;
				this.UpdateFormat();
				this.FirePropertyChanged();
			}
		}

		[DefaultValue(DateTimeMode.DateTime)]
		[Description("Legt fest, ob Datum und/oder Uhrzeit zurückgegeben werden")]
		public DateTimeMode Mode
		{
			get
			{

				return (DateTimeMode)this.m_eDateTimeMode;
			}
			set
			{
				this.m_eDateTimeMode = value;
				this.FirePropertyChanged();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string LocalizedDateTimeFormat
		{
			get
			{
				// Joins the resolved patterns in the order the mode names; for DateTime with the
				// built-in defaults this gives "MM/dd/yyyy hh:mm:ss tt". An unknown mode gives an
				// empty string.
				switch (this.m_eDateTimeMode)
				{
					case DateTimeMode.DateOnly:
						return (string)this.m_strLocalizedDateFormat;
					case DateTimeMode.TimeOnly:
						return (string)this.m_strLocalizedTimeFormat;
					case DateTimeMode.DateTime:
						return (string)(this.m_strLocalizedDateFormat + " " + this.m_strLocalizedTimeFormat);
					case DateTimeMode.TimeDate:
						return (string)(this.m_strLocalizedTimeFormat + " " + this.m_strLocalizedDateFormat);
					case DateTimeMode.DateCRTime:
						return (string)(this.m_strLocalizedDateFormat + "\n" + this.m_strLocalizedTimeFormat);
					case DateTimeMode.TimeCRDate:
						return (string)(this.m_strLocalizedTimeFormat + "\n" + this.m_strLocalizedDateFormat);
					default:
						return "";
				}
			}
		}

		public override string ToString()
		{
			return this.FormatDateTime(TimeTools.Now);
		}

		/// <summary>
		/// Formats with the current culture; if the pattern throws, the DateTime's default ToString
		/// result is returned instead.
		/// </summary>
		public string FormatDateTime(DateTime dt)
		{
			try
			{
				return (string)dt.ToString(this.LocalizedDateTimeFormat, System.Globalization.DateTimeFormatInfo.CurrentInfo);
			}
			catch
			{
				return (string)dt.ToString();
			}
		}


		private void UpdateFormat()
		{
			string strID;
			// For example "@LongTime" looks up "Components.Time.TimeFormats.LongTime". An empty
			// setting skips the lookup and becomes an empty pattern.
			if (this.m_strFormatTime.Length > 0 && this.m_strFormatTime[0] == '@')
			{
				strID = "Components.Time.TimeFormats." + this.m_strFormatTime.Substring(1);
                this.m_strLocalizedTimeFormat = Localization.GetText(TextTypes.ServerSystem, strID);
                // A lookup that gives null or only echoes the key back (as an unknown text does)
                // counts as not found, so the built-in default pattern is used.
                if (this.m_strLocalizedTimeFormat == null || this.m_strLocalizedTimeFormat == strID)
				{
					this.m_strLocalizedTimeFormat = "hh:mm:ss tt";
				}
			}
			else
			{
				this.m_strLocalizedTimeFormat = this.m_strFormatTime;
			}

			if (this.m_strFormatDate.Length > 0 && this.m_strFormatDate[0] == '@')
			{
				strID = "Components.Time.DateFormats." + this.m_strFormatDate.Substring(1);
                this.m_strLocalizedDateFormat = Localization.GetText(TextTypes.ServerSystem, strID);
                // Same not-found rule as for the time: null or the key itself falls back to the
                // built-in date pattern.
                if (this.m_strLocalizedDateFormat == null || this.m_strLocalizedDateFormat == strID)
				{
					this.m_strLocalizedDateFormat = "MM/dd/yyyy";
				}
			}
			else
			{
				this.m_strLocalizedDateFormat = this.m_strFormatDate;
			}
		}

		/// <summary>
		/// A language change can change the text behind an '@' setting, so both patterns are
		/// resolved again and listeners are told.
		/// </summary>
		private void OnLanguageChange(object sender, LanguageChangeEventArgs e)
		{
			this.UpdateFormat();
			this.FirePropertyChanged();
		}
		
		/// <summary>
		/// Handler exceptions are logged and do not reach the setter or the language-change caller.
		/// </summary>
		private void FirePropertyChanged()
		{
			try
			{
				if (this.PropertyChanged != null)
				{
					this.PropertyChanged(this, new EventArgs());
				}
			}
			catch ( Exception exc)
			{
				Tools.EventLog.ExceptionLog(EventSource.LanguageSwitching, EventCategory.Error, "LanguageSwitching.Exception", exc, "DateTimeFormat.FirePropertyChanged", exc.Message);
			}
		}
	}
}
