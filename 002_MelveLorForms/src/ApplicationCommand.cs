/*
 * Holds a chosen application command and an optional text parameter, and raises two events each
 * time either property is set. PreSetCommand fires first, with the incoming combination while the
 * old values are still stored. PostSetCommand fires after the field is written, with the
 * combination now stored. CommandButton uses this pair to attach or detach its own handlers around
 * each change. ToString renders the pair for display in the property grid.
 */
using System;
using System.ComponentModel;

namespace MelveLor.Forms
{
    [Editor("MelveLor.Forms.Design.ApplicationCommandEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ApplicationCommand
    {
        internal delegate void SetCommandHandler(object sender, ApplicationCommands command, string param);

        private ApplicationCommands m_eCommand;
        private string m_strParam = "";

        internal event SetCommandHandler PreSetCommand;
        internal event SetCommandHandler PostSetCommand;

        public ApplicationCommand()
        {
        }

        /// <summary>
        /// Example: Command ShowForm with Param "Main" gives "ShowForm(Main)"; with Param "" it
        /// gives just "ShowForm".
        /// </summary>
        public override string ToString()
        {
            if (m_strParam != "")
                return string.Format("{0}({1})", m_eCommand.ToString(), m_strParam);
            else
                return m_eCommand.ToString();
        }

        [Description("Legt die Funktion fest, die durch einen Klick auf das 'CommandButton'-Steuerelement ausgeführt werden soll")]
        [DefaultValue(ApplicationCommands.None)]
        public ApplicationCommands Command
        {
            get { return m_eCommand; }
            set
            {
                // The pre event gets the new command together with the current parameter, so
                // handlers can judge the combination about to take effect before the field
                // changes.
                OnPreSetCommand(value, m_strParam);
                m_eCommand = value;
                OnPostSetCommand(m_eCommand, m_strParam);
            }
        }

        [DefaultValue("")]
        [Description("Legt zusätzliche Parameter zu der über die Eigenschaft 'Command' gewählte Funktion fest")]
        public string Param
        {
            get { return m_strParam; }
            set
            {
                // This mirrors the Command setter: the stored command is paired with the incoming
                // parameter, then the parameter is written, then the post event reports the stored
                // pair.
                OnPreSetCommand(m_eCommand, value);
                m_strParam = value;
                OnPostSetCommand(m_eCommand, m_strParam);
            }
        }

        /// <summary>
        /// The event is null while nobody is subscribed, and invoking a null delegate would throw,
        /// so the check is required.
        /// </summary>
        private void OnPreSetCommand(ApplicationCommands command, string param)
        {
            if (PreSetCommand != null)
                PreSetCommand(this, command, param);
        }

        private void OnPostSetCommand(ApplicationCommands command, string param)
        {
            if (PostSetCommand != null)
                PostSetCommand(this, command, param);
        }
    }
}
