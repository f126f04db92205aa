namespace MelveLor.LanguageSwitching
{
	/// <summary>
	/// Cause of a <see cref="TextChangeEventArgs"/> notification.
	/// </summary>
	public enum TextChangedBy
	{
		/// <summary>A language change</summary>
		Language,
		/// <summary>The Text, TextGroup or TextType properties have changed</summary>
		Property,
		LanguageSwitch = Language,
		LanguageSwitching = Language,
		UserChangeNow = Property,
	}

	/// <summary>
	/// Cause of a <see cref="StateTextChangeEventArgs"/> notification.
	/// </summary>
	public enum StateTextChangedBy
	{
		/// <summary>A language change</summary>
		Language,
		/// <summary>A text property has changed</summary>
		Property,
		/// <summary>A new state was loaded</summary>
		State,
		StateChanged = State,
		StateTextUpdate = State,
		ItemValueChange = State,
	}
}
