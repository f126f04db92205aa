/*
 * Lists sixteen historical alarm properties. The first twelve share their names and values with
 * AlarmProperties, but User and Machine get different numbers in the two enums.
 */
namespace MelveLor.Forms.Alarm
{
    public enum HistoricalAlarmProperties
    {
        AcknowledgeTime,
        ActivationCounter,
        ActivationTime,
        Class,
        DeactivationTime,
        Group,
        Param1,
        Param2,
        Priority,
        State,
        Text,
        Symbol,
        NotesCount,
        FileName,
        Machine,
        User
    }
}
