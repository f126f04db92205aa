/*
 * Holds the German text for indexed access to one element of the component collection.
 */
namespace MelveLor.Forms
{
    using System.Runtime.CompilerServices;

    internal class SmartForm_ComponentList_MemberDescriptions
    {
        public const string Item = "Zugriff auf ein Element der Auflistung";
    }
}
