/*
 * Keeps each design-time class as a string in assembly-qualified form: the full type name, a
 * comma, then the assembly display name with version, culture and public key token. The fields are
 * public const strings on a class with no access modifier, which C# makes internal at top level.
 * This is the form that Type.GetType and the string constructor of
 * System.ComponentModel.DesignerAttribute accept. The compiler does not check the contents of a
 * string, so a misspelt namespace or type part only shows up when the name is resolved, not at
 * build time.
 */
using System;

namespace MelveLor.Forms
{
    /// <summary>
    /// Assembly-qualified names of design-time classes, given as strings. Code using them can then
    /// name a designer type without a compile-time reference to MelveLor.Embedded.Design. Each
    /// string must match the real type name and the full assembly identity: name, version, culture
    /// and public key token. When the design assembly's version or signing key changes, every entry
    /// here has to be updated together, or the type cannot be resolved.
    /// </summary>
    class DesignerAssemblyRefNames
    {
    /// <summary>
    /// The printing designers are in MelveLor.Forms.Printing.Design, and the alarm and recipe
    /// printing ones in their own sub-namespaces. The namespace in each string must match the real
    /// type.
    /// </summary>
    public const string PrintingVariableDesigner = "MelveLor.Forms.Printing.Design.VariableDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// The text after the first comma is identical in every entry here, so the design assembly's
    /// identity lives in one repeated suffix and only the type part varies.
    /// </summary>
    public const string PrintFormRootDesigner = "MelveLor.Forms.Printing.Design.PrintFormRootDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// Most print designer fields carry a Printing prefix that the type name lacks; for example,
    /// PrintingPictureDesigner maps to the type PictureDesigner. Field names are chosen by hand and
    /// do not have to match the string.
    /// </summary>
    public const string PrintingPictureDesigner = "MelveLor.Forms.Printing.Design.PictureDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public  const string PageElementDesigner = "MelveLor.Forms.Printing.Design.PageElementDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public  const string ListPageElementDesigner = "MelveLor.Forms.Printing.Design.PageElementDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// The plain table designer is in Printing.Design, and the alarm and recipe table designers
    /// that follow reuse the TableDesigner suffix in other namespaces.
    /// </summary>
    public const string PrintingTableDesigner = "MelveLor.Forms.Printing.Design.TableDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// The alarm-related printing designers are in MelveLor.Forms.Printing.Alarm.Design, not in
    /// MelveLor.Forms.Printing.Design.
    /// </summary>
    public const string PrintingAlarmTableDesigner = "MelveLor.Forms.Printing.Alarm.Design.AlarmTableDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// The historical variant puts Historical in front of AlarmTableDesigner, as the screen entry
    /// HistoricalAlarmListDesigner does with AlarmListDesigner.
    /// </summary>
    public const string PrintingHistoricalAlarmTableDesigner = "MelveLor.Forms.Printing.Alarm.Design.HistoricalAlarmTableDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// The recipe table designer sits in MelveLor.Forms.Printing.Recipe.Design, so its string
    /// differs from its alarm neighbours in the namespace part too.
    /// </summary>
    public const string PrintingRecipeTableDesigner = "MelveLor.Forms.Printing.Recipe.Design.RecipeTableDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// The date/time print designer returns to MelveLor.Forms.Printing.Design, like the first
    /// printing entries.
    /// </summary>
    public  const string PrintingDateTimeDesigner = "MelveLor.Forms.Printing.Design.DateTimeDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";

    /// <summary>
    /// From here on, the designers for the screen controls. Most are in MelveLor.Forms.Design.
    /// The exceptions are the trend, alarm, logging, recipe, user management and language switching
    /// designers, which use their own sub-namespaces.
    /// </summary>
    public const string BarDesigner = "MelveLor.Forms.Design.BarDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// ComboBoxDesigner and ComboBoxBaseDesigner are two separate type names in two namespaces, so
    /// one cannot stand in for the other.
    /// </summary>
    public const string ComboBoxDesigner = "MelveLor.Forms.Design.ComboBoxDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// The combo box base designer is in MelveLor.Forms.Internals.Design, as is ListBoxBaseDesigner
    /// below, so these two strings carry Internals in the type part.
    /// </summary>
    public const string ComboBoxBaseDesigner = "MelveLor.Forms.Internals.Design.ComboBoxBaseDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// Screen entries mostly take the form MelveLor.Forms.Design.&lt;Name&gt;Designer, with the
    /// field named the same as the type, as here.
    /// </summary>
    public const string CommandButtonDesigner = "MelveLor.Forms.Design.CommandButtonDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string CheckBoxDesigner = "MelveLor.Forms.Design.CheckBoxDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string DateTimeInDesigner = "MelveLor.Forms.Design.DateTimeInDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string DateTimeOutDesigner = "MelveLor.Forms.Design.DateTimeOutDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string ExtendedSliderDesigner = "MelveLor.Forms.Design.ExtendedSliderDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string GroupBoxDesigner = "MelveLor.Forms.Design.GroupBoxDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string KeyDesigner = "MelveLor.Forms.Design.KeyDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string LabelDesigner = "MelveLor.Forms.Design.LabelDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string ListBoxDesigner = "MelveLor.Forms.Design.ListBoxDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string ListBoxBaseDesigner = "MelveLor.Forms.Internals.Design.ListBoxBaseDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string ListViewDesigner = "MelveLor.Forms.Design.ListViewDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string MeterDesigner = "MelveLor.Forms.Design.MeterDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string MoveDesigner = "MelveLor.Forms.Design.MoveDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string PicutreBoxDesigner = "MelveLor.Forms.Design.PictureBoxDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string RadioButtonDesigner = "MelveLor.Forms.Design.RadioButtonDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string ScaleDesigner = "MelveLor.Forms.Design.ScaleDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string ScrollBarDesigner = "MelveLor.Forms.Design.ScrollBarDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string ShapeDesigner = "MelveLor.Forms.Design.ShapeDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string SliderDesigner = "MelveLor.Forms.Design.SliderDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string SwitchDesigner = "MelveLor.Forms.Design.SwitchDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string SymbolDesigner = "MelveLor.Forms.Design.SymbolDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string TabControlDesigner = "MelveLor.Forms.Design.TabControlDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// TabPageDesigner has no counterpart among the _ClassDescriptions texts, which describe
    /// TabControl only.
    /// </summary>
    public const string TabPageDesigner = "MelveLor.Forms.Design.TabPageDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// The trend designers, including XYGraphDesigner, are in MelveLor.Forms.Trend.Design.
    /// </summary>
    public const string TrendChartDesigner = "MelveLor.Forms.Trend.Design.TrendChartDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// The legend and time designers sit with the chart designer in MelveLor.Forms.Trend.Design,
    /// beside the MelveLor.Forms.Trend namespace of their class description texts.
    /// </summary>
    public const string TrendLegendDesigner = "MelveLor.Forms.Trend.Design.TrendLegendDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string TrendTimeDesigner = "MelveLor.Forms.Trend.Design.TrendTimeDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// After the trend entries, VarIn and VarOut go back to MelveLor.Forms.Design. The entries are
    /// not sorted by namespace, so each string's namespace has to be checked on its own.
    /// </summary>
    public const string VarInDesigner = "MelveLor.Forms.Design.VarInDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string VarOutDesigner = "MelveLor.Forms.Design.VarOutDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string XYGraphDesigner = "MelveLor.Forms.Trend.Design.XYGraphDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// The user management designers are in MelveLor.Forms.UserManagement.Design.
    /// </summary>
    public const string UserManagementListDesigner = "MelveLor.Forms.UserManagement.Design.UserManagementListDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";  
    /// <summary>
    /// The user management combo box designer shares its namespace with the list designer, not with
    /// ComboBoxDesigner in MelveLor.Forms.Design.
    /// </summary>
    public const string UserManagementComboBoxDesigner = "MelveLor.Forms.UserManagement.Design.UserManagementComboBoxDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// Although it is listed under the user management heading, this entry's namespace is
    /// MelveLor.Forms.LanguageSwitching.Design.
    /// </summary>
    public const string LanguageComboBoxDesigner = "MelveLor.Forms.LanguageSwitching.Design.LanguageComboBoxDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// ButtonBaseDesigner is in MelveLor.Forms.Design, not in Internals.Design where the combo box
    /// and list box base designers are.
    /// </summary>
    public const string ButtonBaseDesigner = "MelveLor.Forms.Design.ButtonBaseDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// The alarm list designers are in MelveLor.Forms.Alarm.Design, next to the Forms.Alarm
    /// namespace of the controls.
    /// </summary>
    public const string AlarmLineDesigner = "MelveLor.Forms.Alarm.Design.AlarmLineDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// The AlarmList and HistoricalAlarmList designers are separate types, matching the two
    /// separate class description texts in the Alarm block of ClassDescriptions.cs.
    /// </summary>
    public const string AlarmListDesigner = "MelveLor.Forms.Alarm.Design.AlarmListDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    public const string HistoricalAlarmListDesigner = "MelveLor.Forms.Alarm.Design.HistoricalAlarmListDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// Though it is placed under the alarm heading, the logging list designer has its own
    /// MelveLor.Forms.Logging.Design namespace.
    /// </summary>
    public const string HistoricalLoggingListDesigner = "MelveLor.Forms.Logging.Design.HistoricalLoggingListDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    /// <summary>
    /// The recipe list designer is in MelveLor.Forms.Recipe.Design, while the recipe table print
    /// designer above is in Printing.Recipe.Design, so the two recipe strings differ in more than
    /// the type name.
    /// </summary>
    public const string RecipeListDesigner = "MelveLor.Forms.Recipe.Design.RecipeListDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    
    

    }
}
