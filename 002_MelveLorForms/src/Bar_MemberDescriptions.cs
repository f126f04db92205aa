/*
 * Collects German description texts for the fill level display control. There is one public const
 * string per member, plus ClassDescription for the control as a whole, in an internal class with
 * no logic or state. Bar_ClassDescriptions in ClassDescriptions.cs holds a separate, shorter class
 * text. Because each field is const, C# copies its value into every place that uses it at compile
 * time, and allows it wherever a constant is required, such as an attribute argument. A changed
 * text reaches its users only when they are rebuilt.
 */
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace MelveLor.Forms {
#pragma warning disable 1591

    /// <summary>
    /// Field names are used exactly as they stand, including VWItem. Texts that begin with 'Wird
    /// ausgelöst' (is raised) describe events, and the remaining texts describe settable or
    /// readable properties.
    /// </summary>
    internal class Bar_MemberDescriptions {

        /// <summary>
        /// Unlike the other fields, ClassDescription describes the control itself, a fill level
        /// display, not one of its members.
        /// </summary>
        public const string ClassDescription = "Steuerelement, das eine Füllstandsanzeige darstellt";
		
		public const string Border = "Umrandung des Steuerelementes";

        public const string Change = "Wird ausgelöst, wenn sich der angebundene Prozessvariablenwert ändert";

        public const string ChangeMono = "Legt fest, ob die als einfarbig eingestellte Füllstandsanzeige ihre Farbe beim Erreichen einer Grenze wechselt\n";

        public const string DataBackColor = "Legt die Hintergrundfarbe der Füllstandsanzeige fest";

        public const string DataBorder = "Legt die Umrandung der Variablenwertanzeige fest";

        public const string Direction = "Legt die Ausrichtung der Füllstandsanzeige fest";

        /// <summary>
        /// Long texts are joined from literals with +, and the compiler folds the concatenation
        /// into a single constant, so the field is still usable where a constant is required.
        /// </summary>
        public const string DisplayGradient = "Legt fest, ob ein fließender Farbverlauf zwischen den einzelnen Wertebereichen dargestellt " +
					"werden soll";

        public const string Format = "Legt das Format für die numerische Prozesswertdarstellung im Steuerelement fest";
        
        public const string InnerMargin = "Abstand zwischen den Steuerelementeabmessungen und den Anzeigeelementen";

        public const string Label = "Ermöglicht die Darstellung eines festen Textes oder eines Textes aus der Sprachumschaltung im Steuerelement";
        
        public const string LabelPosition = "Legt die Position der Textausgabe im Steuerelement fest";

		/// <summary>
		/// The text covers two separate cases: the value leaving a range, and the value lying
		/// exactly on a range boundary.
		/// </summary>
		public const string Limit = "Wird ausgelöst, wenn der Variablenwert einen Wertebereich verlässt oder genau auf der Grenze liegt.\n";

        public const string LimitLineColor = "Legt fest, in welcher Farbe die Linien für die Grenzwerte dargestellt werden";
        
        public const string Limits = "Legt die Wertebereiche für die farbliche Darstellung fest";

        public const string MaxValue = "Legt den Wert fest, bei dem die Füllstandsanzeige den maximalen Wert anzeigt";
				
		/// <summary>
		/// The quoted names 'MaxValue' and 'MinValue' are plain text inside the string, so the
		/// compiler does not check them, and renaming those members leaves these texts unchanged.
		/// </summary>
		public const string MaxValueChange = "Wird ausgelöst, wenn sich der maximal anzuzeigende Wert (Eigenschaft 'MaxValue') ändert";

        public const string MinValue = "Legt den Wert fest, bei dem die Füllstandsanzeige den minimalen Wert anzeigt";
        
		public const string MinValueChange = "Wird ausgelöst, wenn sich der minimal anzuzeigende Wert (Eigenschaft 'MinValue') ändert";

        public const string Mono = "Legt fest, ob die Füllstandsanzeige ein- oder mehrfarbig dargestellt wird";
        
        public const string Padding = "Legt den Abstand zwischen Füllstandsanzeige und Skala fest";

        public const string ReferenceLineColor = "Legt die Farbe der Referenzlinie fest";

        public const string ReferenceLineWidth = "Legt die Breite der Referenzlinie fest";
                
        public const string ReferenceValue = "Legt den Referenzwert fest, von dem aus die Füllstandsanzeige dargestellt wird";
                
        public const string Scale = "Legt die Darstellung der Skala im Steuerelement fest";

        public const string ScalePosition = "Legt die Position der Skala im Steuerelement fest";

        /// <summary>
        /// The quoted 'Limits' points to the Limits text above, which sets the value ranges whose
        /// boundaries this option marks with lines.
        /// </summary>
        public const string ShowLimits = "Legt fest, ob die über 'Limits' eingestellten Grenzwerte in der Füllstandsanzeige durch eine Linie "
					+"markiert werden";

        public const string ShowNumericValue = "Legt fest, ob der Wert der angebundenen Prozessvariable zusätzlich numerisch angezeigt werden soll";

        public const string UseItemText = "Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll";

        public const string UseItemUnit = "Legt fest, ob als Einheitentext der Text der aktiven Einheitenumrechnung angezeigt werden soll";
        
        public const string UseReference = "Legt fest, ob die Darstellung der Füllstandsanzeige in zwei Richtungen (vom Referenzwert ausgehend) " +
					"angezeigt wird";

        public const string ValueText = "Gibt zur Laufzeit den Inhalt der numerischen Prozesswertdarstellung zurück";

        public const string VWItem = "Legt den Prozesswert fest, dessen Wert als Füllstandsanzeige dargestellt werden soll";
    }

#pragma warning restore 1591
}
