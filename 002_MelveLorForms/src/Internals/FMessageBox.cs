/*
 * Shows a modal message box with a caption, an optional icon, a message and up to three buttons,
 * and returns the DialogResult of the button pressed. All Show overloads go to ShowMessageBox,
 * which hands off to a touch message box when DialogScreenHelper reports one of its two touch
 * layouts. Otherwise it builds this form in a fixed order: Initialize creates the controls, then
 * text, icon and buttons are set, and last SetSizeAndPosition lays everything out from the icon
 * and the button text keys. mIcon is shared by SetIcon, the layout and the paint handler of the
 * icon box.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using MelveLor.LanguageSwitching;

namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// Message box of the standard dialogs, laid out from the dialog settings like FLogOn. On a
    /// 320x240 or 240x320 screen the matching touch message box is shown instead.
    /// </summary>
    internal class FMessageBox : System.Windows.Forms.Form
    {
        /// <summary>
        /// Loaded by SetIcon; null when no icon is wanted or it failed to load, which hides the
        /// icon box and moves the message to the left.
        /// </summary>
        private Icon mIcon = null;
        /// <summary>
        /// Offset of the mouse inside the caption when the button was pressed; -1 means no drag.
        /// </summary>
        private int mX = -1;
        private int mY = -1;

        private GroupBox grpBorder;
        private Label lblCaption;
        private Label lblMessage;
        private System.Windows.Forms.PictureBox picMessageIcon;
        /// <summary>
        /// cmd1 to cmd3 are filled from left to right by SetButtons; a button whose text key stays
        /// empty is hidden and left out of the button row.
        /// </summary>
        private CommandButton cmd1;
        private CommandButton cmd2;
        private CommandButton cmd3;

        internal FMessageBox()
        {
        }

        #region Public

        internal static DialogResult Show(ConfigDialogs config, string text)
        {
            // This and the next two overloads use TextTypes.Non; only the last one lets the caller
            // choose the text type.
            return ShowMessageBox(config, TextTypes.Non, text, "", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        internal static DialogResult Show(ConfigDialogs config, string text, string caption, MessageBoxButtons buttons)
        {
            return ShowMessageBox(config, TextTypes.Non, text, caption, buttons, MessageBoxIcon.None);
        }

        internal static DialogResult Show(ConfigDialogs config, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowMessageBox(config, TextTypes.Non, text, caption, buttons, icon);
        }

        internal static DialogResult Show(ConfigDialogs config, TextTypes textType, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowMessageBox(config, textType, text, caption, buttons, icon);
        }

        #endregion

        #region Handling

        private static DialogResult ShowMessageBox(ConfigDialogs config, TextTypes textType, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Touch screens get the fixed touch layouts, which need no dialog settings.
            if (DialogScreenHelper.Landscape)
            {
                return FMessageBoxTouch320x240.Show(textType, text, caption, buttons, icon);
            }
            if (DialogScreenHelper.Portait)
            {
                return FMessageBoxTouch240x320.Show(textType, text, caption, buttons, icon);
            }

            FMessageBox dlg = new FMessageBox();
            dlg.Initialize();
            dlg.lblMessage.LocalizedText.TextType = textType;
            dlg.lblMessage.LocalizedText.Text = text;
            dlg.lblCaption.LocalizedText.Text = caption;
            dlg.Text = dlg.lblCaption.Text;
            // SetIcon and SetButtons must run before SetSizeAndPosition, which reads mIcon and the
            // button text keys.
            dlg.SetIcon(icon);
            dlg.SetButtons(buttons);
            // config supplies the padding and, through DialogsHelper.ResizeControl, the control
            // sizes.
            dlg.SetSizeAndPosition(config);

            DialogResult result = dlg.ShowDialog();
            // A form shown with ShowDialog is not disposed on close.
            dlg.Dispose();
            return result;
        }

        /// <summary>
        /// Creates the controls without sizes or positions, which SetSizeAndPosition sets later.
        /// The form has no border of its own, so the ButtonUp border of grpBorder frames the box
        /// and holds every control.
        /// </summary>
        private void Initialize()
        {
            grpBorder = new GroupBox();
            lblCaption = new Label();
            lblMessage = new Label();
            picMessageIcon = new System.Windows.Forms.PictureBox();
            cmd1 = new CommandButton();
            cmd2 = new CommandButton();
            cmd3 = new CommandButton();
            ((System.ComponentModel.ISupportInitialize)(this.grpBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd3)).BeginInit();

            this.grpBorder.Border.Style = BorderStyle.ButtonUp;
            this.grpBorder.Controls.Add(lblCaption);
            this.grpBorder.Controls.Add(picMessageIcon);
            this.grpBorder.Controls.Add(lblMessage);
            this.grpBorder.Controls.Add(cmd1);
            this.grpBorder.Controls.Add(cmd2);
            this.grpBorder.Controls.Add(cmd3);
            this.grpBorder.Location = new System.Drawing.Point(0, 0);

            this.lblCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblCaption.Border.Style = BorderStyle.None;
            this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblCaption.LocalizedText.TextType = TextTypes.Non;
            this.lblCaption.TextAlign = ContentAlign.MiddleLeft;
            this.lblCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(lblCaption_MouseDown);
            this.lblCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(lblCaption_MouseMove);
            this.lblCaption.MouseUp += new System.Windows.Forms.MouseEventHandler(lblCaption_MouseUp);

            this.lblMessage.Border.Style = BorderStyle.None;
            this.lblMessage.TextAlign = ContentAlign.MiddleLeft;

            this.picMessageIcon.Size = new System.Drawing.Size(32, 32);
            // The icon box holds no image; its Paint handler draws mIcon.
            this.picMessageIcon.Paint += new System.Windows.Forms.PaintEventHandler(this.picMessageIcon_Paint);

            // The button texts are keys of the "Dialogs.Common" group, set in SetButtons.
            foreach (CommandButton cmd in new CommandButton[] { cmd1, cmd2, cmd3 })
            {
                cmd.LocalizedText.TextGroup = "Dialogs.Common";
                cmd.LocalizedText.TextType = TextTypes.Label;
                // All three buttons share cmd_Click, which copies the DialogResult of the pressed
                // button to the form.
                cmd.Click += new EventHandler(this.cmd_Click);
            }

            this.BackColor = System.Drawing.SystemColors.Control;
            this.ControlBox = false;
            this.Controls.Add(this.grpBorder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            // A manual start position lets SetSizeAndPosition center the box on the primary screen
            // itself.
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

            ((System.ComponentModel.ISupportInitialize)(this.grpBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmd3)).EndInit();
        }

        /// <summary>
        /// Maps four icon values to embedded .ico resources; MessageBoxIcon.Information, Error and
        /// Warning share the values of Asterisk, Hand and Exclamation, so they reach the same
        /// cases. Every other value, and any failure while loading, leaves mIcon null and the icon
        /// box hidden.
        /// </summary>
        private void SetIcon(MessageBoxIcon icon)
        {
            try
            {
                switch (icon)
                {
                    case MessageBoxIcon.Asterisk:
                        mIcon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("MelveLor.Forms.Dialogs.Information.ico"));
                        break;
                    case MessageBoxIcon.Hand:
                        mIcon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("MelveLor.Forms.Dialogs.Stop.ico"));
                        break;
                    case MessageBoxIcon.Exclamation:
                        mIcon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("MelveLor.Forms.Dialogs.Exclamation.ico"));
                        break;
                    case MessageBoxIcon.Question:
                        mIcon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("MelveLor.Forms.Dialogs.Question.ico"));
                        break;
                    default:
                        mIcon = null;
                        break;
                }
            }
            catch
            {
                // A resource that can't be read shows the box without an icon instead of throwing.
                mIcon = null;
            }
            this.picMessageIcon.Visible = mIcon != null;
        }

        /// <summary>
        /// Only OK, OKCancel, RetryCancel and YesNoCancel set a CancelButton, so Escape closes only
        /// those; AbortRetryIgnore and YesNo have none.
        /// </summary>
        private void SetButtons(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    SetButton(cmd1, "cmdAbort", DialogResult.Abort);
                    SetButton(cmd2, "cmdRetry", DialogResult.Retry);
                    SetButton(cmd3, "cmdIgnore", DialogResult.Ignore);
                    break;
                case MessageBoxButtons.OKCancel:
                    SetButton(cmd1, "cmdOK", DialogResult.OK);
                    SetButton(cmd2, "cmdCancel", DialogResult.Cancel);
                    this.CancelButton = cmd2;
                    break;
                case MessageBoxButtons.RetryCancel:
                    SetButton(cmd1, "cmdRetry", DialogResult.Retry);
                    SetButton(cmd2, "cmdCancel", DialogResult.Cancel);
                    this.CancelButton = cmd2;
                    break;
                case MessageBoxButtons.YesNo:
                    SetButton(cmd1, "cmdYes", DialogResult.Yes);
                    SetButton(cmd2, "cmdNo", DialogResult.No);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    SetButton(cmd1, "cmdYes", DialogResult.Yes);
                    SetButton(cmd2, "cmdNo", DialogResult.No);
                    SetButton(cmd3, "cmdCancel", DialogResult.Cancel);
                    this.CancelButton = cmd3;
                    break;
                // Any value not listed above, OK included, gets a single OK button that is also
                // the cancel button.
                default: // MessageBoxButtons.OK
                    SetButton(cmd1, "cmdOK", DialogResult.OK);
                    this.CancelButton = cmd1;
                    break;
            }

            // A button without a text stays hidden. Visible reads false until the box is shown,
            // so the layout goes by the text, as in the touch message boxes.
            cmd1.Visible = cmd1.LocalizedText.Text.Length > 0;
            cmd2.Visible = cmd2.LocalizedText.Text.Length > 0;
            cmd3.Visible = cmd3.LocalizedText.Text.Length > 0;

            // The first button is the default.
            this.AcceptButton = cmd1;
            // Gives cmd1 the focus when the box opens.
            this.ActiveControl = cmd1;
        }

        private static void SetButton(CommandButton cmd, string text, DialogResult result)
        {
            cmd.LocalizedText.Text = text;
            cmd.DialogResult = result;
        }

        /// <summary>
        /// Lays out top to bottom: the caption, then icon and message side by side, then the
        /// centered button row. It then sizes grpBorder and the form around them and centers the
        /// form on the primary screen.
        /// </summary>
        private void SetSizeAndPosition(ConfigDialogs config)
        {
            DialogsHelper.ResizeControl(this.lblCaption, config);
            DialogsHelper.ResizeControl(this.lblMessage, config);
            DialogsHelper.ResizeControl(this.cmd1, config);
            DialogsHelper.ResizeControl(this.cmd2, config);
            DialogsHelper.ResizeControl(this.cmd3, config);

            int border = this.grpBorder.Border.CalculatedWidth;
            // Every button, shown or not, gets the width of the widest of the three, so the row is
            // even.
            int buttonWidth = DialogsHelper.Maximum(new int[] { cmd1.Width, cmd2.Width, cmd3.Width });
            int buttonCount = 0;
            foreach (CommandButton cmd in new CommandButton[] { cmd1, cmd2, cmd3 })
            {
                cmd.Width = buttonWidth;
                if (cmd.LocalizedText.Text.Length > 0)
                {
                    buttonCount++;
                }
            }
            // E.g. two buttons of width 80 with padding 8 give 2 * 80 + 1 * 8 = 168.
            int buttonsWidth = buttonCount * buttonWidth + (buttonCount - 1) * config.m_iPadding;

            this.lblCaption.Left = border;
            this.lblCaption.Top = border;

            this.picMessageIcon.Left = border + config.m_iPadding;
            this.picMessageIcon.Top = this.lblCaption.Top + this.lblCaption.Height + config.m_iPadding;

            // Without an icon the message starts where the icon would have been.
            this.lblMessage.Left = mIcon != null ? this.picMessageIcon.Right + config.m_iPadding : this.picMessageIcon.Left;
            this.lblMessage.Top = this.picMessageIcon.Top;
            // With an icon the message is at least 32 high, so the button row stays below the
            // icon.
            this.lblMessage.Height = Math.Max(this.lblMessage.Height, mIcon != null ? this.picMessageIcon.Height : 0);

            // The box is as wide as the wider of message and button row, and at least as the
            // caption text.
            int width = Math.Max(this.lblMessage.Right + config.m_iPadding + border,
                Math.Max(buttonsWidth + 2 * (config.m_iPadding + border), this.lblCaption.Width + 2 * border + this.lblCaption.Height));

            int top = this.lblMessage.Bottom + config.m_iPadding;
            // Centers the row: with a box width of 300 and a row of 168, the first button starts
            // at x = 66 and the second at 66 + 80 + 8 = 154.
            int x = (width - buttonsWidth) / 2;
            foreach (CommandButton cmd in new CommandButton[] { cmd1, cmd2, cmd3 })
            {
                if (cmd.LocalizedText.Text.Length > 0)
                {
                    cmd.Location = new System.Drawing.Point(x, top);
                    x += buttonWidth + config.m_iPadding;
                }
            }

            // The row height is taken from cmd1, which every button set gives a text.
            this.grpBorder.Size = new System.Drawing.Size(width, top + this.cmd1.Height + config.m_iPadding + border);
            // The caption is stretched to the inner width only now; its width from ResizeControl
            // already went into the box width above.
            this.lblCaption.Width = width - 2 * border;

            this.Size = new System.Drawing.Size(this.grpBorder.Width, this.grpBorder.Height);
            this.Location = new System.Drawing.Point(
                (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width) / 2,
                (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);
        }

        #endregion

        #region Event Handling

        private void cmd_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form, and ShowMessageBox returns that value.
            this.DialogResult = ((CommandButton)sender).DialogResult;
        }

        private void picMessageIcon_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                if (mIcon != null)
                {
                    // Drawn at the top left of the icon box; an error while drawing is ignored and
                    // leaves the box blank.
                    e.Graphics.DrawIcon(mIcon, 0, 0);
                }
            }
            catch {}
        }

        private void lblCaption_MouseDown(object sender, MouseEventArgs e)
        {
            this.mX = e.X;
            this.mY = e.Y;
        }

        private void lblCaption_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && this.mX != -1)
            {
                // The offset saved on the press is subtracted, so the point first pressed stays
                // under the pointer while the form follows it.
                this.Location = new System.Drawing.Point(this.Location.X - this.mX + e.X, this.Location.Y - this.mY + e.Y);
            }
        }

        private void lblCaption_MouseUp(object sender, MouseEventArgs e)
        {
            this.mX = -1;
            this.mY = -1;
        }

        #endregion
    }
}
