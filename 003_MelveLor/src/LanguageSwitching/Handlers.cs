namespace MelveLor.LanguageSwitching
{
	/// <summary>
	/// Handler for the LanguageChange event
	/// </summary>
	public delegate void LanguageChangeHandler(object sender, LanguageChangeEventArgs e);

	/// <summary>
	/// Handler for the TextChange event
	/// </summary>
	public delegate void TextChangeHandler(object sender, TextChangeEventArgs e);

	/// <summary>
	/// Handler for the StateTextChange event
	/// </summary>
	public delegate void StateTextChangeHandler(object sender, StateTextChangeEventArgs e);
}
