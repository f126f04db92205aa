namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Help text for a type meant for the MelveLor infrastructure only. It ends with a line break
    /// that is part of the text shown.
    /// </summary>
    internal class ShowChangePasswordDialog_MemberDescriptions
    {
        public const string ClassDescription = "Dieser Typ wird von der MelveLor Infrastruktur verwendet. Bitte nicht verwenden.\n";
    }
}
