/*
 * Declares the VarIn control's designer metadata, with "Change" as its default event, and one
 * static field shared by every instance to track the control being edited.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;		
using System.Windows.Forms;
using System.Drawing.Design;

using MelveLor.DataAccess;

namespace MelveLor.Forms
{
    /// <summary>
    /// Represents a control for editing and monitoring alphanumerical process values
    /// </summary>
    [DefaultEvent("Change")]
    [Description("Steuerelement zur alphanumerischen Ein-/Ausgabe von Prozesswerten")]
    [Designer("MelveLor.Forms.Design.VarInDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
    public partial class VarIn : MelveLor.Forms.Internals.ControlBase
    {
        /// <summary>
        /// Set to a VarIn when it or its inner edit box gains focus, and reset to null when either
        /// loses focus.
        /// </summary>
        internal static VarIn SelectedVarIn = null;
    }
}
