/*
 * Shows a modal message box sized for a 240 by 320 pixel touch screen. Each static Show or ShowEx
 * call builds a fresh form and fills message, caption and icon through SetText, SetCaption and
 * SetIcon. It then assigns button texts and DialogResult values, and SetButtons hides any button
 * with empty Text; for Show only, SetSizeAndPosition then lays out the button panel. The form runs
 * through ShowDialog, where a button's Click handler copies a DialogResult onto the form, and the
 * form is disposed before the result is returned. ShowEx turns the three fixed DialogResult tags
 * its buttons carry back into DialogResultEx.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Security.Permissions;
using System.ComponentModel;
using MelveLor;
using MelveLor.Forms;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// A borderless form with no control box, so the dialog is left through its buttons, whose
    /// Click handlers set DialogResult.
    /// </summary>
    public class FMessageBoxTouch240x320 : Form
    {
        public FMessageBoxTouch240x320()
        {
            InitializeComponent();

            ((ISupportInitialize)(this.cmdClose)).EndInit();
            ((ISupportInitialize)(this.lblCaption)).EndInit();
            ((ISupportInitialize)(this.cmd2)).EndInit();
            ((ISupportInitialize)(this.cmd1)).EndInit();
            ((ISupportInitialize)(this.cmd3)).EndInit();
            ((ISupportInitialize)(this.lblMessage)).EndInit();

            // Each numbered button's handler forwards that button's own DialogResult, so the value
            // the static helpers assign before ShowDialog decides what the call returns.
            this.cmd1.Click += new EventHandler(this.cmd1_Click);
            this.cmd2.Click += new EventHandler(this.cmd2_Click);
            this.cmd3.Click += new EventHandler(this.cmd3_Click);
            this.cmdClose.Click += new EventHandler(this.cmdClose_Click);
        }

        /// <summary>
        /// Builds the same form as the parameterless constructor; the static helpers create their
        /// forms through the parameterless one.
        /// </summary>
        public FMessageBoxTouch240x320(MessageBoxDefaultButton defaultButton)
        {
            InitializeComponent();

            ((ISupportInitialize)(this.cmdClose)).EndInit();
            ((ISupportInitialize)(this.lblCaption)).EndInit();
            ((ISupportInitialize)(this.cmd2)).EndInit();
            ((ISupportInitialize)(this.cmd1)).EndInit();
            ((ISupportInitialize)(this.cmd3)).EndInit();

            ((ISupportInitialize)(this.lblMessage)).EndInit();

            this.cmd1.Click += new EventHandler(this.cmd1_Click);
            this.cmd2.Click += new EventHandler(this.cmd2_Click);
            this.cmd3.Click += new EventHandler(this.cmd3_Click);
            this.cmdClose.Click += new EventHandler(this.cmdClose_Click);
        }

        /// <summary>
        /// Icon drawn by picMessageIcon_Paint and loaded by SetIcon; while it is null nothing is
        /// drawn, and SetSizeAndPosition hides the picture box.
        /// </summary>
        private Icon mIcon = null;

        private void cmdClose_Click(object sender, EventArgs e)
        {
            // The close button reports Cancel; ShowMessageBoxEx maps that to DialogResultEx.Cancel
            // through its default branch.
            this.DialogResult = DialogResult.Cancel;
        }

        private void cmd1_Click(object sender, EventArgs e)
        {
            // Setting a non-None DialogResult on a form shown with ShowDialog closes it, so this
            // ends the dialog with the value ShowMessageBox or ShowMessageBoxEx stored on cmd1.
            this.DialogResult = cmd1.DialogResult;
        }

        private void cmd2_Click(object sender, EventArgs e)
        {
            this.DialogResult = cmd2.DialogResult;
        }

        private void cmd3_Click(object sender, EventArgs e)
        {
            this.DialogResult = cmd3.DialogResult;
        }

        /// <summary>
        /// Most complete localized overload; the shorter Show overloads below fill missing
        /// arguments with an empty caption, MessageBoxButtons.OK, MessageBoxIcon.None and Button1.
        /// </summary>
        public static DialogResult Show(MelveLor.LanguageSwitching.TextTypes textType, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return ShowMessageBox(textType, text, caption, buttons, icon, defaultButton);
        }

        public static FMessageBoxTouch240x320.DialogResultEx ShowEx(string text, string caption, string buttonText1, string buttonText2, string buttonText3, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return ShowMessageBoxEx(text, caption, buttonText1, buttonText2, buttonText3, icon, defaultButton);
        }

        /// <summary>
        /// Overloads without a textType pass TextTypes.NoText, the same type ShowMessageBoxEx uses
        /// for caller-supplied text.
        /// </summary>
        public static DialogResult Show(string text)
        {
            return ShowMessageBox(MelveLor.LanguageSwitching.TextTypes.NoText, text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption)
        {
            return ShowMessageBox(MelveLor.LanguageSwitching.TextTypes.NoText, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return ShowMessageBox(MelveLor.LanguageSwitching.TextTypes.NoText, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowMessageBox(MelveLor.LanguageSwitching.TextTypes.NoText, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return ShowMessageBox(MelveLor.LanguageSwitching.TextTypes.NoText, text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(MelveLor.LanguageSwitching.TextTypes textType, string text)
        {
            return ShowMessageBox(textType, text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(MelveLor.LanguageSwitching.TextTypes textType, string text, string caption)
        {
            return ShowMessageBox(textType, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(MelveLor.LanguageSwitching.TextTypes textType, string text, string caption, MessageBoxButtons buttons)
        {
            return ShowMessageBox(textType, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(MelveLor.LanguageSwitching.TextTypes textType, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowMessageBox(textType, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// The shorter ShowEx overloads pass empty strings for the buttons they omit, and
        /// SetButtons hides a button whose Text is empty.
        /// </summary>
        public static FMessageBoxTouch240x320.DialogResultEx ShowEx(string text, string caption, string buttonText1, MessageBoxIcon icon)
        {
            return ShowMessageBoxEx(text, caption, buttonText1, "", "", icon, MessageBoxDefaultButton.Button1);
        }

        public static FMessageBoxTouch240x320.DialogResultEx ShowEx(string text, string caption, string buttonText1, string buttonText2, MessageBoxIcon icon)
        {
            return ShowMessageBoxEx(text, caption, buttonText1, buttonText2, "", icon, MessageBoxDefaultButton.Button1);
        }

        public static FMessageBoxTouch240x320.DialogResultEx ShowEx(string text, string caption, string buttonText1, string buttonText2, string buttonText3, MessageBoxIcon icon)
        {
            return ShowMessageBoxEx(text, caption, buttonText1, buttonText2, buttonText3, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Draws the icon at the picture box's top-left corner; any drawing exception is swallowed
        /// so a paint failure does not interrupt the dialog.
        /// </summary>
        private void picMessageIcon_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                if (mIcon != null)
                {
                    e.Graphics.DrawIcon(mIcon, 0, 0);
                }
            }
            catch
            {
            }
        }

        private void FMessageBox_Activated(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Order matters: button texts are set before SetButtons and SetSizeAndPosition read each
        /// button's Text for visibility and width, and SetIcon runs before SetSizeAndPosition,
        /// which hides the picture box when mIcon is null.
        /// </summary>
        private static DialogResult ShowMessageBox(MelveLor.LanguageSwitching.TextTypes textType, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            FMessageBoxTouch240x320 f = new FMessageBoxTouch240x320();

            f.SetText(textType, text);
            f.SetCaption(caption);
            f.SetIcon(icon);

            // Buttons are filled left to right starting at cmd1; a button not named in a case
            // keeps the designer's DialogResult None, and an unmatched value leaves all three as
            // the designer set them.
            switch (buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    f.cmd1.LocalizedText.Text = "cmdAbort";
                    f.cmd1.DialogResult = DialogResult.Abort;
                    f.cmd2.LocalizedText.Text = "cmdRetry";
                    f.cmd2.DialogResult = DialogResult.Retry;
                    f.cmd3.LocalizedText.Text = "cmdIgnore";
                    f.cmd3.DialogResult = DialogResult.Ignore;
                    // Abort/Retry/Ignore has no Cancel outcome, so the close button is disabled;
                    // YesNo does the same.
                    f.cmdClose.Enabled = false;
                    break;
                case MessageBoxButtons.OK:
                    f.cmd1.LocalizedText.Text = "cmdOK";
                    f.cmd1.DialogResult = DialogResult.OK;
                    // With a single OK button the close button is also given OK as its
                    // DialogResult.
                    f.cmdClose.DialogResult = DialogResult.OK;
                    break;
                case MessageBoxButtons.OKCancel:
                    f.cmd1.LocalizedText.Text = "cmdOK";
                    f.cmd1.DialogResult = DialogResult.OK;
                    f.cmd2.LocalizedText.Text = "cmdCancel";
                    f.cmd2.DialogResult = DialogResult.Cancel;
                    f.cmdClose.DialogResult = DialogResult.Cancel;
                    break;
                case MessageBoxButtons.RetryCancel:
                    f.cmd1.LocalizedText.Text = "cmdRetry";
                    f.cmd1.DialogResult = DialogResult.Retry;
                    f.cmd2.LocalizedText.Text = "cmdCancel";
                    f.cmd2.DialogResult = DialogResult.Cancel;
                    f.cmdClose.DialogResult = DialogResult.Cancel;
                    break;
                case MessageBoxButtons.YesNo:
                    f.cmd1.LocalizedText.Text = "cmdYes";
                    f.cmd1.DialogResult = DialogResult.Yes;
                    f.cmd2.LocalizedText.Text = "cmdNo";
                    f.cmd2.DialogResult = DialogResult.No;
                    f.cmdClose.Enabled = false;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    f.cmd1.LocalizedText.Text = "cmdYes";
                    f.cmd1.DialogResult = DialogResult.Yes;
                    f.cmd2.LocalizedText.Text = "cmdNo";
                    f.cmd2.DialogResult = DialogResult.No;
                    f.cmd3.LocalizedText.Text = "cmdCancel";
                    f.cmd3.DialogResult = DialogResult.Cancel;
                    f.cmdClose.DialogResult = DialogResult.Cancel;
                    break;
            }

            f.SetButtons(defaultButton);
            f.SetSizeAndPosition();

            // ShowDialog blocks until a handler sets DialogResult; the result is captured before
            // Dispose releases the form.
            DialogResult result = f.ShowDialog();
            f.Dispose();

            return result;
        }

        /// <summary>
        /// The three buttons carry fixed tags, OK, Yes and Retry, used only as markers that the
        /// switch below turns back into Button1 to Button3.
        /// </summary>
        private static FMessageBoxTouch240x320.DialogResultEx ShowMessageBoxEx(string text, string caption, string buttonText1, string buttonText2, string buttonText3, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            FMessageBoxTouch240x320 f = new FMessageBoxTouch240x320();

            f.SetText(MelveLor.LanguageSwitching.TextTypes.NoText, text);
            f.SetCaption(caption);
            f.SetIcon(icon);

            // Switches each button from the designer's TextGroup type and Dialogs.Common group to
            // NoText with an empty group, the type the plain Show overloads use for caller text.
            f.cmd1.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.NoText;
            f.cmd1.LocalizedText.TextGroup = "";
            f.cmd1.LocalizedText.Text = buttonText1;
            f.cmd1.DialogResult = DialogResult.OK;
            f.cmd2.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.NoText;
            f.cmd2.LocalizedText.TextGroup = "";
            f.cmd2.LocalizedText.Text = buttonText2;
            f.cmd2.DialogResult = DialogResult.Yes;
            f.cmd3.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.NoText;
            f.cmd3.LocalizedText.TextGroup = "";
            f.cmd3.LocalizedText.Text = buttonText3;
            f.cmd3.DialogResult = DialogResult.Retry;
            // The close button is enabled only when no button text was given, e.g. ShowEx(text,
            // caption, "", icon). The non-short-circuit & reads all three Length values, so a null
            // button text throws NullReferenceException.
            f.cmdClose.Enabled = (buttonText1.Length == 0 & buttonText2.Length == 0 & buttonText3.Length == 0);

            f.SetButtons(defaultButton);

            DialogResultEx result;

            // The default branch covers Cancel from the close button and any other value, all
            // reported as DialogResultEx.Cancel.
            switch (f.ShowDialog())
            {
                case DialogResult.OK:
                    result = DialogResultEx.Button1;
                    break;

                case DialogResult.Yes:
                    result = DialogResultEx.Button2;
                    break;

                case DialogResult.Retry:
                    result = DialogResultEx.Button3;
                    break;

                default:
                    result = DialogResultEx.Cancel;
                    break;
            }

            f.Dispose();

            return result;
        }

        private void SetText(MelveLor.LanguageSwitching.TextTypes textType, string text)
        {
            // textType decides how the label treats text; Show overloads without a textType pass
            // NoText here.
            this.lblMessage.LocalizedText.TextType = textType;
            this.lblMessage.LocalizedText.Text = text;
        }

        private void SetCaption(string caption)
        {
            // Only the text changes; the caption label keeps the NoText type set in the designer.
            this.lblCaption.LocalizedText.Text = caption;
        }

        private void SetIcon(MessageBoxIcon icon)
        {
            // Any exception while loading, such as a missing resource stream, is swallowed and
            // leaves mIcon null on a fresh form; SetSizeAndPosition then hides the picture box.
            try
            {
                Image image = new Bitmap(32, 32);
                Graphics graphics = Graphics.FromImage(image);

                graphics.Clear(this.BackColor);

                // Error, Warning and Information share values with Hand, Exclamation and Asterisk
                // in MessageBoxIcon, so they land in the same cases.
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

                    case MessageBoxIcon.None:
                        // None hides the picture box and leaves mIcon null; the default branch is
                        // reached only by values outside the named members.
                        this.picMessageIcon.Visible = false;
                        break;

                    default:
                        mIcon = null;
                        break;
                }
            }
            catch
            {
            }
        }

        private void SetButtons(MessageBoxDefaultButton defaultButton)
        {
            // Visibility follows each button's Text: non-empty shows it, empty hides it.
            this.pnlButtons.Visible = true;

            if (cmd1.Text.Length > 0)
            {
                cmd1.Visible = true;
            }
            else
            {
                cmd1.Visible = false;
            }

            if (cmd2.Text.Length > 0)
            {
                cmd2.Visible = true;
            }
            else
            {
                cmd2.Visible = false;
            }

            if (cmd3.Text.Length > 0)
            {
                cmd3.Visible = true;
            }
            else
            {
                cmd3.Visible = false;
            }
        }

        private void SetSizeAndPosition()
        {
            // Fixes the form to the 240 by 320 screen; the centring and bottom margin below use
            // the same constants.
            this.Size = new Size(240, 320);

            if (mIcon == null)
            {
                this.picMessageIcon.Visible = false;
            }

            int left, offset;

            int w = cmd1.Width;
            int h = cmd1.Height;

            // The spacing unit is half of cmd1's designer Left: 5 gives (int)2.5 = 2. cmd1 itself
            // is never moved.
            offset = (int)(0.5 * cmd1.Left);

            Graphics g = cmd1.CreateGraphics();
            SizeF size = g.MeasureString(cmd1.Text, cmd1.Font);

            // Each button grows to its measured text plus 12 pixels but never shrinks below cmd1's
            // designer size of 70 by 40; hidden buttons are measured too.
            cmd1.Width = Math.Max(w, (int)size.Width + 12);
            cmd1.Height = Math.Max(h, (int)size.Height + 12);

            size = g.MeasureString(cmd2.Text, cmd2.Font);
            cmd2.Width = Math.Max(w, (int)size.Width + 12);
            cmd2.Height = Math.Max(h, (int)size.Height + 12);

            size = g.MeasureString(cmd3.Text, cmd3.Font);
            cmd3.Width = Math.Max(w, (int)size.Width + 12);
            cmd3.Height = Math.Max(h, (int)size.Height + 12);

            // Buttons are packed left to right, a hidden one adding no width. With three visible
            // 70-wide buttons and offset 2: left starts at 4, cmd2.Left = 76, cmd3.Left = 148, the
            // sum reaches 220 and the last offset gives a panel width of 222.
            left = 2 * offset;
            left += (cmd1.Text.Length > 0 ? cmd1.Width + offset : 0);
            cmd2.Left = left;
            left += (cmd2.Text.Length > 0 ? cmd2.Width + offset : 0);
            cmd3.Left = left;
            left += (cmd3.Text.Length > 0 ? cmd3.Width + offset : 0);
            left += offset;

            this.pnlButtons.Width = left; 
            // All buttons, hidden ones included, take the tallest height so the visible ones line
            // up.
            this.pnlButtons.Height = Math.Max(Math.Max(cmd1.Height, cmd2.Height), cmd3.Height);

            cmd1.Height = this.pnlButtons.Height;
            cmd2.Height = this.pnlButtons.Height;
            cmd3.Height = this.pnlButtons.Height;

            // Centres the panel and keeps it 10 pixels above the bottom edge: with width 222 and
            // height 40, Left = 9 and Top = 270.
            this.pnlButtons.Left = (240 - this.pnlButtons.Width) / 2;
            this.pnlButtons.Top = 320 - this.pnlButtons.Height - 10;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is not assigned in InitializeComponent, so it stays null and only
            // base.Dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMessageBoxTouch240x320));
            this.cmdClose = new MelveLor.Forms.CommandButton();
            this.lblCaption = new MelveLor.Forms.Label();
            this.cmd2 = new MelveLor.Forms.CommandButton();
            this.cmd1 = new MelveLor.Forms.CommandButton();
            this.picMessageIcon = new System.Windows.Forms.PictureBox();
            this.cmd3 = new MelveLor.Forms.CommandButton();
            this.lblMessage = new MelveLor.Forms.Label();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdClose
            // 
            this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdClose.Authorization.Mode = MelveLor.UserManagement.AuthorizationModes.Disabled;
            this.cmdClose.Blink.Mode = MelveLor.Services.BlinkMode.Off;
            this.cmdClose.Command.Command = MelveLor.Forms.ApplicationCommands.None;
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Image = ((System.Drawing.Image)(resources.GetObject("cmdClose.Image")));
            this.cmdClose.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.NoText;
            this.cmdClose.Location = new System.Drawing.Point(202, 2);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(36, 36);
            this.cmdClose.TabIndex = 19;
            this.cmdClose.TabStop = false;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // lblCaption
            // 
            this.lblCaption.Authorization.Mode = MelveLor.UserManagement.AuthorizationModes.Disabled;
            this.lblCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblCaption.Blink.Mode = MelveLor.Services.BlinkMode.Off;
            this.lblCaption.Border.Style = MelveLor.Forms.BorderStyle.None;
            this.lblCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblCaption.FontClass = "Captions";
            this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblCaption.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.NoText;
            this.lblCaption.Location = new System.Drawing.Point(0, 0);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(240, 40);
            this.lblCaption.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
            this.lblCaption.VWItem.BitEvents = false;
            this.lblCaption.VWItem.Mode = MelveLor.DataAccess.ItemMode.Value;
            // 
            // cmd2
            // 
            this.cmd2.Authorization.Mode = MelveLor.UserManagement.AuthorizationModes.Disabled;
            this.cmd2.Blink.Mode = MelveLor.Services.BlinkMode.Off;
            this.cmd2.Command.Command = MelveLor.Forms.ApplicationCommands.None;
            this.cmd2.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmd2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmd2.FontClass = "Buttons";
            this.cmd2.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmd2.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.TextGroup;
            this.cmd2.Location = new System.Drawing.Point(81, 0);
            this.cmd2.Name = "cmd2";
            this.cmd2.Size = new System.Drawing.Size(70, 40);
            this.cmd2.TabIndex = 22;
            // 
            // cmd1
            // 
            this.cmd1.Authorization.Mode = MelveLor.UserManagement.AuthorizationModes.Disabled;
            this.cmd1.Blink.Mode = MelveLor.Services.BlinkMode.Off;
            this.cmd1.Command.Command = MelveLor.Forms.ApplicationCommands.None;
            this.cmd1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmd1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmd1.FontClass = "Buttons";
            this.cmd1.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmd1.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.TextGroup;
            this.cmd1.Location = new System.Drawing.Point(5, 0);
            this.cmd1.Name = "cmd1";
            this.cmd1.Size = new System.Drawing.Size(70, 40);
            this.cmd1.TabIndex = 21;
            // 
            // picMessageIcon
            // 
            this.picMessageIcon.Location = new System.Drawing.Point(10, 50);
            this.picMessageIcon.Name = "picMessageIcon";
            this.picMessageIcon.Size = new System.Drawing.Size(32, 32);
            this.picMessageIcon.Paint += new System.Windows.Forms.PaintEventHandler(this.picMessageIcon_Paint);
            // 
            // cmd3
            // 
            this.cmd3.Authorization.Mode = MelveLor.UserManagement.AuthorizationModes.Disabled;
            this.cmd3.Blink.Mode = MelveLor.Services.BlinkMode.Off;
            this.cmd3.Command.Command = MelveLor.Forms.ApplicationCommands.None;
            this.cmd3.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmd3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmd3.FontClass = "Buttons";
            this.cmd3.LocalizedText.TextGroup = "Dialogs.Common";
            this.cmd3.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.TextGroup;
            this.cmd3.Location = new System.Drawing.Point(159, 0);
            this.cmd3.Name = "cmd3";
            this.cmd3.Size = new System.Drawing.Size(70, 40);
            this.cmd3.TabIndex = 24;
            // 
            // lblMessage
            // 
            this.lblMessage.Authorization.Mode = MelveLor.UserManagement.AuthorizationModes.Disabled;
            this.lblMessage.Blink.Mode = MelveLor.Services.BlinkMode.Off;
            this.lblMessage.Border.Style = MelveLor.Forms.BorderStyle.None;
            this.lblMessage.LocalizedText.Text = "Text";
            this.lblMessage.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.NoText;
            this.lblMessage.Location = new System.Drawing.Point(9, 46);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(222, 223);
            this.lblMessage.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
            this.lblMessage.VWItem.BitEvents = false;
            this.lblMessage.VWItem.Mode = MelveLor.DataAccess.ItemMode.Value;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlButtons.Controls.Add(this.cmd3);
            this.pnlButtons.Controls.Add(this.cmd2);
            this.pnlButtons.Controls.Add(this.cmd1);
            this.pnlButtons.Location = new System.Drawing.Point(3, 278);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(234, 40);
            // 
            // FMessageBoxTouch240x320
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.picMessageIcon);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FMessageBoxTouch240x320";
            this.Activated += new System.EventHandler(this.FMessageBox_Activated);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private CommandButton cmdClose;
        private Label lblCaption;
        private System.Windows.Forms.PictureBox picMessageIcon;
        private Label lblMessage;
        private CommandButton cmd2;
        private CommandButton cmd1;
        private CommandButton cmd3;
        private Panel pnlButtons;

        /// <summary>
        /// Result of ShowEx: Button1 to Button3 name the pressed button by position, and Cancel
        /// covers the close button and any unmapped result.
        /// </summary>
        public enum DialogResultEx
        {
            Cancel = 0,
            Button1 = 1,
            Button2 = 2,
            Button3 = 3,
        }

    }
}
