using System;
using MelveLor.LanguageSwitching;

namespace MelveLor.Internals.LanguageSwitching
{
	/// <summary>
	/// What all localized texts have in common.
	/// </summary>
	public interface ILocalizedTextBase
	{
		TextTypes TextType { get; set; }
		string TextGroup { get; set; }
		string Text { get; set; }
		string DisplayText { get; }
	}

	/// <summary>
	/// A text looked up in a text group.
	/// </summary>
	public interface ILocalizedText : ILocalizedTextBase
	{
		event TextChangeHandler TextChange;
	}

	/// <summary>
	/// A text that depends on a state.
	/// </summary>
	public interface ILocalizedStateText : ILocalizedTextBase
	{
		void LoadStateText(long state);
		event StateTextChangeHandler StateTextChange;
	}

	/// <summary>
	/// A font given by its font class.
	/// </summary>
	public interface ILocalizedFont
	{
		string FontClass { get; set; }
		System.Drawing.Font GetFont();
	}

	/// <summary>
	/// A date and time format.
	/// </summary>
	public interface IDateTimeFormat
	{
		DateTimeMode Mode { get; set; }
		string FormatDate { get; set; }
		string FormatTime { get; set; }
		string FormatDateTime(DateTime dt);
	}
}
