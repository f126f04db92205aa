/*
 * A borderless, white 54 by 54 pixel window that shows a centered background image from its
 * resources and the No cursor, has no taskbar entry, and lets the caller set its position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelveLor.Forms
{
	public class SandglassForm : Form
	{

		#region Designer Fields

		private System.ComponentModel.IContainer components = null;
		#endregion Designer Fields

        public SandglassForm()
		{
            InitializeComponent();
        }

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad(e);
			// Sets the size again after loading, in case font autoscaling changed it.
			this.Size = new Size(54, 54);
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code


		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MelveLor.Forms.SandglassForm));
            this.SuspendLayout();
            //
            // SandglassForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(54, 54);
            this.ControlBox = false;
            this.Cursor = System.Windows.Forms.Cursors.No;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SandglassForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SandglassForm";
            this.ResumeLayout(false);

		}

        #endregion
	}
}
