/*
 * Holds the German Property Browser texts for a control that is shifted in X and Y according to
 * process variable values. Each axis has a matching set of texts: a variable, a change event, a
 * minimum and maximum value and a screen distance. Read together, they describe a value range
 * mapped onto an offset from the starting position. The texts are const strings named after the
 * members they describe.
 */
namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the Move class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class Move_MemberDescriptions
    {
        /* Used by Move class. */
        public const string ClassDescription = "Steuerelement, das in Abhängigkeit von Prozessvariablenwerten in X- und Y-Richtung verschoben wird";
        /// <summary>
        /// Reports changes of the variable named in 'VWItemX'. ChangeY is the same for 'VWItemY'.
        /// </summary>
        public const string ChangeX = "Ereignis, das die Änderung des Wertes von  'VWItemX' meldet";
        public const string ChangeY = "Ereignis, das die Änderung des Wertes von  'VWItemY' meldet";
        public const string ControlLocation = "Gibt die Ausganagsposition des Steuerelementes im umgebenden Container an";
        /// <summary>
        /// Largest on-screen shift along X, reached at MaxValueX. For example, with Location.X at
        /// 50 and DistanceX at 200, the end points described are X = 50 and X = 250.
        /// </summary>
        public const string DistanceX = "Maximale Verschiebung auf dem Bildschirm in X-Richtung";
        public const string DistanceY = "Maximale Verschiebung auf dem Bildschirm in Y-Richtung";
        public const string Image = "Legt die Grafik fest, die auf dem Steuerelement angezeigt werden soll";
        public const string ImageSizeMode = "Legt fest, wie sich das Steuerelement beim Laden einer Grafik verhält";
        public const string MaxValueX = "Prozessvariablenwert, bei dem die maximale Verschiebung in X-Richtung angezeigt wird";
        public const string MaxValueY = "Prozessvariablenwert, bei dem die maximale Verschiebung in Y-Richtung angezeigt wird";
        /// <summary>
        /// At this value the control sits at the X position given by 'Location', which makes it the
        /// zero point of the shift described by DistanceX.
        /// </summary>
        public const string MinValueX = "Prozessvariablenwert, bei dem das Steuerelement an der über 'Location' festgelegten X-Position angezeigt wird";
        public const string MinValueY = "Prozessvariablenwert, bei dem das Steuerelement an der über 'Location' festgelegten Y-Position angezeigt wird";
        /// <summary>
        /// Described as a helper property for setting the end points of the movement, that is, the
        /// positions reached at the max values.
        /// </summary>
        public const string SetEndPos = "Hilfseigenschaft zum Setzen der Bewegungsendpunkte";
        public const string VWItemX = "Prozessvariable, die die Verschiebung in X-Richtung bewirkt";
        public const string VWItemY = "Prozessvariable, die die Verschiebung in Y-Richtung bewirkt";
    }
}
