using System.Drawing;
using System.Runtime.InteropServices;

namespace MelveLor.Forms.Printing
{
    /// <summary>
    /// <para>Interface für Seitenelement</para>
    /// </summary>
    /// <exclude/>
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPageElement
    {
        /// <summary>
        /// <para>Initialisiert das Seitenelement.</para>
        /// </summary>
        void Initialize();

        /// <summary>
        /// <para>Rendert das Seitenelement.</para>
        /// </summary>
        void RenderOnPage(Graphics graphics, Rectangle bounds);
        
        /// <summary>
        /// <para>Rechteck für die Positionierung.</para>
        /// </summary>
        Rectangle PageBounds
        {
            // PageBounds is the placement rectangle; RenderOnPage receives its own bounds, which
            // may differ from it.
            get;
            set;
        }

        /// <summary>
        /// <para>Faktor mit der das Objekt horizontal skaliert wurde.</para>
        /// </summary>
        float ScaleX
        {
            // ScaleX and ScaleY record the scaling already applied, so repeated layout can avoid
            // scaling twice.
            get;
            set;
        }

        /// <summary>
        /// <para>Faktor mit der das Objekt vertikal skaliert wurde.</para>
        /// </summary>
        float ScaleY
        {
            get;
            set;
        }
    }
}
