/*
 * Shows a small tool window with rows for an item's upper and lower limits, default value, alias
 * and ID, each row made of a caption, an icon and a bordered value label. Callers push texts
 * through write-only properties. LimitColor must be set before LimitDirection, because the
 * highlight copies the color at that moment. SetAppearance should run after all texts are set: it
 * measures them, then places the rows, stacks only the visible ones and shrinks the window to fit.
 */
using System.Drawing;
using System.Windows.Forms;
using MelveLor;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms
{
	internal class FPopupInfo : Form, IPopupInfoForm
	{
		public FPopupInfo()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Highlight color for the limit label chosen by LimitDirection; default(Color) until
		/// LimitColor is set.
		/// </summary>
		private Color _LimitColor;


		public string LimitMax
		{
			set { lblInfLimitMax.Text = value; }
		}

		public string LimitMin
		{
			set { lblInfLimitMin.Text = value; }
		}

		/// <summary>
		/// -1 highlights the minimum label, 1 the maximum and 0 clears both; any other value leaves
		/// the current colors unchanged.
		/// </summary>
		public int LimitDirection
		{
			set
			{
				switch (value)
				{
					case -1:
						lblInfLimitMax.BackColor = this.BackColor;
						lblInfLimitMin.BackColor = _LimitColor;
						break;
					case 0:
						lblInfLimitMax.BackColor = this.BackColor;
						lblInfLimitMin.BackColor = this.BackColor;
						break;
					case 1:
						lblInfLimitMax.BackColor = _LimitColor;
						lblInfLimitMin.BackColor = this.BackColor;
						break;
				}
			}
		}

		public Color LimitColor
		{
			set
			{
				if (_LimitColor != value)
				{
					_LimitColor = value;
				}
			}
		}

		public string DefaultValue
		{
			set { lblInfDefault.Text = value; }
		}

		public string ItemAlias
		{
			set { lblInfItemAlias.Text = value; }
		}

		public string ItemID
		{
			set { lblInfItemID.Text = value; }
		}


		public void SetAppearance(PopupInfoAppearanceEventArgs e)
		{
			// set size of labels
			lblInfLimitMax.Size = GetSize(lblInfLimitMax.Text);
			// Each measured size is at least 100x20 because lblAutoSize has that MinimumSize.
			lblInfLimitMin.Size = GetSize(lblInfLimitMin.Text);
			lblInfDefault.Size = GetSize(lblInfDefault.Text);
			lblInfItemAlias.Size = GetSize(lblInfItemAlias.Text);
			lblInfItemID.Size = GetSize(lblInfItemID.Text);

			// set visibility of texts and images
			lblLimitMax.Visible = e.LabelsVisible && e.ShowLimits;
			lblLimitMin.Visible = e.LabelsVisible && e.ShowLimits;
			lblDefault.Visible = e.LabelsVisible && e.ShowDefaultValue;
			lblItemAlias.Visible = e.LabelsVisible && e.ShowItemAlias;
			lblItemID.Visible = e.LabelsVisible && e.ShowItemID;
			picLimitMax.Visible = e.ImagesVisible && e.ShowLimits;
			picLimitMin.Visible = e.ImagesVisible && e.ShowLimits;
			picDefault.Visible = e.ImagesVisible && e.ShowDefaultValue;
			picItemAlias.Visible = e.ImagesVisible && e.ShowItemAlias;
			picItemID.Visible = e.ImagesVisible && e.ShowItemID;
			lblInfLimitMax.Visible = e.ShowLimits;
			lblInfLimitMin.Visible = e.ShowLimits;
			lblInfDefault.Visible = e.ShowDefaultValue;
			lblInfItemAlias.Visible = e.ShowItemAlias;
			lblInfItemID.Visible = e.ShowItemID;

			// set x-position of images
			int topX = 1 + picLimitMax.Margin.Left + (e.LabelsVisible ? lblLimitMax.Width + lblLimitMax.Margin.Left : 0);
			picLimitMax.Left = topX;
			picLimitMin.Left = topX;
			picDefault.Left = topX;
			picItemAlias.Left = topX;
			picItemID.Left = topX;

			// set x-position of infolabels
			int topInfX = 1 + lblInfLimitMax.Margin.Left + (e.LabelsVisible ? lblLimitMax.Width + lblLimitMax.Margin.Left : 0) + (e.ImagesVisible ? picLimitMax.Width + picLimitMax.Margin.Left : 0);
			lblInfLimitMax.Left = topInfX;
			lblInfLimitMin.Left = topInfX;
			lblInfDefault.Left = topInfX;
			lblInfItemAlias.Left = topInfX;
			lblInfItemID.Left = topInfX;

			// set  y-position of labels and images showing config data
			lblInfDefault.Top = lblInfLimitMax.Top + (e.ShowLimits ? 2 * (lblInfLimitMin.Height + lblInfDefault.Margin.Top) : 0);
			lblDefault.Top = picDefault.Top = lblInfDefault.Top;
			lblInfItemAlias.Top = lblInfDefault.Top + (e.ShowDefaultValue ? lblInfDefault.Height + lblInfItemAlias.Margin.Top : 0);
			lblItemAlias.Top = picItemAlias.Top = lblInfItemAlias.Top;
			lblInfItemID.Top = lblInfItemAlias.Top + (e.ShowItemAlias ? lblInfItemAlias.Height + lblInfItemID.Margin.Top : 0);
			lblItemID.Top = picItemID.Top = lblInfItemID.Top;

			// equal width of info labels
			int widthLimits = System.Math.Max(lblInfLimitMax.Width, lblInfLimitMin.Width);
			// Multiplying by 0 drops a hidden row's width, so only visible values set the shared
			// column width. If all three are hidden, the width becomes 0.
			widthLimits = System.Math.Max(widthLimits * (e.ShowLimits ? 1 : 0), lblInfDefault.Width * (e.ShowDefaultValue ? 1 : 0));
			lblInfLimitMax.Width = widthLimits;
			lblInfLimitMin.Width = widthLimits;
			lblInfDefault.Width = widthLimits;
			int widthNames = System.Math.Max(lblInfItemAlias.Width * (e.ShowItemAlias ? 1 : 0), lblInfItemID.Width * (e.ShowItemID ? 1 : 0));
			lblInfItemAlias.Width = widthNames;
			lblInfItemID.Width = widthNames;

			// Height ends below the last visible row plus a 3-pixel margin.
			ClientSize = new Size(lblInfLimitMax.Left + lblInfLimitMax.Margin.Top + System.Math.Max(widthLimits, widthNames),
				lblInfItemID.Top + (e.ShowItemID ? lblInfItemID.Height + lblItemID.Margin.Top : 0));
		}

		/// <summary>
		/// Measures text by assigning it to the hidden AutoSize label and reading back the size
		/// that label takes.
		/// </summary>
		private Size GetSize(string text)
		{
			lblAutoSize.Text = text;
			return lblAutoSize.Size;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The positions set here equal the ones SetAppearance computes from these same margins and
		/// sizes. Changing a margin or a default size here also moves the computed layout.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FPopupInfo));
			this.lblLimitMax = new Label();
			this.lblLimitMin = new Label();
			this.lblDefault = new Label();
			this.lblItemAlias = new Label();
			this.lblItemID = new Label();
			this.picLimitMax = new PictureBox();
			this.picLimitMin = new PictureBox();
			this.picDefault = new PictureBox();
			this.picItemAlias = new PictureBox();
			this.picItemID = new PictureBox();
			this.lblInfLimitMax = new System.Windows.Forms.Label();
			this.lblInfLimitMin = new System.Windows.Forms.Label();
			this.lblInfDefault = new System.Windows.Forms.Label();
			this.lblInfItemAlias = new System.Windows.Forms.Label();
			this.lblInfItemID = new System.Windows.Forms.Label();
			this.lblAutoSize = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.lblLimitMax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblLimitMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblDefault)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblItemAlias)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblItemID)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLimitMax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picLimitMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picDefault)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picItemAlias)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picItemID)).BeginInit();
			this.SuspendLayout();
			// 
			// lblLimitMax
			// 
			this.lblLimitMax.Border.Style = BorderStyle.None;
			this.lblLimitMax.LocalizedText.Text = "LimitMax";
			this.lblLimitMax.LocalizedText.TextGroup = "Components.PopupInfo";
			this.lblLimitMax.LocalizedText.TextType = TextTypes.Localized;
			this.lblLimitMax.Location = new System.Drawing.Point(3, 3);
			this.lblLimitMax.Margin = new System.Windows.Forms.Padding(2, 3, 0, 3);
			this.lblLimitMax.Name = "lblLimitMax";
			this.lblLimitMax.Size = new System.Drawing.Size(80, 21);
			this.lblLimitMax.TextAlign = ContentAlign.MiddleRight;
			// 
			// lblLimitMin
			// 
			this.lblLimitMin.Border.Style = BorderStyle.None;
			this.lblLimitMin.LocalizedText.Text = "LimitMin";
			this.lblLimitMin.LocalizedText.TextGroup = "Components.PopupInfo";
			this.lblLimitMin.LocalizedText.TextType = TextTypes.Localized;
			this.lblLimitMin.Location = new System.Drawing.Point(3, 26);
			this.lblLimitMin.Margin = new System.Windows.Forms.Padding(2, 3, 0, 3);
			this.lblLimitMin.Name = "lblLimitMin";
			this.lblLimitMin.Size = new System.Drawing.Size(80, 21);
			this.lblLimitMin.TextAlign = ContentAlign.MiddleRight;
			// 
			// lblDefault
			// 
			this.lblDefault.Border.Style = BorderStyle.None;
			this.lblDefault.LocalizedText.Text = "Default";
			this.lblDefault.LocalizedText.TextGroup = "Components.PopupInfo";
			this.lblDefault.LocalizedText.TextType = TextTypes.Localized;
			this.lblDefault.Location = new System.Drawing.Point(3, 49);
			this.lblDefault.Margin = new System.Windows.Forms.Padding(2, 3, 0, 3);
			this.lblDefault.Name = "lblDefault";
			this.lblDefault.Size = new System.Drawing.Size(80, 21);
			this.lblDefault.TextAlign = ContentAlign.MiddleRight;
			// 
			// lblItemAlias
			// 
			this.lblItemAlias.Border.Style = BorderStyle.None;
			this.lblItemAlias.LocalizedText.Text = "Alias";
			this.lblItemAlias.LocalizedText.TextGroup = "Components.PopupInfo";
			this.lblItemAlias.LocalizedText.TextType = TextTypes.Localized;
			this.lblItemAlias.Location = new System.Drawing.Point(3, 72);
			this.lblItemAlias.Margin = new System.Windows.Forms.Padding(2, 3, 0, 3);
			this.lblItemAlias.Name = "lblItemAlias";
			this.lblItemAlias.Size = new System.Drawing.Size(80, 21);
			this.lblItemAlias.TextAlign = ContentAlign.MiddleRight;
			// 
			// lblItemID
			// 
			this.lblItemID.Border.Style = BorderStyle.None;
			this.lblItemID.LocalizedText.Text = "ID";
			this.lblItemID.LocalizedText.TextGroup = "Components.PopupInfo";
			this.lblItemID.LocalizedText.TextType = TextTypes.Localized;
			this.lblItemID.Location = new System.Drawing.Point(3, 95);
			this.lblItemID.Margin = new System.Windows.Forms.Padding(2, 3, 0, 3);
			this.lblItemID.Name = "lblItemID";
			this.lblItemID.Size = new System.Drawing.Size(80, 21);
			this.lblItemID.TextAlign = ContentAlign.MiddleRight;
			// 
			// picLimitMax
			// 
			this.picLimitMax.Border.Style = BorderStyle.None;
			this.picLimitMax.Images.AddRange(new System.Drawing.Image[] {
				((System.Drawing.Image)(resources.GetObject("picLimitMax.Images")))});
			this.picLimitMax.ImageSizeMode = ImageSizeModes.StretchImage;
			this.picLimitMax.Location = new System.Drawing.Point(85, 3);
			this.picLimitMax.Margin = new System.Windows.Forms.Padding(2, 3, 0, 3);
			this.picLimitMax.Name = "picLimitMax";
			this.picLimitMax.Size = new System.Drawing.Size(13, 20);
			// 
			// picLimitMin
			// 
			this.picLimitMin.Border.Style = BorderStyle.None;
			this.picLimitMin.Images.AddRange(new System.Drawing.Image[] {
				((System.Drawing.Image)(resources.GetObject("picLimitMin.Images")))});
			this.picLimitMin.ImageSizeMode = ImageSizeModes.StretchImage;
			this.picLimitMin.Location = new System.Drawing.Point(85, 26);
			this.picLimitMin.Margin = new System.Windows.Forms.Padding(2, 3, 0, 3);
			this.picLimitMin.Name = "picLimitMin";
			this.picLimitMin.Size = new System.Drawing.Size(13, 20);
			// 
			// picDefault
			// 
			this.picDefault.Border.Style = BorderStyle.None;
			this.picDefault.Images.AddRange(new System.Drawing.Image[] {
				((System.Drawing.Image)(resources.GetObject("picDefault.Images")))});
			this.picDefault.ImageSizeMode = ImageSizeModes.StretchImage;
			this.picDefault.Location = new System.Drawing.Point(85, 49);
			this.picDefault.Margin = new System.Windows.Forms.Padding(2, 3, 0, 3);
			this.picDefault.Name = "picDefault";
			this.picDefault.Size = new System.Drawing.Size(13, 20);
			// 
			// picItemAlias
			// 
			this.picItemAlias.Border.Style = BorderStyle.None;
			this.picItemAlias.Images.AddRange(new System.Drawing.Image[] {
				((System.Drawing.Image)(resources.GetObject("picItemAlias.Images")))});
			this.picItemAlias.ImageSizeMode = ImageSizeModes.StretchImage;
			this.picItemAlias.Location = new System.Drawing.Point(85, 72);
			this.picItemAlias.Margin = new System.Windows.Forms.Padding(2, 3, 0, 3);
			this.picItemAlias.Name = "picItemAlias";
			this.picItemAlias.Size = new System.Drawing.Size(13, 20);
			// 
			// picItemID
			// 
			this.picItemID.Border.Style = BorderStyle.None;
			this.picItemID.Images.AddRange(new System.Drawing.Image[] {
				((System.Drawing.Image)(resources.GetObject("picItemID.Images")))});
			this.picItemID.ImageSizeMode = ImageSizeModes.StretchImage;
			this.picItemID.Location = new System.Drawing.Point(85, 95);
			this.picItemID.Margin = new System.Windows.Forms.Padding(2, 3, 0, 3);
			this.picItemID.Name = "picItemID";
			this.picItemID.Size = new System.Drawing.Size(13, 20);
			// 
			// lblInfLimitMax
			// 
			this.lblInfLimitMax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblInfLimitMax.Location = new System.Drawing.Point(100, 3);
			this.lblInfLimitMax.Margin = new System.Windows.Forms.Padding(2, 3, 3, 0);
			this.lblInfLimitMax.MinimumSize = new System.Drawing.Size(100, 20);
			this.lblInfLimitMax.Name = "lblInfLimitMax";
			this.lblInfLimitMax.Size = new System.Drawing.Size(100, 20);
			this.lblInfLimitMax.TabIndex = 8;
			this.lblInfLimitMax.Text = "+00000000";
			this.lblInfLimitMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblInfLimitMin
			// 
			this.lblInfLimitMin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblInfLimitMin.Location = new System.Drawing.Point(100, 26);
			this.lblInfLimitMin.Margin = new System.Windows.Forms.Padding(2, 3, 3, 0);
			this.lblInfLimitMin.MinimumSize = new System.Drawing.Size(100, 20);
			this.lblInfLimitMin.Name = "lblInfLimitMin";
			this.lblInfLimitMin.Size = new System.Drawing.Size(100, 20);
			this.lblInfLimitMin.TabIndex = 7;
			this.lblInfLimitMin.Text = "-00000000";
			this.lblInfLimitMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblInfDefault
			// 
			this.lblInfDefault.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblInfDefault.Location = new System.Drawing.Point(100, 49);
			this.lblInfDefault.Margin = new System.Windows.Forms.Padding(2, 3, 3, 0);
			this.lblInfDefault.MinimumSize = new System.Drawing.Size(100, 20);
			this.lblInfDefault.Name = "lblInfDefault";
			this.lblInfDefault.Size = new System.Drawing.Size(100, 20);
			this.lblInfDefault.TabIndex = 7;
			this.lblInfDefault.Text = "-00000000";
			this.lblInfDefault.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblInfItemAlias
			// 
			this.lblInfItemAlias.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblInfItemAlias.Location = new System.Drawing.Point(100, 72);
			this.lblInfItemAlias.Margin = new System.Windows.Forms.Padding(2, 3, 3, 0);
			this.lblInfItemAlias.MinimumSize = new System.Drawing.Size(100, 20);
			this.lblInfItemAlias.Name = "lblInfItemAlias";
			this.lblInfItemAlias.Size = new System.Drawing.Size(346, 20);
			this.lblInfItemAlias.TabIndex = 2;
			this.lblInfItemAlias.Text = "ANFANG wwaeuj awiluerz liawu esarg sergser gserg ezr liauwefl  ENDE";
			this.lblInfItemAlias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblInfItemID
			// 
			this.lblInfItemID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblInfItemID.Location = new System.Drawing.Point(100, 95);
			this.lblInfItemID.Margin = new System.Windows.Forms.Padding(2, 3, 3, 0);
			this.lblInfItemID.MinimumSize = new System.Drawing.Size(100, 20);
			this.lblInfItemID.Name = "lblInfItemID";
			this.lblInfItemID.Size = new System.Drawing.Size(346, 20);
			this.lblInfItemID.TabIndex = 2;
			this.lblInfItemID.Text = "ANFANG wwaeuj awiluerz liawu esarg sergser gserg ezr liauwefl  ENDE";
			this.lblInfItemID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAutoSize
			// 
			this.lblAutoSize.AutoSize = true;
			this.lblAutoSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblAutoSize.Location = new System.Drawing.Point(296, 26);
			this.lblAutoSize.Margin = new System.Windows.Forms.Padding(2, 3, 3, 0);
			this.lblAutoSize.MinimumSize = new System.Drawing.Size(100, 20);
			this.lblAutoSize.Name = "lblAutoSize";
			this.lblAutoSize.Size = new System.Drawing.Size(100, 20);
			this.lblAutoSize.TabIndex = 8;
			this.lblAutoSize.Text = "+00000000";
			this.lblAutoSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblAutoSize.Visible = false;
			// 
			// FPopupInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(449, 120);
			this.Controls.Add(this.picItemID);
			this.Controls.Add(this.picItemAlias);
			this.Controls.Add(this.picDefault);
			this.Controls.Add(this.picLimitMin);
			this.Controls.Add(this.picLimitMax);
			this.Controls.Add(this.lblInfDefault);
			this.Controls.Add(this.lblInfLimitMin);
			this.Controls.Add(this.lblAutoSize);
			this.Controls.Add(this.lblInfLimitMax);
			this.Controls.Add(this.lblInfItemID);
			this.Controls.Add(this.lblInfItemAlias);
			this.Controls.Add(this.lblItemID);
			this.Controls.Add(this.lblDefault);
			this.Controls.Add(this.lblItemAlias);
			this.Controls.Add(this.lblLimitMin);
			this.Controls.Add(this.lblLimitMax);
			this.ForeColor = System.Drawing.SystemColors.InfoText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FPopupInfo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Info für VarIn1";
			((System.ComponentModel.ISupportInitialize)(this.lblLimitMax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblLimitMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblDefault)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblItemAlias)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblItemID)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLimitMax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picLimitMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picDefault)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picItemAlias)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picItemID)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.ComponentModel.IContainer components;
		private Label lblLimitMax;
		private Label lblLimitMin;
		private Label lblDefault;
		private Label lblItemAlias;
		private Label lblItemID;
		private PictureBox picLimitMax;
		private PictureBox picLimitMin;
		private PictureBox picDefault;
		private PictureBox picItemAlias;
		private PictureBox picItemID;
		private System.Windows.Forms.Label lblInfLimitMax;
		private System.Windows.Forms.Label lblInfLimitMin;
		private System.Windows.Forms.Label lblInfDefault;
		private System.Windows.Forms.Label lblInfItemAlias;
		private System.Windows.Forms.Label lblInfItemID;
		/// <summary>
		/// Hidden label used only by GetSize for measuring text.
		/// </summary>
		private System.Windows.Forms.Label lblAutoSize;
	}
}
