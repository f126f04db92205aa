/*
 * Shows a modal information window. On creation it lists the project name and path, followed by
 * the memory report split into single entries; its only button returns DialogResult.OK and closes
 * it.
 */
using System;
using System.Windows.Forms;

namespace MelveLor.Forms.Commands.Functions
{
    public class SystemInfoDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private Button button1;
        /// <summary>
        /// Filled when the dialog is created: the project's name and path, then the memory figures
        /// as the memory report of the log file gives them, one part to a line.
        /// </summary>
        private System.Windows.Forms.ListBox listBox1;

        public SystemInfoDialog()
        {
            InitializeComponent();
            listBox1.Items.Add(Internals.SystemInfo.ProjectName);
            listBox1.Items.Add(Internals.SystemInfo.ProjectPath);
            // Splits on both CRLF and ", ", so "A, B\r\nC" becomes three rows: "A", "B" and "C".
            // StringSplitOptions.None keeps empty pieces, so a trailing CRLF adds a blank last
            // row.
            listBox1.Items.AddRange(SysLogFile.MemoryReportText().Split(new[] { "\r\n", ", " }, StringSplitOptions.None));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.button1 = new Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(115, 249);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(106, 34);
            this.button1.TabIndex = 0;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(12, 12);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(310, 225);
            this.listBox1.TabIndex = 1;
            // 
            // SystemInfoDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 295);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.button1);
            this.Name = "SystemInfoDialog";
            this.Text = "SystemInfo";
            this.ResumeLayout(false);
        }
    }
}
