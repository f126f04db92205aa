/*
 * Drop-down popup for a combo box: a borderless form that holds one list box and turns its keys
 * and events into events of its own. Alt+Up, Escape and Enter, pressed in the list or on the form
 * itself, raise CloseComboListForm, EscapeOnComboListForm and EnterOnComboListForm. The list's
 * TextGroupChanged and CloseComboListForm events are raised again with the form as sender, as
 * TextGroupChanged and CloseComboListForm2. The owning code sets ComboBox, ComboBoxBase and
 * ButtonRect; this class only stores them.
 */
namespace MelveLor.Forms.Internals
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using ListBox = MelveLor.Forms.ListBox;
	using ComboBox = MelveLor.Forms.ComboBox;

	/// <summary>
	/// Summary description for ComboListForm.
	/// </summary>
	public class ComboListForm : System.Windows.Forms.Form
	{
		private ListBox listBox1;
		
		internal	event		EventHandler                 	TextGroupChanged       = null;
		/// <summary>
		/// Not the same as CloseComboListForm, which is raised on Alt+Up; this one relays the list
		/// box's own close event.
		/// </summary>
		internal	event		EventHandler                 	CloseComboListForm2    = null;
		internal void BeginUpdate()
		{
			listBox1.BeginUpdate ();
		}
		internal void EndUpdate()
		{
			listBox1.EndUpdate ();
		}

		internal ControlBorder BorderStyle
		{
			get
			{
				return this.listBox1.Border;
			}
		}
		
		internal ComboBox ComboBox
		{
			get
			{
				return this.m_combo;
			}
			set
			{
				this.m_combo = value;
			}
		}
		internal ComboBoxBase ComboBoxBase
		{
			get
			{
				return this.m_comboBase;
			}
			set
			{
				this.m_comboBase = value;
			}
		}
		private ComboBox     m_combo;
		private ComboBoxBase m_comboBase;

		private Rectangle m_rcButtonRect = new Rectangle (0, 0, 0, 0);
		internal Rectangle ButtonRect
		{
			get
			{
				return this.m_rcButtonRect;
			}
			set
			{
				this.m_rcButtonRect = value;
			}
		}

		/// <summary>
		/// The handlers are attached after InitializeComponent because listBox1 only exists once it
		/// has run; attaching them earlier would throw a NullReferenceException.
		/// </summary>
		public ComboListForm()
		{
			InitializeComponent();
			listBox1.KeyDown += new KeyEventHandler (this.listBox1_KeyDown);
			this.KeyDown += new KeyEventHandler(this.ComboListForm_KeyDown);
			listBox1.TextGroupChanged += new EventHandler (this.listBox1_TextGroupChanged);
			listBox1.CloseComboListForm += new EventHandler (this.listBox1_CloseComboListForm);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose ();
			}
			base.Dispose( disposing );
		}
		public ListBox ListBox
		{
			get
			{
				return this.listBox1;
			}
		}
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// On each activation the list is fitted to the current client area, so it follows any
		/// resize the owner made. With IntegralHeight set, the list shows only whole rows and may
		/// end up shorter than the client height.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			listBox1.IntegralHeight = true;
			listBox1.Width = this.ClientSize.Width;
			listBox1.Height = this.ClientSize.Height;
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBox1 = new ListBox ();
			this.SuspendLayout ();
			// 
			// listBox1
			// 
			this.listBox1.BackColor = System.Drawing.SystemColors.Window;
			this.listBox1.Blink.FinalBlinkState = false;
			this.listBox1.FontClass = null;
			this.listBox1.Location = new System.Drawing.Point (0, 0);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size (296, 288);
			this.listBox1.TabIndex = 0;
			this.listBox1.VWItem.BitEvents = false;
			this.listBox1.VWItem.BitNumber = (short)0;
			this.listBox1.VWItem.Mode = default(MelveLor.DataAccess.ItemMode);
			this.listBox1.VWItem.Offset = 0;
			this.listBox1.VWItem.Range = 1;
			this.listBox1.VWItem.WatchedBitNo = -1;
			// 
			// ComboListForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size (5, 13);
			this.ClientSize = new System.Drawing.Size (300, 300);
			this.ControlBox = false;
			this.Controls.Add (this.listBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ComboListForm";
			this.Text = "ComboListForm";
			this.ResumeLayout (false);
		}
		#endregion

		internal delegate void AltUpEventHandler (object sender);
		internal delegate void EscapeEventHandler (object sender);
		internal delegate void EnterEventHandler (object sender);

		internal	event		AltUpEventHandler            	CloseComboListForm     = null;
		/// <summary>
		/// Sender is the form. With no subscribers nothing happens.
		/// </summary>
		private	void OnAltUp()
		{
			{
				if (CloseComboListForm != null)
				{
					CloseComboListForm (this);
				}
			}
		}

		internal	event		EscapeEventHandler           	EscapeOnComboListForm  = null;
		private	void OnEscape()
		{
			{
				if (EscapeOnComboListForm != null)
				{
					EscapeOnComboListForm (this);
				}
			}
		}

		internal	event		EnterEventHandler            	EnterOnComboListForm   = null;
		private	void OnEnter()
		{
			if (EnterOnComboListForm != null)
			{
				EnterOnComboListForm (this);
			}
		}

		/// <summary>
		/// Alt+Up is tested on KeyCode, so it still matches when Shift or Control is also held.
		/// Escape and Enter are tested on KeyData, so they match only when no modifier is held.
		/// </summary>
		private void listBox1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Alt && (e.KeyCode == Keys.Up))
			{
				OnAltUp ();
			}
			if (e.KeyData == Keys.Escape)
			{
				OnEscape ();
			}

			if (e.KeyData == Keys.Enter)
			{
				OnEnter ();
			}
		}

		private void ComboListForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Alt && (e.KeyCode == Keys.Up))
			{
				OnAltUp ();
			}
			if (e.KeyData == Keys.Escape)
			{
				OnEscape ();
			}

			if (e.KeyData == Keys.Enter)
			{
				OnEnter ();
			}
		}

		private void listBox1_TextGroupChanged(object sender, System.EventArgs e)
		{
			if (TextGroupChanged != null)
			{
				TextGroupChanged (this, new EventArgs());
			}
		}

		/// <summary>
		/// A new EventArgs is passed, so the list's own arguments do not reach subscribers.
		/// </summary>
		private void listBox1_CloseComboListForm(object sender, System.EventArgs e)
		{
			if (CloseComboListForm2 != null)
			{
				CloseComboListForm2 (this, new EventArgs());
			}
		}
	}
}
