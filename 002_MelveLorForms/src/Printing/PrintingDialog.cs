/*
 * Progress window with a status label and a Cancel button whose captions come from Localization.
 * Callers write StatusText while work runs and subscribe to CancelRequest. Pressing Cancel shows a
 * cancelling message, disables the button and raises the event. StatusText writes are then ignored
 * until Initialize resets the dialog for another run.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

using MelveLor.LanguageSwitching;
using MelveLor.Project;


namespace MelveLor.Forms.Printing
{
	public class PrintingDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set by the Cancel click so later progress messages cannot overwrite the cancelling text;
		/// only Initialize clears it.
		/// </summary>
		private bool _canceling = false;

		#region events
		public event EventHandler CancelRequest;
		#endregion //events

		#region properties
		public string StatusText
		{
			get{ return lbStatus.Text; }
			set 
			{ 
				if (!_canceling)
					lbStatus.Text = value;
			}
		}
		#endregion //properties


		#region methods
		/// <summary>
		/// Restores both captions, re-enables Cancel and clears the cancel flag so one dialog
		/// instance can serve several runs.
		/// </summary>
		public void Initialize()
		{
			this.btnCancel.Text = Localization.GetText(TextTypes.SystemText,"Dialogs.Common.cmdCancel");
			this.lbStatus.Text  = Localization.GetText(TextTypes.SystemText,"Dialogs.Printing.Progress.Ready");
			this.btnCancel.Enabled = true;
			this._canceling=false;
		}
				
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			_canceling=true;
			this.btnCancel.Enabled  = false;
			this.lbStatus.Text      = Localization.GetText(TextTypes.SystemText,"Dialogs.Printing.Progress.Cancelling");
			if (CancelRequest != null)
                CancelRequest(this, EventArgs.Empty);
		}

		private void PrintingDialog_Load(object sender, System.EventArgs e)
		{
			CenterOnScreen();
		}
		#endregion //methods


		#region helper functions
		private void CenterOnScreen()
		{
			// Centers on the primary screen, clamped at 0. For example, a screen width of 1920 and
			// a form width of 318 gives Left = 801. A form wider than the screen stays at the left
			// edge.
			Left = Math.Max((int)((Screen.PrimaryScreen.Bounds.Width - Width) / 2d), 0);
			Top = Math.Max((int)((Screen.PrimaryScreen.Bounds.Height - Height) / 2d), 0);
		}
		#endregion // helper functions


		#region constructor (incl. InitializeComponent())
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lbStatus;

		public PrintingDialog()
		{			
			InitializeComponent();
			// The caption shows the project name, replacing the designer text "Printing".
			this.Text = ProjectInfo.Name;
			this.btnCancel.Text = Localization.GetText(TextTypes.SystemText,"Dialogs.Common.cmdCancel");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.lbStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.Location = new System.Drawing.Point(106, 39);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 40);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbStatus
            // 
            this.lbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbStatus.Location = new System.Drawing.Point(12, 9);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(288, 23);
            this.lbStatus.TabIndex = 1;
            this.lbStatus.Text = "Status";
            this.lbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PrintingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(312, 91);
            this.ControlBox = false;
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btnCancel);
            this.Name = "PrintingDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Printing";
            this.ResumeLayout(false);

        }

		#endregion //constructor
	}
}
