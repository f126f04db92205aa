/*
 * Gives static access to one global alarm system. Every method and property forwards to
 * CAlarmSystem.GlobalInstance, passing DateTime.MinValue when no timestamp is given and null when
 * no text parameters are given. Alarm definitions, classes and groups are exposed through three
 * wrapper collections that are built on first access and then kept in static fields. Each wrapper
 * reads its array from the alarm system once, when it is built, and serves Count, enumeration and
 * position indexing from that array. Lookups by class or group name ask the alarm system again on
 * each call.
 */
using System;
using System.Collections;
using MelveLor.Internals;
using MelveLor.Internals.Project;
using MelveLor.Internals.Alarm;

namespace MelveLor.Alarm {
    public class AlarmManager {
        /// <summary>
        /// Instances can only be created inside this assembly. Every public member is static and
        /// reaches the alarm system directly, so callers need no instance.
        /// </summary>
        internal AlarmManager() {
            m_AlarmSystem = CAlarmSystem.GlobalInstance;
        }

        /// <summary>
        /// Neither file property keeps a value here; each get and set goes straight to the global
        /// alarm system.
        /// </summary>
        public static string CurrentFile {
            get {
                return CAlarmSystem.GlobalInstance.CurrentFile;
            }
            set {
                CAlarmSystem.GlobalInstance.CurrentFile = value;
            }
        }

        public static string FilePath {
            get {
                return CAlarmSystem.GlobalInstance.Filepath;
            }
            set {
                CAlarmSystem.GlobalInstance.Filepath = value;
            }
        }

        /// <summary>
        /// Created on the first read and cached. The wrapper fetches the definitions array only in
        /// its constructor, so later reads reuse that array instead of asking the alarm system
        /// again.
        /// </summary>
        public static EnumerableAlarmDefs AlarmDefs {
            get {
                if (m_AlarmDefs == null)
                    m_AlarmDefs = new EnumerableAlarmDefs();
                return m_AlarmDefs;
            }
        }

        public static EnumerableAlarmClasses Classes {
            get {
                if (m_AlarmClasses == null)
                    m_AlarmClasses = new EnumerableAlarmClasses();
                return m_AlarmClasses;
            }
        }

        /// <summary>
        /// Unlike the other two collections, the groups array is fetched here and handed to the
        /// wrapper's constructor. It is fetched only while the cached field is still null.
        /// </summary>
        public static EnumerableAlarmGroups Groups {
            get {
                if (m_AlarmGroups == null)
                    m_AlarmGroups = new EnumerableAlarmGroups(CAlarmSystem.GlobalInstance.GetGroups());
                return m_AlarmGroups;
            }
        }

        /// <summary>
        /// All name-based overloads end in the same SetAlarm call. An omitted timestamp becomes
        /// DateTime.MinValue and omitted text parameters become null, so SetAlarm("X") passes ("X",
        /// DateTime.MinValue, null). Only the overloads that take the string and int pair pass it
        /// on.
        /// </summary>
        public static void SetAlarm(string name) {
            CAlarmSystem.GlobalInstance.SetAlarm(name, DateTime.MinValue, null);
        }
        public static void SetAlarm(string name, object[] textParams) {
            CAlarmSystem.GlobalInstance.SetAlarm(name, DateTime.MinValue, textParams);
        }
        public static void SetAlarm(string name, string param1, int param2) {
            CAlarmSystem.GlobalInstance.SetAlarm(name, DateTime.MinValue, null, param1, param2);
        }
        public static void SetAlarm(string name, string param1, int param2, object[] textParams) {
            CAlarmSystem.GlobalInstance.SetAlarm(name, DateTime.MinValue, textParams, param1, param2);
        }

        public static void SetAlarm(string name, DateTime timeStamp) {
            CAlarmSystem.GlobalInstance.SetAlarm(name, timeStamp, null);
        }
        public static void SetAlarm(string name, DateTime timeStamp, object[] textParams) {
            CAlarmSystem.GlobalInstance.SetAlarm(name, timeStamp, textParams);
        }
        public static void SetAlarm(string name, DateTime timeStamp, string param1, int param2) {
            CAlarmSystem.GlobalInstance.SetAlarm(name, timeStamp, null, param1, param2);
        }
        public static void SetAlarm(string name, DateTime timeStamp, string param1, int param2, object[] textParams) {
            CAlarmSystem.GlobalInstance.SetAlarm(name, timeStamp, textParams, param1, param2);
        }

        /// <summary>
        /// Overloads that take an AlarmDef object call SetNewAlarm rather than SetAlarm. The last
        /// two also pass text parameters, and only the last one passes the string and int values.
        /// </summary>
        public static void SetAlarm(AlarmDef newAlarm) {
            CAlarmSystem.GlobalInstance.SetNewAlarm(newAlarm, DateTime.MinValue);
        }
        public static void SetAlarm(AlarmDef newAlarm, DateTime timeStamp) {
            CAlarmSystem.GlobalInstance.SetNewAlarm(newAlarm, timeStamp);
        }
        public static void SetAlarm(AlarmDef newAlarm, DateTime timeStamp, object[] objTextParams) {
            CAlarmSystem.GlobalInstance.SetNewAlarm(newAlarm, timeStamp, objTextParams);
        }
        public static void SetAlarm(AlarmDef newAlarm, DateTime timeStamp, object[] objTextParams, string strParam1, int nParam2) {
            CAlarmSystem.GlobalInstance.SetNewAlarm(newAlarm, timeStamp, objTextParams, strParam1, nParam2);
        }

        /// <summary>
        /// Clearing, like acknowledging below, comes in pairs: one form passes DateTime.MinValue
        /// and the other forwards the caller's timestamp. An alarm can be addressed by numeric ID
        /// or by name.
        /// </summary>
        public static void ClearAlarm(uint ID) {
            CAlarmSystem.GlobalInstance.ClearAlarm(ID, DateTime.MinValue);
        }
        public static void ClearAlarm(uint ID, DateTime timeStamp) {
            CAlarmSystem.GlobalInstance.ClearAlarm(ID, timeStamp);
        }

        public static void ClearAlarm(string Name) {
            CAlarmSystem.GlobalInstance.ClearAlarm(Name, DateTime.MinValue);
        }
        public static void ClearAlarm(string Name, DateTime timeStamp) {
            CAlarmSystem.GlobalInstance.ClearAlarm(Name, timeStamp);
        }

        /// <summary>
        /// ClearAll takes no name; ClearGroup and ClearClass pass the group or class name on
        /// unchanged.
        /// </summary>
        public static void ClearAll() {
            CAlarmSystem.GlobalInstance.ClearAll(DateTime.MinValue);
        }
        public static void ClearAll(DateTime timeStamp) {
            CAlarmSystem.GlobalInstance.ClearAll(timeStamp);
        }

        public static void ClearGroup(string strName) {
            CAlarmSystem.GlobalInstance.ClearGroup(strName, DateTime.MinValue);
        }
        public static void ClearGroup(string strName, DateTime dTimeStamp) {
            CAlarmSystem.GlobalInstance.ClearGroup(strName, dTimeStamp);
        }

        public static void ClearClass(string strName) {
            CAlarmSystem.GlobalInstance.ClearClass(strName, DateTime.MinValue);
        }
        public static void ClearClass(string strName, DateTime dTimeStamp) {
            CAlarmSystem.GlobalInstance.ClearClass(strName, dTimeStamp);
        }

        /// <summary>
        /// The acknowledge methods match the clear methods one for one: by ID, by name, all, by
        /// group and by class, each with and without a timestamp.
        /// </summary>
        public static void AcknowledgeAlarm(uint ID) {
            CAlarmSystem.GlobalInstance.AcknowledgeAlarm(ID, DateTime.MinValue);
        }
        public static void AcknowledgeAlarm(uint ID, DateTime dTimeStamp) {
            CAlarmSystem.GlobalInstance.AcknowledgeAlarm(ID, dTimeStamp);
        }

        public static void AcknowledgeAlarm(string strName) {
            CAlarmSystem.GlobalInstance.AcknowledgeAlarm(strName, DateTime.MinValue);
        }
        public static void AcknowledgeAlarm(string strName, DateTime dTimeStamp) {
            CAlarmSystem.GlobalInstance.AcknowledgeAlarm(strName, dTimeStamp);
        }

        public static void AcknowledgeAll() {
            CAlarmSystem.GlobalInstance.AcknowledgeAll(DateTime.MinValue);
        }
        public static void AcknowledgeAll(DateTime dTimeStamp) {
            CAlarmSystem.GlobalInstance.AcknowledgeAll(dTimeStamp);
        }

        public static void AcknowledgeGroup(string strName) {
            CAlarmSystem.GlobalInstance.AcknowledgeGroup(strName, DateTime.MinValue);
        }
        public static void AcknowledgeGroup(string strName, DateTime dTimeStamp) {
            CAlarmSystem.GlobalInstance.AcknowledgeGroup(strName, dTimeStamp);
        }

        public static void AcknowledgeClass(string strName) {
            CAlarmSystem.GlobalInstance.AcknowledgeClass(strName, DateTime.MinValue);
        }
        public static void AcknowledgeClass(string strName, DateTime dTimeStamp) {
            CAlarmSystem.GlobalInstance.AcknowledgeClass(strName, dTimeStamp);
        }

        /// <summary>
        /// Cached wrapper collections, null until the matching property is first read; this class
        /// never resets them.
        /// </summary>
        private static EnumerableAlarmClasses m_AlarmClasses;
        private static EnumerableAlarmGroups m_AlarmGroups;
        private static EnumerableAlarmDefs m_AlarmDefs;

        private static CAlarmSystem m_AlarmSystem;
    }

    /// <summary>
    /// Read-only view over the alarm class array taken from the alarm system when the wrapper is
    /// built.
    /// </summary>
    public class EnumerableAlarmClasses : MelveLor.Internals.Alarm.IEnumerableAlarmClasses, IEnumerable {
        internal EnumerableAlarmClasses() {
            m_Classes = CAlarmSystem.GlobalInstance.GetClasses();
        }

        /// <summary>
        /// When the array is null, an EmptyEnumerator is returned instead of dereferencing the null
        /// array.
        /// </summary>
        public IEnumerator GetEnumerator() {
            if (m_Classes == null)
                return new EmptyEnumerator();
            return m_Classes.GetEnumerator();
        }

        public int Count {
            get {
                return (m_Classes == null) ? 0 : m_Classes.Length;
            }
        }

        /// <summary>
        /// Any index outside 0 to Count minus one throws IndexOutOfRangeException. When the array
        /// is null, Count is 0 and every index throws.
        /// </summary>
        public AlarmClass this[int index] {
            get {
                if (index < 0 || m_Classes == null || index >= m_Classes.Length)
                    throw new IndexOutOfRangeException();
                return m_Classes[index];
            }
        }

        /// <summary>
        /// Looks the name up through FindClass on each call rather than in the cached array, and
        /// wraps a found definition in a new AlarmClass. Two lookups of the same name therefore
        /// return different objects, and an unknown name returns null.
        /// </summary>
        public AlarmClass this[string Class] {
            get {
                CAlarmClassDefinition cls = CAlarmSystem.GlobalInstance.FindClass(Class);
                if (cls == null)
                    return null;
                else
                    return new AlarmClass(cls);
            }
        }

        private AlarmClass[] m_Classes;
    }

    public class EnumerableAlarmGroups : MelveLor.Internals.Alarm.IEnumerableAlarmGroups, IEnumerable {
        /// <summary>
        /// Takes the array the caller supplies. A null array is accepted: Count is then 0 and
        /// enumeration uses EmptyEnumerator.
        /// </summary>
        internal EnumerableAlarmGroups(AlarmGroup[] Groups) {
            m_Groups = Groups;
        }

        public IEnumerator GetEnumerator() {
            if (m_Groups == null)
                return new EmptyEnumerator();
            return m_Groups.GetEnumerator();
        }

        public int Count {
            get {
                return (m_Groups == null) ? 0 : m_Groups.Length;
            }
        }

        public AlarmGroup this[int index] {
            get {
                if (index < 0 || m_Groups == null || index >= m_Groups.Length)
                    throw new IndexOutOfRangeException();
                return m_Groups[index];
            }
        }

        /// <summary>
        /// Follows the same pattern as the class lookup: FindGroup runs on every call, each hit is
        /// wrapped in a new AlarmGroup, and a miss returns null.
        /// </summary>
        public AlarmGroup this[string Group] {
            get {
                CAlarmGroupDefinition grp = CAlarmSystem.GlobalInstance.FindGroup(Group);
                if (grp == null)
                    return null;
                else
                    return new AlarmGroup(grp);
            }
        }

        private AlarmGroup[] m_Groups;
    }

    /// <summary>
    /// View over the alarm definition array. Unlike the other two collections, it answers name and
    /// ID lookups by scanning its own array.
    /// </summary>
    public class EnumerableAlarmDefs : MelveLor.Internals.Alarm.IEnumerableAlarmDefs, IEnumerable {
        internal EnumerableAlarmDefs() {
            m_Alarms = CAlarmSystem.GlobalInstance.GetAlarmDefs();
        }

        public IEnumerator GetEnumerator() {
            if (m_Alarms == null)
                return new EmptyEnumerator();
            return m_Alarms.GetEnumerator();
        }

        public int Count {
            get {
                return (m_Alarms == null) ? 0 : m_Alarms.Length;
            }
        }

        public AlarmDef this[int index] {
            get {
                if (index < 0 || m_Alarms == null || index >= m_Alarms.Length)
                    throw new IndexOutOfRangeException();
                return (AlarmDef)m_Alarms[index];
            }
        }

        /// <summary>
        /// A name without a dot is compared with each definition's Name. A name with a dot is
        /// compared with GroupTree, a dot and Name, skipping definitions without a group or an
        /// internal group definition; "Line1.Pump.Hot" matches a definition named "Hot" whose
        /// GroupTree is "Line1.Pump". The first match wins, and no match or a null array returns
        /// null. A null name throws NullReferenceException at IndexOf once the array is non-null.
        /// </summary>
        public AlarmDef this[string Alarm] {
            get {
                if (m_Alarms == null)
                    return null;
                if (Alarm.IndexOf('.') < 0) {
                    foreach (AlarmDef def in m_Alarms) {
                        if (def.Name == Alarm)
                            return def;
                    }
                }
                else {
                    foreach (AlarmDef def in m_Alarms) {
                        if (def.Group != null && def.Group.InternalGroupDef != null &&
                            (def.Group.InternalGroupDef.GroupTree + "." + def.Name) == Alarm)
                            return def;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Scans for the first definition with the given ID and returns null when none matches or
        /// the array is null. Only code in this assembly can use it.
        /// </summary>
        internal AlarmDef this[uint AlarmID] {
            get {
                if (m_Alarms == null)
                    return null;
                foreach (AlarmDef def in m_Alarms) {
                    if (def.ID == AlarmID)
                        return def;
                }
                return null;
            }
        }

        private AlarmDef[] m_Alarms;
    }
}
