using System.Runtime.InteropServices;

namespace MelveLor.Forms.Printing
{
    /// <summary>
    /// <para>Enthält Seitenelement.</para>
    /// </summary>
    /// <exclude/>
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPageElementContainer : IPageElement
    {
        /// <summary>
        /// <para>Liste näch denen der PageRenderer die Informationen aktualisiert zum updaten sendet.</para>
        /// </summary>
        PageElementCollection PageElements
        {
            // A container is itself a page element, so containers can nest; only a getter is
            // exposed, so the list cannot be replaced.
            get;
        }
    }
}
