namespace MelveLor.Services
{
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class BlinkEventArgs_MemberDescriptions
    {
        /// <summary>
        /// Eigenschaft zum Lesen des aktuellen Blinkstatus (BlinkEventArgs => BlinkState)
        /// </summary>
        internal const string BlinkState = "Eigenschaft zum Lesen des aktuellen Blinkstatus";
    }

    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class BlinkServiceBase_MemberDescriptions
    {
        /// <summary>
        /// Legt den Blinktakt fest (BlinkServiceBase => BlinkCycle)
        /// </summary>
        internal const string BlinkCycle = "Legt den Blinktakt fest";
        /// <summary>
        /// Gibt die aktuelle Blinkphase zurück (BlinkServiceBase => CurrentState)
        /// </summary>
        internal const string CurrentState = "Gibt die aktuelle Blinkphase zurück";
        /// <summary>
        /// Ereignis zum Melden des applikationsweit synchronisierten Blinkens (BlinkServiceBase => DoBlink)
        /// </summary>
        internal const string DoBlink = "Ereignis zum Melden des applikationsweit synchronisierten Blinkens";
        /// <summary>
        /// Schaltet das Blinken ein oder aus (BlinkServiceBase => Enabled)
        /// </summary>
        internal const string Enabled = "Schaltet das Blinken ein oder aus";
        /// <summary>
        /// Letzter Blinkstatus nach Deaktivierung (BlinkServiceBase => FinalBlinkState)
        /// </summary>
        internal const string FinalBlinkState = "Letzter Blinkstatus nach Deaktivierung";
        /// <summary>
        /// Gibt den Blinkzyklus der Applikation zurück (BlinkServiceBase => MainBlinkCycle)
        /// </summary>
        internal const string MainBlinkCycle = "Gibt den Blinkzyklus der Applikation zurück";
        /// <summary>
        /// Gibt die Betriebsart des Blinkens für die Steuerelemente an, die das Objekt verwenden (BlinkServiceBase => Mode)
        /// </summary>
        internal const string Mode = "Gibt die Betriebsart des Blinkens für die Steuerelemente an, die das Objekt verwenden";
        /// <summary>
        /// Puffert einen Farbwert für die Umschaltung einer Steuerelementefarbe (BlinkServiceBase => BlinkColor)
        /// </summary>
        internal const string BlinkColor = "Puffert einen Farbwert für die Umschaltung einer Steuerelementefarbe";
    }

    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class KeyService_MemberDescriptions
    {
        /// <summary>
        /// Gibt zurück, ob die vom Objekt verwendeten "unmanaged code"-Resourcen freigegen sind (KeyService => IsDisposed)
        /// </summary>
        internal const string IsDisposed = "Gibt zurück, ob die vom Objekt verwendeten \"unmanaged code\"-Resourcen freigegen sind";
        /// <summary>
        /// Legt die Taste/ Tastenkombination fest (KeyService => KeyCode)
        /// </summary>
        internal const string KeyCode = "Legt die Taste/ Tastenkombination fest";
        /// <summary>
        /// Wird ausgelöst, wenn die über 'KeyCode' festgelegte Tastenkombination in der Applikation betätigt wurde (KeyService => KeyDown)
        /// </summary>
        internal const string KeyDown = "Wird ausgelöst, wenn die über 'KeyCode' festgelegte Tastenkombination in der Applikation betätigt wurde";
        /// <summary>
        /// Wird ausgelöst, wenn die über 'KeyCode' festgelegte Tastenkombination in der Applikation losgelassen wurde (KeyService => KeyUp)
        /// </summary>
        internal const string KeyUp = "Wird ausgelöst, wenn die über 'KeyCode' festgelegte Tastenkombination in der Applikation losgelassen wurde";
    }

}
