using System;
using MelveLor.DataAccess;

namespace MelveLor.Forms
{
    /// <summary>
    /// Cancel starts with the value given to the constructor; a handler sets it to true to stop the
    /// index change.
    /// </summary>
    public class SelectedIndexChangingEventArgs : EventArgs
    {
        private bool _cancel;
        /// <summary>
        /// -1 stands for no selection until the constructor sets the values.
        /// </summary>
        private int _currentIndex = -1;
        private int _newIndex = -1;

        /// <summary>
        /// Init the SelectedIndexChangingEventArgs with the current selected index, the new selected item and a cancel informtion.
        /// </summary>
        /// <param name="currentIndex">Current Selected Index</param>
        /// <param name="newIndex">New Selected Index</param>
        /// <param name="cancel">Informs wether the EventHandler has cancelled the selecting</param>
        public SelectedIndexChangingEventArgs(int currentIndex, int newIndex, bool cancel)
        {
            _newIndex = newIndex;
            _currentIndex = currentIndex;
            _cancel = cancel;
        }

        /// <summary>
        /// Gets the current selected index
        /// </summary>
        public int CurrentIndex
        {
            get { return _currentIndex; }
        }

        public int NewIndex
        {
            get { return _newIndex; }
        }

        /// <summary>
        /// Gets or sets a value wether the handler should cancel the index change to a new value
        /// </summary>
        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
    }
}
