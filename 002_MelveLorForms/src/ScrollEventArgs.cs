using System;
using System.Windows.Forms;
using MelveLor.Forms;

namespace MelveLor.Forms
{
    /// <summary>
    /// Enthält Ereignisdaten für ein Bildlaufereignis.
    /// </summary>
    public class ScrollEventArgs
    {
        /// <summary>
        /// A plain data class, not derived from EventArgs; only NewValue can be changed by a
        /// handler after construction.
        /// </summary>
        private ScrollEventType type;
        private int newValue;

        /// <summary>
        /// Initialisiert eine neue Instanz der ScrollEventArgs-Klasse.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="newValue"></param>
        public ScrollEventArgs(ScrollEventType type, int newValue)
        {
            this.type = type;
            this.newValue = newValue;
        }
        
        /// <summary>
        /// Gibt den Typ des Bildlaufereignisses an.
        /// </summary>
        public ScrollEventType Type
        {
            get { return type; }
        }

        /// <summary>
        /// Erlangt oder legt den Wert des Bildlaufpanels oder der Bildlaufleiste neu fest.
        /// </summary>
        public int NewValue
        {
            get { return newValue; }
            // Settable, so the receiver of the event can replace the scroll value that was
            // reported.
            set { newValue = value; }
        }

    }
} // namespace MelveLor.Forms
