/*
 * Lists fifteen alarm properties, covering times, counters, class, group, parameters, state, text,
 * user and machine. AcknowledgeTime is zero, the default.
 */
namespace MelveLor.Forms.Alarm
{
    public enum AlarmProperties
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
        Count,
        User,
        Machine
    }
}
