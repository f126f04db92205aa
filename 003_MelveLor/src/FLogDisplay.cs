/*
 * A modal-style log viewer that shows a file name in a label and the log text in a read-only,
 * scrollable text box, with an OK button that closes it with DialogResult.OK. Callers fill
 * LogFileName and LogText, and the Resize handler keeps the text box filling the window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MelveLor
{
	internal class FLogDisplay : Form
	{
		private System.Windows.Forms.TextBox txtLog;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		internal FLogDisplay()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		internal string LogFileName
		{
			get{ return this.lblFile.Text; }
			set{ this.lblFile.Text = value; }
		}

		internal string LogText
		{
			get{ return this.txtLog.Text; }
			set{ this.txtLog.Text = value; }
		}

		private void FLogDisplay_Resize(object sender, System.EventArgs e)
		{
			// Keeps the text box 8 pixels from the right and bottom edges, given its left edge at
			// 9; for the default 920x518 client area and top 70 this gives 904x440.
			Size s = new Size(this.ClientSize.Width-16, this.ClientSize.Height-this.txtLog.Top-8);
			this.txtLog.Size = s;
		}

		#region Windows Form Designer generated code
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtLog = new System.Windows.Forms.TextBox();
			this.lblFile = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtLog
			// 
			this.txtLog.Location = new System.Drawing.Point(9, 70);
			this.txtLog.Multiline = true;
			this.txtLog.Name = "txtLog";
			this.txtLog.ReadOnly = true;
			this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtLog.Size = new System.Drawing.Size(899, 436);
			this.txtLog.TabIndex = 5;
			// 
			// lblFile
			// 
			this.lblFile.Font = new System.Drawing.Font("Tahoma", 8F);
			this.lblFile.Location = new System.Drawing.Point(12, 12);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(781, 33);
			this.lblFile.TabIndex = 6;
			this.lblFile.Text = "???";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnOK.Location = new System.Drawing.Point(799, 12);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(109, 51);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "Ok";
			// 
			// FLogDisplay
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(920, 518);
			this.Controls.Add(this.txtLog);
			this.Controls.Add(this.lblFile);
			this.Controls.Add(this.btnOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FLogDisplay";
			this.Text = "MelveLor Compact";
			this.Resize += new System.EventHandler(this.FLogDisplay_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
