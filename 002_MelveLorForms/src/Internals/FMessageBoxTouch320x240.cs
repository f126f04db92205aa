/*
 * Shows a modal message box sized for a 320×240 touch screen, through static Show and ShowEx
 * overloads shaped like the standard MessageBox. Every overload ends in ShowMessageBox or
 * ShowMessageBoxEx, which create a fresh form, fill the message, caption and icon, give up to
 * three buttons a text and a DialogResult, block in ShowDialog, then dispose the form and return
 * the outcome. The click handlers of cmd1 to cmd3 copy the pressed button's DialogResult onto the
 * form, which ends the modal loop. ShowEx maps that standard result back to a DialogResultEx
 * value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using MelveLor.LanguageSwitching;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Borderless form with no control box: lblCaption, docked to the top, serves as the title bar,
	/// and cmdClose sits at its right end.
	/// </summary>
	public class FMessageBoxTouch320x240 : System.Windows.Forms.Form
	{
		#region Declarations

		/// <summary>
		/// Result of ShowEx: Button1 to Button3 name the custom button that was pressed, and Cancel
		/// covers any other way the dialog ended, such as cmdClose.
		/// </summary>
		public enum DialogResultEx
		{
			Cancel,
			Button1,
			Button2,
			Button3
		}

		/// <summary>
		/// Set only by SetIcon and read by picMessageIcon_Paint and SetSizeAndPosition; null means
		/// no icon is drawn and, after layout, the picture box is hidden.
		/// </summary>
		private Icon mIcon = null;

		private System.ComponentModel.IContainer components = null;
		private CommandButton cmdClose;
		private Label lblCaption;
		private System.Windows.Forms.PictureBox picMessageIcon;
		private Label lblMessage;
		private CommandButton cmd2;
		private CommandButton cmd1;
		private CommandButton cmd3;
		private System.Windows.Forms.Panel pnlButtons;
		#endregion

		#region Initialization and Termination

		/// <summary>
		/// EndInit is called on the RaldeRen controls only after InitializeComponent has fully set
		/// them up. The click handlers are attached here, after initialization.
		/// </summary>
		public FMessageBoxTouch320x240()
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
		/// Runs the same setup as the parameterless constructor; ShowMessageBox and
		/// ShowMessageBoxEx both build their dialogs with the parameterless one.
		/// </summary>
		public FMessageBoxTouch320x240(MessageBoxDefaultButton defaultButton)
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

		#endregion

		#region Event Handling

		/// <summary>
		/// Setting a DialogResult other than None on a modal form closes it, so this returns Cancel
		/// from ShowDialog.
		/// </summary>
		private void cmdClose_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Passes on the result that ShowMessageBox or ShowMessageBoxEx gave cmd1; while it is
		/// still the designer's None, the click leaves the form open.
		/// </summary>
		private void cmd1_Click(object sender, EventArgs e)
		{
			this.DialogResult = this.cmd1.DialogResult;
		}

		private void cmd2_Click(object sender, EventArgs e)
		{
			this.DialogResult = this.cmd2.DialogResult;
		}

		private void cmd3_Click(object sender, EventArgs e)
		{
			this.DialogResult = this.cmd3.DialogResult;
		}

		private void FMessageBox_Activated(object sender, EventArgs e)
		{
		}

		#endregion

		#region Public

		/// <summary>
		/// The textType argument affects only the message label; the caption and the button labels
		/// keep their own text settings.
		/// </summary>
		public static DialogResult Show(TextTypes textType, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return ShowMessageBox(textType, text, caption, buttons, icon, defaultButton);
		}

		/// <summary>
		/// The three labels must not be null, because ShowMessageBoxEx reads their Length; pass ""
		/// for a button that should not appear.
		/// </summary>
		public static DialogResultEx ShowEx(string text, string caption, string buttonText1, string buttonText2, string buttonText3, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return ShowMessageBoxEx(text, caption, buttonText1, buttonText2, buttonText3, icon, defaultButton);
		}

		#region Public Without TextType
		/// <summary>
		/// These overloads fill the missing arguments with defaults: an empty caption, an OK
		/// button, no icon and Button1, with TextTypes.Non for the message.
		/// </summary>
		public static DialogResult Show(string text)
		{
			return ShowMessageBox(TextTypes.Non, text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(string text, string caption)
		{
			return ShowMessageBox(TextTypes.Non, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
		{
			return ShowMessageBox(TextTypes.Non, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return ShowMessageBox(TextTypes.Non, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
		}

		public static System.Windows.Forms.DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return ShowMessageBox(TextTypes.Non, text, caption, buttons, icon, defaultButton);
		}

		#endregion
		#region Public With TextType

		/// <summary>
		/// Same defaults as the overloads above, but the caller's textType is passed on to the
		/// message label.
		/// </summary>
		public static DialogResult Show(TextTypes textType, string text)
		{
			return ShowMessageBox(textType, text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(TextTypes textType, string text, string caption)
		{
			return ShowMessageBox(textType, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(TextTypes textType, string text, string caption, MessageBoxButtons buttons)
		{
			return ShowMessageBox(textType, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(TextTypes textType, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return ShowMessageBox(textType, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
		}

		#endregion
		#region Public With TextType, Without MessageBoxDefaultButton

		/// <summary>
		/// The unused buttons get empty labels, so SetButtons hides them, and cmdClose stays
		/// disabled whenever buttonText1 is not empty.
		/// </summary>
		public static DialogResultEx ShowEx(string text, string caption, string buttonText1, MessageBoxIcon icon)
		{
			return ShowMessageBoxEx(text, caption, buttonText1, "", "", icon, MessageBoxDefaultButton.Button1);
		}

		public static DialogResultEx ShowEx(string text, string caption, string buttonText1, string buttonText2, MessageBoxIcon icon)
		{
			return ShowMessageBoxEx(text, caption, buttonText1, buttonText2, "", icon, MessageBoxDefaultButton.Button1);
		}

		public static DialogResultEx ShowEx(string text, string caption, string buttonText1, string buttonText2, string buttonText3, MessageBoxIcon icon)
		{
			return ShowMessageBoxEx(text, caption, buttonText1, buttonText2, buttonText3, icon, MessageBoxDefaultButton.Button1);
		}

		#endregion
		#endregion

		#region Paint
		
		/// <summary>
		/// Draws the loaded icon at the top-left corner of the 32×32 picture box, and any drawing
		/// error is swallowed so painting never throws.
		/// </summary>
		private void picMessageIcon_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				if (mIcon != null)
				{
					e.Graphics.DrawIcon(mIcon, 0, 0);
				}
			}
			catch {}
		}

		#endregion

		#region Handling

		/// <summary>
		/// The order matters: SetSizeAndPosition measures the button texts and checks mIcon, so it
		/// must run after the texts and the icon are set. The form is disposed only after
		/// ShowDialog returns.
		/// </summary>
		private static DialogResult ShowMessageBox(TextTypes textType, string text, string caption, MessageBoxButtons buttons,  MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
            FMessageBoxTouch320x240 newMessageBox = new FMessageBoxTouch320x240();
			newMessageBox.SetText(textType, text);
			newMessageBox.SetCaption(caption);
			newMessageBox.SetIcon(icon);

			#region Set Buttons

			// These strings are assigned to LocalizedText, whose TextType is Application and whose
			// TextGroup is Dialogs.Common from the designer. A value that matches no case leaves
			// every button without text.
			switch (buttons)
			{
				// cmdClose is disabled here and for YesNo, so one of the labelled buttons must be
				// pressed to close the dialog.
				case MessageBoxButtons.AbortRetryIgnore:
					newMessageBox.cmd1.LocalizedText.Text	  = "cmdAbort";
					newMessageBox.cmd1.DialogResult			  = DialogResult.Abort;
					newMessageBox.cmd2.LocalizedText.Text	  = "cmdRetry";
					newMessageBox.cmd2.DialogResult			  = DialogResult.Retry;
					newMessageBox.cmd3.LocalizedText.Text	  = "cmdIgnore";
					newMessageBox.cmd3.DialogResult			  = DialogResult.Ignore;
					newMessageBox.cmdClose.Enabled			  = false;
					break;
				case MessageBoxButtons.OK:
					newMessageBox.cmd1.LocalizedText.Text     = "cmdOK";
					newMessageBox.cmd1.DialogResult				= DialogResult.OK;
					newMessageBox.cmdClose.DialogResult			= DialogResult.OK;
					break;
				case MessageBoxButtons.OKCancel:
					newMessageBox.cmd1.LocalizedText.Text		= "cmdOK";
					newMessageBox.cmd1.DialogResult				= DialogResult.OK;
					newMessageBox.cmd2.LocalizedText.Text		= "cmdCancel";
					newMessageBox.cmd2.DialogResult				= DialogResult.Cancel;
					newMessageBox.cmdClose.DialogResult			= DialogResult.Cancel;
					break;
				case MessageBoxButtons.RetryCancel:
					newMessageBox.cmd1.LocalizedText.Text		= "cmdRetry";
					newMessageBox.cmd1.DialogResult				= DialogResult.Retry;
					newMessageBox.cmd2.LocalizedText.Text		= "cmdCancel";
					newMessageBox.cmd2.DialogResult				= DialogResult.Cancel;
					newMessageBox.cmdClose.DialogResult			= DialogResult.Cancel;
					break;
				case MessageBoxButtons.YesNo:
					newMessageBox.cmd1.LocalizedText.Text		= "cmdYes";
					newMessageBox.cmd1.DialogResult				= DialogResult.Yes;
					newMessageBox.cmd2.LocalizedText.Text		= "cmdNo";
					newMessageBox.cmd2.DialogResult				= DialogResult.No;
					newMessageBox.cmdClose.Enabled				= false;
					break;
				case MessageBoxButtons.YesNoCancel:
					newMessageBox.cmd1.LocalizedText.Text		= "cmdYes";
					newMessageBox.cmd1.DialogResult				= DialogResult.Yes;
					newMessageBox.cmd2.LocalizedText.Text		= "cmdNo";
					newMessageBox.cmd2.DialogResult				= DialogResult.No;
					newMessageBox.cmd3.LocalizedText.Text		= "cmdCancel";
					newMessageBox.cmd3.DialogResult				= DialogResult.Cancel;
					newMessageBox.cmdClose.DialogResult			= DialogResult.Cancel;
					break;
			}

			// Hides each of cmd1 to cmd3 whose Text is empty.
			newMessageBox.SetButtons(defaultButton);

			#endregion

			newMessageBox.SetSizeAndPosition();

			// Blocks until a click handler sets DialogResult.
			DialogResult dialogResult = newMessageBox.ShowDialog();

			newMessageBox.Dispose();

			return dialogResult;
		}

		/// <summary>
		/// Each custom button carries a spare standard result, OK, Yes or Retry, that is mapped
		/// back to its slot after the dialog closes. For ShowEx("Save?", "Edit", "Yes", "No",
		/// icon), pressing "No" sets Yes and returns Button2. Unlike ShowMessageBox, this path does
		/// not call SetSizeAndPosition.
		/// </summary>
		private static DialogResultEx ShowMessageBoxEx(string text, string caption, string buttonText1, string buttonText2, string buttonText3,  MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
            FMessageBoxTouch320x240 newMessageBox = new FMessageBoxTouch320x240();
            newMessageBox.SetText(TextTypes.Non, text);
            newMessageBox.SetCaption(caption);
            newMessageBox.SetIcon(icon);
            
            // TextType Non and an empty TextGroup replace the designer's Application and
            // Dialogs.Common settings for the caller's labels.
            newMessageBox.cmd1.LocalizedText.TextType = TextTypes.Non;
			newMessageBox.cmd1.LocalizedText.TextGroup = "";
			newMessageBox.cmd1.LocalizedText.Text	  = buttonText1;
			newMessageBox.cmd1.DialogResult			  = DialogResult.OK;
			newMessageBox.cmd2.LocalizedText.TextType = TextTypes.Non;
			newMessageBox.cmd2.LocalizedText.TextGroup = "";
			newMessageBox.cmd2.LocalizedText.Text	  = buttonText2;
			newMessageBox.cmd2.DialogResult			  = DialogResult.Yes;
			newMessageBox.cmd3.LocalizedText.TextType = TextTypes.Non;
			newMessageBox.cmd3.LocalizedText.TextGroup = "";
			newMessageBox.cmd3.LocalizedText.Text	  = buttonText3;
			newMessageBox.cmd3.DialogResult			  = DialogResult.Retry;
			// The close button is enabled only when all three labels are empty, so that a dialog
			// without buttons can still be closed.
			newMessageBox.cmdClose.Enabled			  = ((buttonText1.Length == 0) & (buttonText2.Length == 0) & (buttonText3.Length == 0));
            
            newMessageBox.SetButtons(defaultButton);

			DialogResultEx dialogResult;
            
            // Any result other than the three placeholders, such as Cancel from cmdClose, becomes
            // DialogResultEx.Cancel.
            switch (newMessageBox.ShowDialog())
            {
				case DialogResult.OK:
                    dialogResult = DialogResultEx.Button1;
                    break;
				case DialogResult.Yes:
                    dialogResult = DialogResultEx.Button2;
                    break;
				case DialogResult.Retry:
                    dialogResult = DialogResultEx.Button3;
                    break;
				default:
                    dialogResult = DialogResultEx.Cancel;
                    break;
            }
            
            newMessageBox.Dispose();

            return dialogResult;
        }

		/// <summary>
		/// TextType is set before Text, so the text is read under the new type.
		/// </summary>
		private void SetText(TextTypes textType, string text)
		{
			this.lblMessage.LocalizedText.TextType = textType;
			this.lblMessage.LocalizedText.Text = text;
		}

		/// <summary>
		/// The caption keeps the designer's TextType Non.
		/// </summary>
		private void SetCaption(string caption)
		{
			this.lblCaption.LocalizedText.Text = caption;
		}

		/// <summary>
		/// The 32×32 bitmap and its Graphics are prepared but not used by the switch. Each standard
		/// icon is loaded from a resource embedded in the running assembly. Any failure, such as a
		/// missing resource, is caught and leaves mIcon unchanged.
		/// </summary>
		private void SetIcon(MessageBoxIcon icon)
		{
			try
			{
				Image	testClientSize = new Bitmap(32, 32);
				Graphics gfx = Graphics.FromImage(testClientSize);

				gfx.Clear(this.BackColor);
                
				switch (icon)
				{
					// MessageBoxIcon.Information shares Asterisk's value, and likewise Error and
					// Stop share Hand's and Warning shares Exclamation's, so these four cases
					// cover every named icon except None.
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
						this.picMessageIcon.Visible = false;
						break;
					// Reached only for a value outside the enum's names, such as a cast integer.
					default:
						mIcon = null;
						break;
				}
			}
			catch {}
		}

		private void SetButtons(MessageBoxDefaultButton defaultButton)
		{
			this.cmd1.Visible = this.cmd1.Text.Length > 0;
			this.cmd2.Visible = this.cmd2.Text.Length > 0;
			this.cmd3.Visible = this.cmd3.Text.Length > 0;
		}

		/// <summary>
		/// The designer size of cmd1, 94×40, is the minimum size for all three buttons. Each text
		/// is measured, padded by 12 and laid out left to right, and buttons with empty text take
		/// no space.
		/// </summary>
		private void SetSizeAndPosition()
		{
            this.Size = new Size(320, 240);

			if (mIcon == null)
			{
				picMessageIcon.Visible = false;
			}

			int x, iBorder;

			int nWidth  = this.cmd1.Width;
			int nHeight = this.cmd1.Height;

			// Half of cmd1's designer Left of 11 gives 5 after truncation.
			iBorder = (int)(0.5 * this.cmd1.Left);

			Graphics gfx = this.cmd1.CreateGraphics();
			SizeF strSize = gfx.MeasureString(this.cmd1.Text, this.cmd1.Font);

			this.cmd1.Width  = Math.Max(nWidth, (int) strSize.Width + 12);
			this.cmd1.Height = Math.Max(nHeight, (int) strSize.Height + 12);
			strSize = gfx.MeasureString(this.cmd2.Text, this.cmd2.Font);
			this.cmd2.Width  = Math.Max(nWidth, (int) strSize.Width + 12);
			this.cmd2.Height = Math.Max(nHeight, (int) strSize.Height + 12);
			strSize = gfx.MeasureString(this.cmd3.Text, this.cmd3.Font);
			this.cmd3.Width  = Math.Max(nWidth, (int) strSize.Width + 12);
			this.cmd3.Height = Math.Max(nHeight, (int) strSize.Height + 12);

			// Worked example with three buttons of 94 px: x goes 10, 109 (cmd2.Left), 208
			// (cmd3.Left), 307, then 312. With OK alone it goes 10, 109, 114.
			x = 2*iBorder;
			x += this.cmd1.Text.Length > 0 ? this.cmd1.Width + iBorder : 0;
			this.cmd2.Left = x;
			x += this.cmd2.Text.Length > 0 ? this.cmd2.Width + iBorder : 0;
			this.cmd3.Left = x;
			x += this.cmd3.Text.Length > 0 ? this.cmd3.Width + iBorder : 0;
			x += iBorder;

			this.pnlButtons.Width = x;
			// All three buttons get the height of the tallest one so that they line up.
			this.pnlButtons.Height = Math.Max(Math.Max(this.cmd1.Height, this.cmd2.Height), this.cmd3.Height);
			this.cmd1.Height = this.pnlButtons.Height;
			this.cmd2.Height = this.pnlButtons.Height;
			this.cmd3.Height = this.pnlButtons.Height;
			// The panel is centred horizontally and placed 10 px above the bottom: a width of 312
			// gives Left 4, and a height of 40 gives Top 190.
			this.pnlButtons.Left = (320 - pnlButtons.Width) / 2;
			this.pnlButtons.Top = 240 - pnlButtons.Height - 10;
		}
		
		#endregion

		#region dispose and InitializeComponent

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Code generated by the Windows Form Designer

		/// <summary>
		/// At this stage cmd1 to cmd3 have DialogResult None, so a click closes the form only after
		/// ShowMessageBox or ShowMessageBoxEx assigns a result. pnlButtons is anchored to the
		/// bottom, and cmdClose is anchored to the top right.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMessageBoxTouch320x240));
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
			this.cmdClose.Blink.Mode = MelveLor.Services.BlinkMode.None;
			this.cmdClose.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Image = ((System.Drawing.Image)(resources.GetObject("cmdClose.Image")));
			this.cmdClose.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Non;
			this.cmdClose.Location = new System.Drawing.Point(282, 2);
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
			this.lblCaption.Blink.Mode = MelveLor.Services.BlinkMode.None;
			this.lblCaption.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.lblCaption.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblCaption.FontClass = "Captions";
			this.lblCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lblCaption.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Non;
			this.lblCaption.Location = new System.Drawing.Point(0, 0);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(320, 40);
			this.lblCaption.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
			this.lblCaption.VWItem.BitEvents = false;
			this.lblCaption.VWItem.Mode = MelveLor.DataAccess.ItemMode.Value;
			// 
			// cmd2
			// 
			this.cmd2.Authorization.Mode = MelveLor.UserManagement.AuthorizationModes.Disabled;
			this.cmd2.Blink.Mode = MelveLor.Services.BlinkMode.None;
			this.cmd2.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd2.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmd2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.cmd2.FontClass = "Buttons";
			this.cmd2.LocalizedText.TextGroup = "Dialogs.Common";
			this.cmd2.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Application;
			this.cmd2.Location = new System.Drawing.Point(111, 0);
			this.cmd2.Name = "cmd2";
			this.cmd2.Size = new System.Drawing.Size(94, 40);
			this.cmd2.TabIndex = 22;
			// 
			// cmd1
			// 
			this.cmd1.Authorization.Mode = MelveLor.UserManagement.AuthorizationModes.Disabled;
			this.cmd1.Blink.Mode = MelveLor.Services.BlinkMode.None;
			this.cmd1.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd1.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmd1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.cmd1.FontClass = "Buttons";
			this.cmd1.LocalizedText.TextGroup = "Dialogs.Common";
			this.cmd1.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Application;
			this.cmd1.Location = new System.Drawing.Point(11, 0);
			this.cmd1.Name = "cmd1";
			this.cmd1.Size = new System.Drawing.Size(94, 40);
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
			this.cmd3.Blink.Mode = MelveLor.Services.BlinkMode.None;
			this.cmd3.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd3.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmd3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.cmd3.FontClass = "Buttons";
			this.cmd3.LocalizedText.TextGroup = "Dialogs.Common";
			this.cmd3.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Application;
			this.cmd3.Location = new System.Drawing.Point(211, 0);
			this.cmd3.Name = "cmd3";
			this.cmd3.Size = new System.Drawing.Size(94, 40);
			this.cmd3.TabIndex = 24;
			// 
			// lblMessage
			// 
			this.lblMessage.Authorization.Mode = MelveLor.UserManagement.AuthorizationModes.Disabled;
			this.lblMessage.Blink.Mode = MelveLor.Services.BlinkMode.None;
			this.lblMessage.Border.Style = MelveLor.Forms.BorderStyle.None;
			this.lblMessage.LocalizedText.Text = "Text";
			this.lblMessage.LocalizedText.TextType = MelveLor.LanguageSwitching.TextTypes.Non;
			this.lblMessage.Location = new System.Drawing.Point(9, 46);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(302, 145);
			this.lblMessage.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
			this.lblMessage.VWItem.BitEvents = false;
			this.lblMessage.VWItem.Mode = MelveLor.DataAccess.ItemMode.Value;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.pnlButtons.Controls.Add(this.cmd1);
			this.pnlButtons.Controls.Add(this.cmd2);
			this.pnlButtons.Controls.Add(this.cmd3);
			this.pnlButtons.Location = new System.Drawing.Point(3, 197);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(308, 40);
			// 
			// FMessageBoxTouch320x240
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(320, 240);
			this.ControlBox = false;
			this.Controls.Add(this.picMessageIcon);
			this.Controls.Add(this.pnlButtons);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FMessageBoxTouch320x240";
			this.Activated += new System.EventHandler(this.FMessageBox_Activated);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
