namespace MelveLor.LanguageSwitching
{
	/// <summary>
	/// Tells where the text of a localized text property is looked up. The application types
	/// (ClientApplication, ServerApplication, UserApplication) read the project's user texts, all
	/// others the system texts.
	/// </summary>
	public enum TextTypes
	{
		ClientApplication,
		ServerApplication,
		UserApplication,
		Application,
		ServerSystem,
		SystemText,
		System,
		TranslatedText,
		Constant,
		Resource,
		Business,
		Dialog,
		Dialogs,
		TON,
		Text,
		Language,
		Non,
		Standard,
		NoText,
		Base,
		Tooltips,
		Designtime,
		Label,
		Labels,
		StaticText,
		Static,
		Hardcoded,
		HardCoded,
		Message,
		MessageBox,
		Localized,
		TextGroup,
		Runtime,
		RaldeRenElementText,
		Project,
		Category,
		Specific,
		Any,
	}
}
