namespace MelveLor.Forms
{
    ///<exclude />
    internal class KillProcess_MemberDescriptions
    {
        public const string ClassDescription = "Beendet den in der 'Process'-Komponente angegebenen Prozess";
    }
}
