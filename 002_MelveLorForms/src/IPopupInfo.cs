/*
 * Declares handler methods in the standard (sender, event arguments) shape for limit, valid-input,
 * click, enter, leave and edit-state events. It also declares three setters that each take the
 * sender and a string: a default value, an item alias and an item ID.
 */
using System;
using MelveLor.DataAccess;

namespace MelveLor.Forms
{
    /// <summary>
    /// <para>Interface für Popup-Fenster</para>
    /// <para>Declaration for popupwindow</para>
    /// </summary>
    /// <exclude/>
    public interface IPopupInfo
    {

        void Limit(object sender, VarInLimitEventArgs e);
        void ValidInput(object sender, EventArgs e);
        void Click(object sender, PopupInfoEventArgs e);
        void Enter(object sender, PopupInfoEventArgs e);
        void Leave(object sender, EventArgs e);
        void EditStateChanged(object sender, EditStateChangeEventArgs e);

        void SetDefaultValue(object sender, string defaultValue);
        void SetItemAlias(object sender, string itemAlias);
        void SetItemID(object sender, string itemID);
    }
}
