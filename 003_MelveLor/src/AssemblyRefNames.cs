/*
 * Holds assembly-qualified type names, as compile-time constants, for design-time editor types in
 * the MelveLor.Embedded.Design assembly. Each string has the form Type.GetType and type-name
 * attributes accept: full type name, assembly name, version, culture and public key token. Naming
 * a type by string needs no reference to its assembly at build time.
 */
using System;

namespace MelveLor
{
    /// <summary> 
    /// Internals-Klasse: Hier werden Strings für Assemblynamen vorgehalten.
    /// So ist es möglich, versionunabhängige Assemblynamen anzugeben.
    /// </summary>
    internal class AssemblyRefNames
    {
        /// <summary>
        /// The text after the first comma is identical in all ten constants, so any change to the
        /// design assembly's identity means editing every string together.
        /// </summary>
        public const string AnalogItemEditor = "MelveLor.DataAccess.Design.AnalogItemEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
        public const string AnalogValueEditor = "MelveLor.DataAccess.Design.AnalogValueEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
        public const string DigitalItemEditor = "MelveLor.DataAccess.Design.DigitalItemEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
        public const string ItemEditor = "MelveLor.DataAccess.Design.ItemEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
        public const string StateItemEditor = "MelveLor.DataAccess.Design.StateItemEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
        public const string DateTimeFormatEditor = "MelveLor.LanguageSwitching.Design.DateTimeFormatEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
        public const string LocalizedTextEditor = "MelveLor.LanguageSwitching.Design.LocalizedTextEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
        public const string LocalizedStateTextEditor = "MelveLor.LanguageSwitching.Design.LocalizedStateTextEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
        public const string AuthorizationObjectEditor = "MelveLor.UserManagement.Design.AuthorizationObjectEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
        public const string AlarmFilterEditor = "MelveLor.Alarm.Design.AlarmFilterEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c";
    }
}
