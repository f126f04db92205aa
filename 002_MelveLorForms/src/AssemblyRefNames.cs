namespace MelveLor.Forms
{
	/// <summary>
	/// Beinhaltet die AssemblyQualifiedNames der RaldeRen-Komponenten.
	/// </summary>
	internal class AssemblyRefNames
	{
		// Editoren

		/// <summary>
		/// AssemblyQualifiedName des mit dem FontClassEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string FontClassEditor
			= "MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem ColorCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string ColorCollectionEditor
			= "MelveLor.Forms.Design.ColorCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem ColorEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string ColorEditor
			= "MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem TextGroupEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string TextGroupEditor
			= "MelveLor.LanguageSwitching.Design.TextGroupEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem TextPrefixEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string TextPrefixEditor
			= "MelveLor.LanguageSwitching.Design.TextPrefixEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem ImageCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string ImageCollectionEditor
			= "MelveLor.Forms.Design.ImageCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem KeyCodeEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string KeyCodeEditor
			= "MelveLor.Services.Design.KeyCodeEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem TrendEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// mit im Embedded.Design enthalten.
		/// </remarks>
		public const string TrendEditor
			= "MelveLor.Trend.Design.TrendEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem AlarmColumnCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string AlarmColumnCollectionEditor
			= "MelveLor.Forms.Alarm.Design.AlarmColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem LimitCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string LimitCollectionEditor
			= "MelveLor.Forms.Design.LimitCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem StringCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string StringCollectionEditor
			= "MelveLor.Forms.Design.StringCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem CurveCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// mit im Embedded.Design enthalten.
		/// </remarks>
		public const string CurveCollectionEditor
			= "MelveLor.Forms.Trend.Design.CurveCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem ApplicationCommandEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string ApplicationCommandEditor
			= "MelveLor.Forms.Design.ApplicationCommandEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem HistoricalAlarmListColumnCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string HistoricalAlarmListColumnCollectionEditor
			= "MelveLor.Forms.Design.HistoricalAlarmListColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem ListViewColumnCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string ListViewColumnCollectionEditor
			= "MelveLor.Forms.Design.ListViewColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem TestEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string TestEditor
			= "MelveLor.Forms.Design.TestEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem RecipeListColumnCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string RecipeListColumnCollectionEditor
			= "MelveLor.Forms.Recipe.Design.RecipeListColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
				
		/// <summary>
		/// AssemblyQualifiedName des mit dem RecipeClassEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string RecipeClassEditor
			= "MelveLor.Forms.Recipe.Design.RecipeClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem UnitClassEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string UnitClassEditor
			= "MelveLor.DataAccess.Design.UnitClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem TabPageCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string TabPageCollectionEditor
			= "MelveLor.Forms.Design.TabPageCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem TrendLegendColumnCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string TrendLegendColumnCollectionEditor
			= "MelveLor.Forms.Design.TrendLegendColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem EventAgentCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string EventAgentCollectionEditor
			= "MelveLor.Forms.Design.EventAgentCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem FormNameEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string FormNameEditor
			= "MelveLor.Forms.Design.FormNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem PropertyBindingCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string PropertyBindingCollectionEditor
			= "MelveLor.Forms.Design.PropertyBindingCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem VWItemNameEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string VWItemNameEditor
			= "MelveLor.DataAccess.Design.VWItemNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem VWItemNameParamEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string VWItemNameParamEditor
			= "MelveLor.DataAccess.Design.VWItemNameParamEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem LocalizedTextIDEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string LocalizedTextIDEditor
			= "MelveLor.LanguageSwitching.Design.LocalizedTextIDEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem UserManagementListColumnCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string UserManagementListColumnCollectionEditor
			= "MelveLor.Forms.UserManagement.Design.UserManagementListColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem PageSettingsEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string PageSettingsEditor
			= "MelveLor.Forms.Printing.Design.PageSettingsEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem PrinterFormCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string PrinterFormCollectionEditor
			= "MelveLor.Forms.Printing.Design.PrinterFormCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem PrinterFormNameEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string PrinterFormNameEditor
			= "MelveLor.Forms.Design.PrinterFormNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem AlarmTableColumnCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string AlarmTableColumnCollectionEditor
			= "MelveLor.Forms.Printing.Alarm.Design.AlarmTableColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem HistoricalAlarmTableColumnCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string HistoricalAlarmTableColumnCollectionEditor
			= "MelveLor.Forms.Printing.Alarm.Design.HistoricalAlarmTableColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

		/// <summary>
		/// AssemblyQualifiedName des mit dem RecipeTableColumnCollectionEditor registrierten Typen.
		/// </summary>
		/// <remarks>
		/// In RaldeRen.VisiDesign registrierung mit anderem Suffix "Designer"
		/// </remarks>
		public const string RecipeTableColumnCollectionEditor
			= "MelveLor.Forms.Printing.Recipe.Design.RecipeTableColumnCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
	}
}
