namespace MelveLor.Forms
{
    /// <summary>
    /// Contains the strings used by the PictureBox class for the member
    /// descriptions in the Property Browser.
    /// </summary>
    internal class PictureBox_MemberDescriptions
    {
        /* Used by PictureBox class. */
        public const string ClassDescription = "Steuerelement, das verschiedene Grafiken in Abhängigkeit von einem Variablenwert anzeigt";
        /// <summary>
        /// BitChange is tied to a bit of the variable given in VWItem.
        /// </summary>
        public const string BitChange = "Wird ausgelöst, wenn sich das in 'VWItem' festgelegte Bit der Prozessvariablen ändert";
        public const string Border = "Umrandung des Steuerelementes";
        public const string Change = "Wird ausgelöst, wenn sich der Wert der angebundenen Variablen ändert";
        public const string CurrentImage = "Gibt die aktuell angezeigte Grafik zurück";
        public const string Images = "Auflistung der Grafikobjekte";
        /// <summary>
        /// ImageSizeMode describes how the control and the image adjust their sizes to each other
        /// when a new image is loaded.
        /// </summary>
        public const string ImageSizeMode = "Legt fest, wie sich die Größe von Steuerelement und Grafik beim Laden eines neuen Bildes aneinander anpassen";
        public const string TransparentColor = "Legt eine Farbe in den Bildern als transparent fest";
        public const string VWItem = "Anbindung an eine Prozessvariable";
    }
}
