using System.Drawing.Design;
using System.Xml.Serialization;
using System.ComponentModel;
using MelveLor;
using MelveLor.Forms;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms {
#pragma warning disable 1591

    /// <summary>
    /// This short class text is a separate constant from the longer ClassDescription in
    /// Bar_MemberDescriptions, so the two can differ.
    /// </summary>
    internal class Bar_ClassDescriptions {

        public const string Description = "Füllstandsanzeige";
    }

    internal class CheckBox_ClassDescriptions {

        public const string Description = "Kontrollkästchen mit erweiterten Funktionen";
    }

    internal class ComboBox_ClassDescriptions {

        public const string Description = "Kombinationsfeld mit Prozessanbindung ";
    }

    internal class CommandButton_ClassDescriptions {

        public const string Description = "Funktionsschaltfläche";
    }

    internal class DateTimeIn_ClassDescriptions {

        /// <summary>
        /// The input text stresses language-dependent formatting, while DateTimeOut's text below is
        /// for output of date and time only.
        /// </summary>
        public const string Description = "Eingabe von (sprachabhängig) formatierten Datums-/Zeitwerten ";
    }

    internal class DateTimeOut_ClassDescriptions {

        public const string Description = "Ausgabe von Datum und Uhrzeit";
    }

    internal class ExtendedSlider_ClassDescriptions {

        public const string Description = "Schieberegler mit Hintergrund";
    }

    internal class GroupBox_ClassDescriptions {

        public const string Description = "Gruppierungscontainer";
    }

    /// <summary>
    /// ItemServer's text is for access to a process value with no set meaning, and
    /// StateItemServer's text further down narrows this to a range of an integer process variable.
    /// </summary>
    internal class ItemServer_ClassDescriptions {

        public const string Description = "Komponente zum Zugriff auf einen Prozesswert ohne bestimmte Interpretation";
    }

    internal class Key_ClassDescriptions {

        public const string Description = "Schaltfläche mit Prozessanbindung ";
    }

    internal class Label_ClassDescriptions {

        /// <summary>
        /// The text names three sources of label content that can be combined: fixed text, text
        /// tied to a variable value, and language-switched text.
        /// </summary>
        public const string Description = "Text (fest, variablenwertbezogen und/oder sprachumgeschaltet)";
    }

    internal class Language_ClassDescriptions {

        public const string Description = "Komponente zur Steuerung der Sprache in der Applikation";
    }

    internal class ListBox_ClassDescriptions {

        public const string Description = "Listenfeld";
    }

    internal class ListView_ClassDescriptions {

        public const string Description = "Mehrspaltiges Listenfeld ";
    }

    internal class Meter_ClassDescriptions {

        public const string Description = "Zeigerinstrument";
    }

    internal class Move_ClassDescriptions {

        public const string Description = "In Abhängigkeit von Prozessvariablenwerten in X- und Y-Richtung verschiebbarer Container/Grafik";
    }

    internal class PictureBox_ClassDescriptions {

        public const string Description = "Anzeige verschiedener Grafiken in Abhängigkeit von einem Prozessvariablenwert";
    }

    internal class RadioButton_ClassDescriptions {

        public const string Description = "Optionsfeld mit Anbindung an einen Prozessvariablenwert";
    }

    internal class Scale_ClassDescriptions {

        public const string Description = "Skala";
    }

    internal class ScrollBar_ClassDescriptions {

        public const string Description = "Bildlaufleiste mit vergrößerbaren Bedienelementen ";
    }

    internal class Shape_ClassDescriptions {

        public const string Description = "Geometrische Form mit Farbumschlag";
    }

    /// <summary>
    /// Slider's text is for a slider without a background, and ExtendedSlider's text above is for
    /// one with a background.
    /// </summary>
    internal class Slider_ClassDescriptions {

        public const string Description = "Schieberegler ohne Hintergrund";
    }

    internal class StateItemServer_ClassDescriptions {

        public const string Description = "Komponente zum Zugriff auf einen Bereich einer ganzzahligen Prozessvariablen";
    }
    
    internal class Switch_ClassDescriptions {

        public const string Description = "Schalter mit Prozessanbindung";
    }
    
    /// <summary>
    /// Shape and Symbol texts both describe a colour change: Shape's for a geometric form, Symbol's
    /// for a graphic.
    /// </summary>
    internal class Symbol_ClassDescriptions {

        public const string Description = "Grafik mit Farbumschlag";
    }

    internal class TabControl_ClassDescriptions {

        public const string Description = "Karteikartensteuerelement";
    }
    
    internal class TouchKeyboard_ClassDescriptions {

        public const string Description = "Komponente zum Aufruf der Bildschirmtastatur";
    }

    internal class UserManagementDialogs_ClassDescriptions {

        public const string Description = "Komponente, die die Dialoge der Benutzerverwaltung zur Verfügung stellt";
    }

    internal class VarIn_ClassDescriptions {

        public const string Description = "Alphanumerischen Ein-/Ausgabe von Prozesswerten";
    }

    internal class VarOut_ClassDescriptions {

        public const string Description = "Alphanumerischen Ausgabe von Prozesswerten";
    }

    /// <summary>
    /// Process_ClassDescriptions stays in MelveLor.Forms; its text covers access to remote
    /// processes and starting and stopping local ones.
    /// </summary>
    internal class Process_ClassDescriptions {

        public const string Description = "Unterstützt den Zugriff auf Remote-Prozesse und erlaubt das Starten und Stoppen lokaler Prozesse";
    }

    #region Namespace MelveLor.Forms.Alarm


    namespace Alarm
    {
        /// <summary>
        /// A nested namespace declaration, so these classes are in MelveLor.Forms.Alarm. Moving
        /// them changes their fully qualified names.
        /// </summary>
        internal class AlarmLine_ClassDescriptions
    {

        /// <summary>
        /// From code in MelveLor.Forms outside this block, this constant is reached as
        /// Alarm.AlarmLine_ClassDescriptions.Description.
        /// </summary>
        public const string Description = "Statusanzeige auf das Meldesystem";
        
    }

    internal class AlarmList_ClassDescriptions {

        public const string Description = "Anzeige von Meldungen in Form einer Liste";
    }

    /// <summary>
    /// The AlarmList and HistoricalAlarmList texts separate a list of messages from a view on the
    /// messages the system has recorded.
    /// </summary>
    internal class HistoricalAlarmList_ClassDescriptions
    {

        public const string Description = "Ansicht auf die vom System aufgezeichneten Meldungen in Form einer Liste";
        
    }
    }
    #endregion

    #region Namespace MelveLor.Forms.LanguageSwitching
    namespace LanguageSwitching
    {


    /// <summary>
    /// This is in MelveLor.Forms.LanguageSwitching, which matches the namespace in
    /// LanguageComboBoxDesigner's type name.
    /// </summary>
    internal class LanguageComboBox_ClassDescriptions {

        /// <summary>
        /// Language_ClassDescriptions, the text for the language component, stays in
        /// MelveLor.Forms; only this combo box variant is in the LanguageSwitching sub-namespace.
        /// </summary>
        public const string Description = "Umschaltung der Sprache über ein Kombinationsfeld";
    }
    }
    #endregion

    #region Namespace MelveLor.Forms.Logging
    namespace Logging
    {


    /// <summary>
    /// This is in MelveLor.Forms.Logging, which matches the namespace in
    /// HistoricalLoggingListDesigner's type name.
    /// </summary>
    internal class HistoricalLoggingList_ClassDescriptions
    {

        /// <summary>
        /// HistoricalLoggingList is the only class in the Logging block; its text is for a list
        /// view on recorded log entries.
        /// </summary>
        public const string Description = "Ansicht auf die vom System aufgezeichneten Protokolleinträge in Form einer Liste";
        
    }
    }
    #endregion

    #region Namespace MelveLor.Forms.Recipe

    namespace Recipe
    {
        /// <summary>
        /// These are in MelveLor.Forms.Recipe, so they are referred to by that qualified name
        /// from outside this namespace.
        /// </summary>
        internal class RecipeClassHandler_ClassDescriptions
    {

        /// <summary>
        /// RecipeClassHandler's text is for the component that controls recipes, and RecipeList's
        /// text below is for a table of file or value information about one recipe definition.
        /// </summary>
        public const string Description = "Komponente, die die Steuerung von Rezepten in der Applikation erlaubt";
        
    }

    internal class RecipeList_ClassDescriptions {

        public const string Description = "Datei, - oder Werteinformationen zu einer Rezeptdefinition in Form einer Tabelle";
    }

    
    }

    #endregion

    #region Namespace MelveLor.Forms.Trend

    namespace Trend
    {
        /// <summary>
        /// TrendChart, TrendLegend and TrendTime are in MelveLor.Forms.Trend. The legend and time
        /// texts both refer to 'TrendChart' by name.
        /// </summary>
        internal class TrendChart_ClassDescriptions
    {

        public const string Description = "Zeitlicher Verlauf von Trendwerten als Diagramm";
        
    }

    internal class TrendLegend_ClassDescriptions {

        /// <summary>
        /// The quoted 'TrendChart' is part of the string, so renaming TrendChart_ClassDescriptions
        /// or its control leaves this text unchanged.
        /// </summary>
        public const string Description = "Legende zu einem 'TrendChart'";
        
    }

    internal class TrendTime_ClassDescriptions
    {
       
        public const string Description = "Steuerung der Zeitachse eines 'TrendChart'";
        
    }
    }
    #endregion

#pragma warning restore 1591
}

#region Namespace MelveLor.Alarm.Commands
namespace MelveLor.Alarm.Commands
{
#pragma warning disable 1591

    /// <summary>
    /// This class is in MelveLor.Alarm.Commands, outside MelveLor.Forms. It follows the
    /// member-description naming even though it holds only a class description.
    /// </summary>
    internal class UpdateList_MemberDescriptions
    {

        /// <summary>
        /// Code outside MelveLor.Alarm.Commands reaches this constant through the full namespace or
        /// a using directive for it. Its text is for refreshing the data in the historical alarm
        /// list.
        /// </summary>
        public const string ClassDescription = "Aktualisiert die Daten in der historischen Alarmliste";

    }

#pragma warning restore 1591
}
#endregion
