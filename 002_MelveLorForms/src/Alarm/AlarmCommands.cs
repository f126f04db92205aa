/*
 * Holds the class description texts of three acknowledge commands, which differ only in scope:
 * every alarm shown in the control, the alarm currently shown, or the alarm currently marked.
 */
namespace MelveLor.Forms.Alarm {
    internal class AcknowledgeAllAlarms_MemberDescriptions {
        public const string ClassDescription = "Quittiert alle im Steuerelement angezeigten Alarme";
    }

    internal class AcknowledgeCurrentAlarm_MemberDescriptions {
        public const string ClassDescription = "Quittiert den aktuell im Steuerelement angezeigten Alarm";
    }

    internal class AcknowledgeSelectedAlarm_MemberDescriptions {
        public const string ClassDescription = "Quittiert den aktuell im Steuerelement markierten Alarm";
    }
}
