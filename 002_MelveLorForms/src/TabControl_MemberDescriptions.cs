/*
 * Holds German texts for a tab control's members. They cover appearance (style, tab size, padding,
 * position, scroll buttons), page selection with its events, and what happens when authorisation
 * hides or disables a page. They also describe when the page's process variables are registered
 * with the variable core.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class TabControl_MemberDescriptions
    {
        public const string BackgroundImage = "Legt das Hintergrundbild für den Karteireiterbereich fest";
        public const string ClassDescription = "Karteikartensteuerelement";
        public const string FocusRect = "Legt fest, ob der selekierte Karteireiter durch ein gestricheltes Rechteck innerhalb des Steuerelementes angezeigt werden soll";
        public const string ScrollButtonSize = "Legt die Abmessungen der Schaltfläche zum Scrollen der Karteireiter fest";
        public const string SelectedIndex = "Legt fest, welche Karteikarte aktiv ist";
        /// <summary>
        /// SelectedIndexChanging is described as raised before the current page changes, and
        /// SelectedIndexChanged after it.
        /// </summary>
        public const string SelectedIndexChanged = "Wird ausgelöst, wenn die aktuelle 'TabPage' wechselt";
        public const string SelectedIndexChanging = "Wird ausgelöst, bevor die aktuelle TabPage wechselt";
        public const string SelectedTab = "Gibt zurück, welche Karteikarte aktiv ist";
        public const string TabControlStyle = "Legt fest, mit welchem Stil das Steuerelement gezeichnet wird";
        public const string TabMinSize = "Legt die minimale Abmessung der Karteireiter fest";
        public const string TabPadding = "Legt den Abstand zwischen den Karteireitern fest";
        public const string TabPages = "Enthält die Karteikarten des Steuerelementes";
        public const string TabPosition = "Legt fest. an welcher Kante des Steuerelementes die Karteireiter gezeichnet werden";
        /// <summary>
        /// Covers which page becomes active when the current page is disabled or hidden for lack of
        /// authorisation.
        /// </summary>
        public const string TabReactivationMode = "Legt fest, welche Karteikarte aktiviert wird, wenn die aktuelle Karteikarte durch eine fehlende Authorisierung deaktiviert oder unsichtbar geschaltet wird";
        public const string VariableDeactivationMode = "Legt fest, wann und wie die auf dem Steuerelement verwendeten Prozessvariablen beim Variablenkern angemeldet werden";
    }
}
