namespace MelveLor.UserManagement
{
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class AuthorizationEventArgs_MemberDescriptions
    {
        /// <summary>
        /// Gibt an, ob der Status 'IsAuthorized' gesetzt ist (AuthorizationEventArgs => IsAuthorized)
        /// </summary>
        internal const string IsAuthorized = "Gibt an, ob der Status 'IsAuthorized' gesetzt ist";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class AuthorizationObject_MemberDescriptions
    {
        /// <summary>
        /// Wird ausgelöst, wenn die sich die Freigabe ändert (AuthorizationObject => AuthorizationChanged)
        /// </summary>
        internal const string AuthorizationChanged = "Wird ausgelöst, wenn die sich die Freigabe ändert";
        /// <summary>
        /// Wird ausgelöst, wenn sich der Wert der Eigenschaft 'Enabled' durch die Benutzerverwaltung ändert (AuthorizationObject => ChangeEnabled)
        /// </summary>
        internal const string ChangeEnabled = "Wird ausgelöst, wenn sich der Wert der Eigenschaft 'Enabled' durch die Benutzerverwaltung ändert";
        /// <summary>
        /// Wird ausgelöst, wenn sich der Wert der Eigenschaft 'Visible' durch die Benutzerverwaltung ändert (AuthorizationObject => ChangeVisible)
        /// </summary>
        internal const string ChangeVisible = "Wird ausgelöst, wenn sich der Wert der Eigenschaft 'Visible' durch die Benutzerverwaltung ändert";
        /// <summary>
        /// Legt fest, ob das Steuerelement trotz vorliegender Autorisierung deaktiviert bleiben soll (AuthorizationObject => Enabled)
        /// </summary>
        internal const string Enabled = "Legt fest, ob das Steuerelement trotz vorliegender Autorisierung deaktiviert bleiben soll";
        /// <summary>
        /// Angabe der Freigabe durch die Benutzerverwaltung (AuthorizationObject => IsAuthorized)
        /// </summary>
        internal const string IsAuthorized = "Angabe der Freigabe durch die Benutzerverwaltung";
        /// <summary>
        /// Gibt an, ob das Objekt bei fehlender Autorisierung unsichtbar oder deaktiviert dargestellt werden soll (AuthorizationObject => Mode)
        /// </summary>
        internal const string Mode = "Gibt an, ob das Objekt bei fehlender Autorisierung unsichtbar oder deaktiviert dargestellt werden soll";
        /// <summary>
        /// Legt das Recht oder die Benutzerebene fest (AuthorizationObject => Right)
        /// </summary>
        internal const string Right = "Legt das Recht oder die Benutzerebene fest";
        /// <summary>
        /// Legt fest, ob das Steuerelement trotz vorliegender Autorisierung unsichtbar bleiben soll (AuthorizationObject => Visible)
        /// </summary>
        internal const string Visible = "Legt fest, ob das Steuerelement trotz vorliegender Autorisierung unsichtbar bleiben soll";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class AutoLogOffEventArgs_MemberDescriptions
    {
        /// <summary>
        /// Ermöglicht den Abbruch des automatischen Abmeldens (AutoLogOffEventArgs => CancelAutoLogOff)
        /// </summary>
        internal const string CancelAutoLogOff = "Ermöglicht den Abbruch des automatischen Abmeldens";
        /// <summary>
        /// Enthält die Informationen über den Benutzer, der über das "automatische Abmelden" vom System abgemeldet werden soll (AutoLogOffEventArgs => CurrentUser)
        /// </summary>
        internal const string CurrentUser = "Enthält die Informationen über den Benutzer, der über das \"automatische Abmelden\" vom System abgemeldet werden soll";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class GroupRights_MemberDescriptions
    {
        /// <summary>
        /// Anzahl der Elemente in der Auflistung (GroupRights => Count)
        /// </summary>
        internal const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// Zugriff auf ein Element der Auflistung (GroupRights => Item)
        /// </summary>
        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class GroupUsers_MemberDescriptions
    {
        /// <summary>
        /// Anzahl der Elemente in der Auflistung (GroupUsers => Count)
        /// </summary>
        internal const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// Zugriff auf ein Element der Auflistung (GroupUsers => Item)
        /// </summary>
        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class LogOffEventArgs_MemberDescriptions
    {
        /// <summary>
        /// Gibt die Ursache der Abmeldung an (LogOffEventArgs => AutoLoggedOff)
        /// </summary>
        internal const string AutoLoggedOff = "Gibt die Ursache der Abmeldung an";
        /// <summary>
        /// Enthält die Informationen über den Benutzer, der abgemeldet wurde (LogOffEventArgs => CurrentUser)
        /// </summary>
        internal const string CurrentUser = "Enthält die Informationen über den Benutzer, der abgemeldet wurde";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class LogOnEventArgs_MemberDescriptions
    {
        /// <summary>
        /// Enthält die Informationen über den Benutzer, der angemeldet wurde (LogOnEventArgs => CurrentUser)
        /// </summary>
        internal const string CurrentUser = "Enthält die Informationen über den Benutzer, der angemeldet wurde";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class Right_MemberDescriptions
    {
        /// <summary>
        /// Legt fest, ob das Recht aktiv ist (Right => Active)
        /// </summary>
        internal const string Active = "Legt fest, ob das Recht aktiv ist";
        /// <summary>
        /// Legt den Kommentar zum Recht fest (Right => Comment)
        /// </summary>
        internal const string Comment = "Legt den Kommentar zum Recht fest";
        /// <summary>
        /// Gibt die Namen der mit dem Recht verknüpften Benutzergruppen an (Right => GroupNames)
        /// </summary>
        internal const string GroupNames = "Gibt die Namen der mit dem Recht verknüpften Benutzergruppen an";
        /// <summary>
        /// Verwaltet die Verknüpfungen zu Benutzergruppen (Right => Groups)
        /// </summary>
        internal const string Groups = "Verwaltet die Verknüpfungen zu Benutzergruppen";
        /// <summary>
        /// Gibt die Interne Kennung des Indextextes zurück, der als "Laufzeitname" verwendet wird (Right => LocalizableText)
        /// </summary>
        internal const string LocalizableText = "Gibt die Interne Kennung des Indextextes zurück, der als \"Laufzeitname\" verwendet wird";
        /// <summary>
        /// Legt den Namen des Rechtes fest (Right => Name)
        /// </summary>
        internal const string Name = "Legt den Namen des Rechtes fest";
        /// <summary>
        /// Wert des Parameters "Laufzeitname" aus der Projektdatenbank (Right => Text)
        /// </summary>
        internal const string Text = "Wert des Parameters \"Laufzeitname\" aus der Projektdatenbank";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class RightGroups_MemberDescriptions
    {
        /// <summary>
        /// Anzahl der Elemente in der Auflistung (RightGroups => Count)
        /// </summary>
        internal const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// Zugriff auf ein Element der Auflistung (RightGroups => Item)
        /// </summary>
        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class Rights_MemberDescriptions
    {
        /// <summary>
        /// Anzahl der Elemente in der Auflistung (Rights => Count)
        /// </summary>
        internal const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// Zugriff auf ein Element der Auflistung (Rights => Item)
        /// </summary>
        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class SecondsToAutoLogOffChangedEventArgs_MemberDescriptions
    {
        /// <summary>
        /// Zeit bis zum automatischen Abmelden (SecondsToAutoLogOffChangedEventArgs => SecondsToAutoLogOff)
        /// </summary>
        internal const string SecondsToAutoLogOff = "Zeit bis zum automatischen Abmelden";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class User_MemberDescriptions
    {
        /// <summary>
        /// Legt den Wert für den Parameter "maschineller Code" fest (User => Code)
        /// </summary>
        internal const string Code = "Legt den Wert für den Parameter \"maschineller Code\" fest";
        /// <summary>
        /// Kommentar zum Benutzer (User => Comment)
        /// </summary>
        internal const string Comment = "Kommentar zum Benutzer";
        /// <summary>
        /// Zeitpunkt der Deaktivierung (User => DeactivationTime)
        /// </summary>
        internal const string DeactivationTime = "Zeitpunkt der Deaktivierung";
        /// <summary>
        /// Voller Name des Benutzers (User => FullName)
        /// </summary>
        internal const string FullName = "Voller Name des Benutzers";
        /// <summary>
        /// Gibt einen Verweis auf das Benutzergruppenobjekt zurück (User => Group)
        /// </summary>
        internal const string Group = "Gibt einen Verweis auf das Benutzergruppenobjekt zurück";
        /// <summary>
        /// Legt den Namen der Benutzergruppe fest, der der Benutzer zugehört (User => GroupName)
        /// </summary>
        internal const string GroupName = "Legt den Namen der Benutzergruppe fest, der der Benutzer zugehört";
        /// <summary>
        /// Gibt das Passwort beim Hinzufügen oder Ändern eines Benutzers an (User => InitialPassword)
        /// </summary>
        internal const string InitialPassword = "Gibt das Passwort beim Hinzufügen oder Ändern eines Benutzers an";
        /// <summary>
        /// Anmeldename des Benutzers (User => Name)
        /// </summary>
        internal const string Name = "Anmeldename des Benutzers";
        /// <summary>
        /// Gibt zurück, wie oft der Benutzer noch versuchen kann, sich anzumelden, bevor er gesperrt wird (User => RemainingLogOns)
        /// </summary>
        internal const string RemainingLogOns = "Gibt zurück, wie oft der Benutzer noch versuchen kann, sich anzumelden, bevor er gesperrt wird";
        /// <summary>
        /// Angabe der Gültigkeit des aktuellen Passwortes in Tagen (User => RenewPassword)
        /// </summary>
        internal const string RenewPassword = "Angabe der Gültigkeit des aktuellen Passwortes in Tagen";
        /// <summary>
        /// Gibt den Zustand des Benutzers an (User => State)
        /// </summary>
        internal const string State = "Gibt den Zustand des Benutzers an";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class UserGroup_MemberDescriptions
    {
        /// <summary>
        /// Legt den Wert des Parameters "Zeit bis zum automatischen Abmelden" fest (UserGroup => AutoLogOffTime)
        /// </summary>
        internal const string AutoLogOffTime = "Legt den Wert des Parameters \"Zeit bis zum automatischen Abmelden\" fest";
        /// <summary>
        /// Legt den Kommentar der Definition fest (UserGroup => Comment)
        /// </summary>
        internal const string Comment = "Legt den Kommentar der Definition fest";
        /// <summary>
        /// Legt die Benutzerebene der Benutzergruppe fest (UserGroup => Level)
        /// </summary>
        internal const string Level = "Legt die Benutzerebene der Benutzergruppe fest";
        /// <summary>
        /// Gibt die Interne Kennung des Indextextes zurück, der als "Laufzeitname" verwendet wird (UserGroup => LocalizableText)
        /// </summary>
        internal const string LocalizableText = "Gibt die Interne Kennung des Indextextes zurück, der als \"Laufzeitname\" verwendet wird";
        /// <summary>
        /// Legt den Wert des Parameters 'maximal erlaubte Anmeldefehlversuche' fest (UserGroup => MaxFailedLogOns)
        /// </summary>
        internal const string MaxFailedLogOns = "Legt den Wert des Parameters 'maximal erlaubte Anmeldefehlversuche' fest";
        /// <summary>
        /// Legt den Namen der Benutzergruppe fest (UserGroup => Name)
        /// </summary>
        internal const string Name = "Legt den Namen der Benutzergruppe fest";
        /// <summary>
        /// Legt den Wert des Parameters "Passworterneuerungsintervall" fest (UserGroup => RenewPasswordInterval)
        /// </summary>
        internal const string RenewPasswordInterval = "Legt den Wert des Parameters \"Passworterneuerungsintervall\" fest";
        /// <summary>
        /// Gibt die Namen der mit der Benutzergruppe verknüpften Rechte an (UserGroup => RightNames)
        /// </summary>
        internal const string RightNames = "Gibt die Namen der mit der Benutzergruppe verknüpften Rechte an";
        /// <summary>
        /// Verwaltet die Verknüpfungen zu Rechten (UserGroup => Rights)
        /// </summary>
        internal const string Rights = "Verwaltet die Verknüpfungen zu Rechten";
        /// <summary>
        /// Wert des Parameters "Laufzeitname" aus der Projektdatenbank (UserGroup => Text)
        /// </summary>
        internal const string Text = "Wert des Parameters \"Laufzeitname\" aus der Projektdatenbank";
        /// <summary>
        /// Gibt eine Auflistung von Benutzerobjekten zurück, die der Benutzergruppe zugehören (UserGroup => Users)
        /// </summary>
        internal const string Users = "Gibt eine Auflistung von Benutzerobjekten zurück, die der Benutzergruppe zugehören";
        /// <summary>
        /// Legt fest, ob Benutzer dieser Gruppe gelöscht werden dürfen (UserGroup => UsersRemovable)
        /// </summary>
        internal const string UsersRemovable = "Legt fest, ob Benutzer dieser Gruppe gelöscht werden dürfen";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class UserGroups_MemberDescriptions
    {
        /// <summary>
        /// Anzahl der Elemente in der Auflistung (UserGroups => Count)
        /// </summary>
        internal const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// Zugriff auf ein Element der Auflistung (UserGroups => Item)
        /// </summary>
        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class UserManager_MemberDescriptions
    {
        /// <summary>
        /// Gibt das in der Benutzerverwaltung verwendete System zurück (UserManager => AuthorizationSystem)
        /// </summary>
        internal const string AuthorizationSystem = "Gibt das in der Benutzerverwaltung verwendete System zurück";
        /// <summary>
        /// Tritt auf, bevor ein Benutzers automatisch durch Nichtbedienung abgemeldet wird (UserManager => AutoLogOffQuery)
        /// </summary>
        internal const string AutoLogOffQuery = "Tritt auf, bevor ein Benutzers automatisch durch Nichtbedienung abgemeldet wird";
        /// <summary>
        /// Gibt den zur Zeit angemeldeten Benutzer zurück (UserManager => CurrentUser)
        /// </summary>
        internal const string CurrentUser = "Gibt den zur Zeit angemeldeten Benutzer zurück";
        /// <summary>
        /// Gibt ein Objekt zum Zugriff auf alle Benutzergruppen im Projekt zurück (UserManager => Groups)
        /// </summary>
        internal const string Groups = "Gibt ein Objekt zum Zugriff auf alle Benutzergruppen im Projekt zurück";
        /// <summary>
        /// Gibt ein Objekt zum Zugriff auf alle Rechte aus der Benutzerverwaltung im Projekt zurück (UserManager => Rights)
        /// </summary>
        internal const string Rights = "Gibt ein Objekt zum Zugriff auf alle Rechte aus der Benutzerverwaltung im Projekt zurück";
        /// <summary>
        /// Gibt die Zeit (in Sekunden) zurück, in der der aktuell am System angemeldete 
        /// Benutzer automatisch abgemeldet wird, wenn keine weitere Bedienung in der Applikation vorgenommen wird (UserManager => SecondsToAutoLogOff)
        /// </summary>
        internal const string SecondsToAutoLogOff = "Gibt die Zeit (in Sekunden) zurück, in der der aktuell am System angemeldete Benutzer automatisch abgemeldet wird, wenn keine weitere Bedienung in der Applikation vorgenommen wird";
        /// <summary>
        /// Zyklisches Ereignis bis zum automatischen Abmelden
        /// (UserManager => SecondsToAutoLogOffChanged)
        /// </summary>
        internal const string SecondsToAutoLogOffChanged = "Zyklisches Ereignis bis zum automatischen Abmelden";
        /// <summary>
        /// Tritt auf, wenn ein Benutzer vom System abgemeldet wurde (UserManager => UserLoggedOff)
        /// </summary>
        internal const string UserLoggedOff = "Tritt auf, wenn ein Benutzer vom System abgemeldet wurde";
        /// <summary>
        /// Tritt auf, wenn sich ein Benutzer angemeldet hat (UserManager => UserLoggedOn)
        /// </summary>
        internal const string UserLoggedOn = "Tritt auf, wenn sich ein Benutzer angemeldet hat";
        /// <summary>
        /// Gibt ein Objekt zum Zugriff auf alle Benutzer im Projekt zurück (UserManager => Users)
        /// </summary>
        internal const string Users = "Gibt ein Objekt zum Zugriff auf alle Benutzer im Projekt zurück";
    }
    /// <summary>
    /// Beschreibungen der Laufzeitsprachenkonstanten
    /// </summary>
    class Users_MemberDescriptions
    {
        /// <summary>
        /// Anzahl der Elemente in der Auflistung (Users => Count)
        /// </summary>
        internal const string Count = "Anzahl der Elemente in der Auflistung";
        /// <summary>
        /// Zugriff auf ein Element der Auflistung (Users => Item)
        /// </summary>
        internal const string Item = "Zugriff auf ein Element der Auflistung";
    }
}
