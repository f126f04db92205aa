/*
 * Holds German description texts for the process-value input and output controls, the argument of
 * the input limit events, and two variable binding types, as internal const strings named after
 * the members they describe. VarIn and VarOut share many texts word for word. VarOut carries none
 * of the limit, filter or editing members, so a new display-related text usually belongs in both
 * classes.
 */
namespace MelveLor.Forms {
    /// <summary>
    /// Texts starting with "Wird ausgelöst" describe events, as does VerifyEditValue, and the rest
    /// describe properties. Members follow ClassDescription in case-insensitive alphabetical order.
    /// </summary>
    internal class VarIn_MemberDescriptions {
        public const string ClassDescription = "Steuerelement zur alphanumerischen Ein-/Ausgabe von Prozesswerten";
        public const string Border = "Umrandung des Steuerelementes";
        public const string Change = "Wird ausgelöst, wenn sich der Wert der Prozessvariablen ändert.\n";
        public const string ChangedByEditing = "Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird";
        public const string CharacterFilter = "Legt eine Eingabefilter für Zeichenketten fest";
        public const string DataBackColor = "Gibt die Hintergrundfarbe der Variablenwertanzeige an";
        public const string DataBackColorDisabled = "Legt die Hintergrundfarbe im Bereich der Werteanzeige fest, wenn das Steuerelement deaktiviert ist";
        public const string DataBorder = "Legt die Umrandung der Variablenwertanzeige fest";
        public const string EditStateChange = "Wird ausgelöst, wenn das Steuerelement den Editierstatus ändert\n";
        /// <summary>
        /// FocusNext, RestoreOnLostFocus, SelectTextOnGotFocus and WriteOnReturn together describe
        /// the edit cycle. The value is selected on focus and written on RETURN/ENTER, after which
        /// focus moves on in tab order; if restoring is set, leaving without confirming resets the
        /// unconfirmed input.
        /// </summary>
        public const string FocusNext = "Legt fest, ob der Focus nach Schreiben des Wertes zum nächsten Steuerelement in der TAB-Reihenfolge springen soll\n";
        public const string Font = "Legt die Schriftart fest, die zur textuellen Darstellung verwendet werden soll";
        public const string FontClass = "Legt einen Satz von unterschiedlichen Schriftarten fest";
        public const string ForeColor = "Legt die Textfarbe im Steuerelement fest";
        public const string ForeColorDisabled = "Legt die Schriftfarbe für den deaktivierte Zustand fest";
        public const string Format = "Legt das Ein-/Ausgabeformat bei numerischen Prozesswerten fest";
        public const string InnerMargin = "Legt den Abstand zwischen den Ein-/Ausgabebereichen und den äußeren Abmessungen des Steuerelementes fest";
        /// <summary>
        /// InvalidInput and ValidInput are the two outcomes for a typed character. InvalidInput is
        /// tied to CharacterFilter, while ValidInput is worded against the control's input rules in
        /// general.
        /// </summary>
        public const string InvalidInput = "Wird ausgelöst, wenn ein in das Steuerelement eingegebenes Zeichen gegen die in 'CharacterFilter' festgelegte Filterregel verstößt";
        public const string Label = "Legt das Aussehen des Bereiches fest, der die Prozessvariablenbeschreibung darstellt";
        /// <summary>
        /// Limit is the general limit event, while LimitMaxViolation and LimitMinViolation name the
        /// side crossed; LimitCheck decides whether and how the check runs at all.
        /// </summary>
        public const string Limit = "Wird ausgelöst, wenn eine Eingabegrenze über-/unterschritten wurde";
        public const string LimitCheck = "Legt fest, ob und wie eine Eingabebereichsbegrenzung durchgeführt werden soll";
        public const string LimitMax = "Legt die obere Eingabegrenze für das Steuerelement fest";
        public const string LimitMaxViolation = "Wird ausgelöst, wenn der in LimitMax angegebene Grenzwert überschritten wird";
        public const string LimitMin = "Legt die untere Eingabegrenze für das Steuerelement fest";
        public const string LimitMinViolation = "Wird ausgelöst, wenn der in 'LimitMin' angegebene Grenzwert unterschritten wird";
        public const string Padding = "Legt einen Abstand zwischen den einzelnen Ein-/Ausgabebereichen des Steuerelementes fest";
        public const string PasswordChar = "Legt das Zeichen fest, das bei einer maskierten Eingabe verwendet werden soll";
        /// <summary>
        /// PopupInfo refers to a separate PopUpInfo component that describes the info window,
        /// rather than holding the window settings itself.
        /// </summary>
        public const string PopupInfo = "Legt fest, welche 'PopUpInfo'-Komponente das Infofenster beschreibt";
        public const string RegionLayout = "Legt die Position des Bereiches fest, der die Prozessvariablenbeschreibung enthält";
        public const string RestoreOnLostFocus = "Legt fest, ob nicht bestätigte Eingaben zurückgesetzt werden, wenn das Steuerelement die Eingabemarke verliert";
        public const string SelectTextOnGotFocus = "Legt fest, ob der Wert im Steuerelement beim Erhalt des Fokus selektiert werden soll";
        public const string Text = "Legt den Wert der angebundenen Variable als Zeichenkette fest";
        public const string TextAlign = "Gibt die horizontale Ausrichtung der Variablenwertanzeige an";
        public const string Unit = "Legt das Aussehen des Bereiches fest, der den Einheitentext darstellt";
        /// <summary>
        /// With UseItemLimits on, the limits from the process variable definition replace the
        /// control's LimitMin and LimitMax, and UseItemText likewise swaps in the definition's
        /// text.
        /// </summary>
        public const string UseItemLimits = "Legt fest, ob die in der Prozessvariablendefinition festgelegten Grenzwerte anstelle der im Steuerelement festgelegten Grenzwerte verwendet werden sollen";
        public const string UseItemText = "Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll";
        /// <summary>
        /// UseItemUnit takes the unit text from the active unit conversion rather than from the
        /// control's own settings.
        /// </summary>
        public const string UseItemUnit = "Legt fest, ob als Einheitentext der Text der aktiven Einheitenumrechnung angezeigt werden soll";
        public const string UseTouchKeyboard = "Legt fest, ob für das Steuerelement die Bildschirmtastatur zur Verfügung stehen soll";
        public const string ValidInput = "Wird ausgelöst, wenn ein eingegebenes Zeichen nicht gegen die im Steuerelement festgelegten Eingeberegeln verstößt";
        public const string VerifyEditValue = "Ereignis zur Überprüfung des Eingabewertes";
        public const string VWItem = "Anbindung an eine Prozessvariable";
        public const string WriteOnReturn = "Legt fest, ob ein neu eingegebener Wert bei Drücken der RETURN/ENTER-Taste in die angebundene Prozessvariable geschrieben werden soll";
    }

    /// <summary>
    /// InputValue is the raw value as it would be written to the variable core, while the Formatted
    /// members give display strings of the input and both limits; Direction tells which limit was
    /// crossed.
    /// </summary>
    internal class VarInLimitEventArgs_MemberDescriptions {
        public const string Direction = "Gibt zurück, welche Grenze überschritten wurde";
        public const string FormattedInputValue = "Gibt den formatierten Eingabewert zurück";
        public const string FormattedLimitMax = "Gibt die formatierte obere Eingabegrenze zurück";
        public const string FormattedLimitMin = "Gibt die formatierte untere Eingabegrenze zurück";
        public const string InputValue = "Gibt den eingegeben Wert an (wie er in den Variablenkern übertragen werden würde)";
        public const string LimitMax = "Gibt den Wert der oberen Eingabegrenze an";
        public const string LimitMin = "Gibt den Wert der unteren Eingabegrenze an";
    }

    /// <summary>
    /// The digital binding adds BitNumber and Invert to the Value and VWItem members that the plain
    /// binding below also has.
    /// </summary>
    internal class VWDigitalItemBinding_MemberDescriptions {
        public const string BitNumber = "";
        public const string Invert = "";
        public const string Value = "";
        public const string VWItem = "";
    }

    internal class VWItemBinding_MemberDescriptions {
        public const string Value = "";
        public const string VWItem = "";
    }

    /// <summary>
    /// Output-only counterpart of VarIn. The texts it shares with VarIn are identical apart from
    /// ClassDescription, Font, Label, Padding and Text.
    /// </summary>
    internal class VarOut_MemberDescriptions {
        public const string ClassDescription = "Steuerelement zur alphanumerischen Ausgabe von Prozesswerten";
        public const string Border = "Umrandung des Steuerelementes";
        public const string Change = "Wird ausgelöst, wenn sich der Wert der Prozessvariablen ändert.\n";
        public const string DataBackColor = "Gibt die Hintergrundfarbe der Variablenwertanzeige an";
        public const string DataBorder = "Legt die Umrandung der Variablenwertanzeige fest";
        public const string Font = "Ruft die Schriftart für die Anzeige von Text im Steuerelement ab oder legt diese fest";
        public const string FontClass = "Legt einen Satz von unterschiedlichen Schriftarten fest";
        public const string Format = "Legt das Ein-/Ausgabeformat bei numerischen Prozesswerten fest";
        public const string InnerMargin = "Legt den Abstand zwischen den Ein-/Ausgabebereichen und den äußeren Abmessungen des Steuerelementes fest";
        public const string Label = "Legt das Aussehen des Bereiches fest, der die Itembeschreibung darstellt";
        public const string Padding = "Legt einen Abstand zwischen den einzelnen Ausgabebereichen des Steuerelementes fest";
        public const string RegionLayout = "Legt die Position des Bereiches fest, der die Prozessvariablenbeschreibung enthält";
        /// <summary>
        /// Text is described as a runtime read of the shown value, unlike VarIn's Text, which sets
        /// the bound variable's value from a string.
        /// </summary>
        public const string Text = "Gibt zur Laufzeit den im Steuerelement dargestellten Prozessvariablenwert als Text zurück";
        public const string TextAlign = "Gibt die horizontale Ausrichtung der Variablenwertanzeige an";
        public const string Unit = "Legt das Aussehen des Bereiches fest, der den Einheitentext darstellt";
        public const string UseItemText = "Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll";
        public const string UseItemUnit = "Legt fest, ob als Einheitentext der Text der aktiven Einheitenumrechnung angezeigt werden soll";
        public const string VWItem = "Anbindung an eine Prozessvariable";
    }
}
