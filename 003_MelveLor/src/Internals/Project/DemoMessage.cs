/*
 * A fixed-size modal notice that shows a demo message, a contact block and the MAC address passed
 * to ShowMessage. The message text toggles between two languages, and the language button shows
 * the name of the language it switches to.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelveLor.Internals.Project
{
  public class DemoMessage : Form
  {
    private Label lbl1st;
    private TextBox txtContact;
    private Button btnOk;
    private Button btnLanguage;
    private TextBox txtMAC;
    /// <summary>
    /// Index into both arrays: 0 pairs the German text with the button label English, and 1 pairs
    /// the English text with Deutsch.
    /// </summary>
    private int m_nLang = 0;
    private string[] m_strText = new string[]
    {
      "Demo!!! Laufzeit 1 Stunde!\r\nLizenz für diese MAC Adresse bestellen:",
      "Demo!!! Runtime limited to 1 hour!\r\nOrder License for this MAC address:"
    };
    private string[] m_strLang = new string[] { "English", "Deutsch" };

    public DemoMessage()
    {
      this.InitializeComponent();
      this.lbl1st.Text = this.m_strText[this.m_nLang];
      this.btnLanguage.Text = this.m_strLang[this.m_nLang];
      this.txtContact.Text = "Example Vendor Ltd\r\nSample Street 1\r\n12345 Sampletown\r\nGermany\r\nFon: +00 [0] 0000 / 0000-00\r\nFax: +00 [0] 0000 / 0000-01\r\ninfo@vendor.example\r\nhttp://www.vendor.example/";
      // Centres the form on the primary screen using half the spare width and height.
      this.Left = (Screen.PrimaryScreen.Bounds.Width - this.Width) / 2;
      this.Top = (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2;
    }

    public static void ShowMessage(string strMAC)
    {
      new DemoMessage()
      {
        // The nested initializer sets Text on the txtMAC box that InitializeComponent already
        // created.
        txtMAC = {
          Text = strMAC
        }
      }.ShowDialog();
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.lbl1st = new Label();
      this.btnOk = new Button();
      this.btnLanguage = new Button();
      this.txtContact = new TextBox();
      this.txtMAC = new TextBox();
      this.lbl1st.Font = new Font("Tahoma", 12f, FontStyle.Regular);
      this.lbl1st.Location = new Point(24, 8);
      this.lbl1st.Size = new Size(256, 96);
      this.btnOk.Location = new Point(160, 302);
      this.btnOk.Size = new Size(128, 48);
      this.btnOk.Text = "Ok";
      this.btnOk.Click += new EventHandler(this.btnOk_Click);
      this.btnLanguage.Location = new Point(16, 302);
      this.btnLanguage.Size = new Size(128, 48);
      this.btnLanguage.Text = "English";
      this.btnLanguage.Click += new EventHandler(this.btnLanguage_Click);
      this.txtContact.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
      this.txtContact.Location = new Point(32, 166);
      this.txtContact.Multiline = true;
      this.txtContact.ReadOnly = true;
      this.txtContact.Size = new Size(240, 121);
      this.txtContact.Text = "";
      this.txtContact.TextAlign = HorizontalAlignment.Center;
      this.txtMAC.Font = new Font("Tahoma", 11.25f, FontStyle.Regular);
      this.txtMAC.Location = new Point(64, 118);
      this.txtMAC.Multiline = true;
      this.txtMAC.ReadOnly = true;
      this.txtMAC.Size = new Size(160, 23);
      this.txtMAC.Text = "00-00-00-00-00-00";
      this.txtMAC.TextAlign = HorizontalAlignment.Center;
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.ClientSize = new Size(306, 359);
      this.Controls.Add((Control) this.txtMAC);
      this.Controls.Add((Control) this.txtContact);
      this.Controls.Add((Control) this.btnLanguage);
      this.Controls.Add((Control) this.btnOk);
      this.Controls.Add((Control) this.lbl1st);
      this.Font = new Font("Tahoma", 12f, FontStyle.Regular);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Text = "MelveLor Demo";
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void btnLanguage_Click(object sender, EventArgs e)
    {
      this.m_nLang = this.m_nLang != 0 ? 0 : 1;
      this.lbl1st.Text = this.m_strText[this.m_nLang];
      this.btnLanguage.Text = this.m_strLang[this.m_nLang];
    }
  }
}
