using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using MelveLor.DataAccess;
using MelveLor.Forms.Internals;
using MelveLor.Internals.DataAccess;
using InternalsDataAccess = MelveLor.Internals.DataAccess;

namespace MelveLor.Forms
{
	/// <summary>
	/// Summary description for CheckBox.
	/// </summary>
	[Designer("MelveLor.Forms.Design.CheckBoxDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	[System.ComponentModel.Description("Steuerelement, das ein Kontrollkästchen mit erweiterten Funktionen darstellt")]
	public class CheckBox : MelveLor.Forms.Internals.ButtonBase
	{
		/// <summary>
		/// Wird ausgelöst, wenn das Objekt den Editierstatus ändert
		/// </summary>
		[Category("Behavior")]
		[System.ComponentModel.Description("Wird ausgelöst, wenn das Objekt den Editierstatus ändert")]
		public new event MelveLor.DataAccess.EditStateChangeHandler EditStateChange;

		/// <summary>
		/// Überprüft den Eingabewert
		/// </summary>
		[Category("Behavior")]
		[System.ComponentModel.Description("Ereignis zur Überprüfung des Eingabewertes")]
		public new event MelveLor.DataAccess.VerifyDigitalEditValueHandler VerifyEditValue;

		private bool		m_bEditControl;
		private CheckAlignment m_Alignment;
		private Color		m_BackColorCheck	= SystemColors.Window;
		private Color		m_BackColorCheckOn   = SystemColors.Window;
		private Color		m_ForeColorCheck   = SystemColors.ControlText;
		private Color		m_ForeColorCheckOn  = SystemColors.ControlText;
		private int			m_nCheckSize  =0;
		private CheckBoxStyles m_CheckStyle = CheckBoxStyles.Check;
		private Rectangle	m_rcSelectRect = new Rectangle(0,0,0,0);
		private Color		m_BackColorGrayed  = SystemColors.Control;
		private Color		m_ForeColorGrayed  = SystemColors.ControlDark;
		private bool		m_bGrayed = false;
		private bool		_useItemText;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public CheckBox()
		{
			this.TextAlign = ContentAlign.MiddleLeft;
		}

		/// <summary>
		/// Freigeben aller belegten Ressourcen.
		/// </summary>
		/// <param name="disposing">True wenn Managed Ressourcen freigegeben werden sollen; sonst false.</param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Wird aufgerufen, wenn die Initialisierung des Steuerelementes beginnt. Die Methode wird von der
		/// RaldeRen-Laufzeitumgebung verwendet. Sie wird von den Designer nicht unterstützt.
		/// </summary>
		protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}

		/// <summary>
		/// Wird aufgerufen, nachdem die Initialisierung des Steuerelementes abgeschlossen wurde.Die Methode wird von der
		/// RaldeRen-Laufzeitumgebung verwendet. Sie wird von den Designer nicht unterstützt.
		/// </summary>
		protected override void OnEndInit()
		{
			base.OnEndInit();
		}

		/// <summary>
		/// Raises the <see cref="Control.Paint"/> event.
		/// </summary>        	
		protected override void OnPaint(PaintEventArgs pe)
		{         
			Graphics	g = null;
			g = pe.Graphics;

			Rectangle	rcBounds = new Rectangle(0, 0, this.Width, this.Height);
			bool bUseCheckSize = (m_nCheckSize != 0 && m_nCheckSize < rcBounds.Height);
			
			// The check square is CheckSize wide only when that is non-zero and smaller than the
			// control height; otherwise it fills the full height. Example: height 30, CheckSize 16
			// gives a 16 pixel square with Y = (30 - 16) / 2 = 7.
			m_rcSelectRect.Height = m_rcSelectRect.Width = ( bUseCheckSize ? m_nCheckSize : rcBounds.Height );
			// The subtraction is integer division, so the + 0.5 and cast cannot round up; an odd
			// remainder such as (31 - 16) / 2 still gives 7.
			m_rcSelectRect.Y = ( bUseCheckSize ? (int)( ( rcBounds.Height - m_nCheckSize)/2 +0.5) : 0);			

			// In a control narrower than it is tall the square is clipped to the width, so it
			// becomes a rectangle rather than overflowing.
			if (rcBounds.Width < rcBounds.Height)
				m_rcSelectRect.Width = rcBounds.Width;

			if (this.CheckAlign == CheckAlignment.Left)
				m_rcSelectRect.X = 0;
			else
				m_rcSelectRect.X = rcBounds.Width - (bUseCheckSize ? m_nCheckSize : rcBounds.Height);

			// With a smaller check the square does not cover the full height, so the strip on its
			// left is filled with BackColor first to clear the area above and below it.
			if (bUseCheckSize)
			{
				Brush b = new SolidBrush(this.BackColor);
				g.FillRectangle(b, 0, 0, m_rcSelectRect.Width, this.Height);
				b.Dispose();
			}

			// draw the CheckBox.
			Color		CheckBoxColor = this.CurrentForeColorCheck;
			Color		ParentBGColor = this.CurrentBackColorCheck;			
			
			// The box is drawn in its pressed or grayed look while the mouse is down, while the
			// item is in the editable state, or while Grayed is set.
			CtrlPaint.DrawCheckBox(g, m_rcSelectRect, ParentBGColor, CheckBoxColor, m_bDown || VWItem.EditableState || m_bGrayed , this.ButtonStyle, this.CheckStyle);
			                
			
			// Text is drawn after the check because DrawControlText fills its own area and relies
			// on m_rcSelectRect having been computed above.
			DrawControlText(g, rcBounds);
		}


		/// <summary>
		/// Gibt den aktuell anzuzeigenden Text
		/// zurück. Dieser kann sich zur Laufzeit aufgrund von Übersetzungen
		/// oder Elementinformationen ändern.
		/// </summary>
		protected override string	CurrentText
		{
			get
			{		
				// The item text replaces the control text only when UseItemText is set and an item
				// exists; without an item the control's own text is shown.
				if (_useItemText && (m_Item != null))
				{
					return ((InternalsDataAccess.ItemBase)m_Item).Text;
				}

				return base.CurrentText;
			}
		}

		/// <summary>
		/// Zeichnet den Text im CheckBox
		/// </summary>
		private void	DrawControlText(Graphics g, Rectangle rcBounds)
		{			
			string sText = this.CurrentText;
	
			// The text area is the control bounds minus the width of the check square, on
			// whichever side the check sits.
			if (this.CheckAlign == CheckAlignment.Left)
			{
				rcBounds.X = m_rcSelectRect.Width;
				rcBounds.Width -= m_rcSelectRect.Width;
			}
			else
				rcBounds.Width -= m_rcSelectRect.Width;
			
			// While blinking, the text area background takes the blink colour instead of
			// BackColor.
			Brush aBrush = new SolidBrush( m_bUseBlinkColor ? m_Blink.BlinkColor : this.BackColor );
			g.FillRectangle(aBrush, rcBounds);
			aBrush.Dispose();

			// The 2 pixel inset keeps the image, text and focus rectangle clear of the area edge.
			rcBounds.Inflate(-2, -2);

			Image image = CurrentImage;
			if (image != null)
				CtrlPaint.DrawImage(g, image, rcBounds, this.ImageAlign, !this.Enabled, m_TransparentColor);

			if (m_bFocus && FocusRect)
			{
				// The size is rounded up so the focus rectangle fully encloses the measured text.
				SizeF sf = g.MeasureString(sText, this.Font);
				Size size = new Size((int)Math.Ceiling(sf.Width), (int)Math.Ceiling(sf.Height));
				Point pt = CtrlPaint.TranslateContentAlignment(this.TextAlign, size, rcBounds);
				Rectangle rcTextBounds;
				if (image != null)
				{
					Point p = CtrlPaint.TranslateContentAlignment(this.ImageAlign, image.Size, rcBounds);
					// With an image, the focus rectangle is the union of the text and image
					// rectangles, each placed by its own alignment.
					rcTextBounds = new Rectangle(Math.Min(pt.X, p.X), Math.Min(pt.Y, p.Y), Math.Max(pt.X + size.Width, p.X + image.Size.Width) - Math.Min(pt.X, p.X), Math.Max(pt.Y + size.Height, p.Y + image.Size.Height) - Math.Min(pt.Y, p.Y));
				}
				else
					rcTextBounds = new Rectangle(pt.X, pt.Y, size.Width, size.Height);
                
				CtrlPaint.DrawFocusRectangle(g, rcTextBounds);
			}             
			
			CtrlPaint.DrawText(g, sText, this.Font, this.ForeColor, this.BackColor, rcBounds, this.TextAlign, !this.Enabled, this.UseMnemonic);
		}

		#region Public properties

		/// <summary>
		/// Gets or sets the text alignment
		/// </summary>         
		[DefaultValue(ContentAlign.MiddleLeft)]
		[Category("Appearance")]
		[System.ComponentModel.Description("Legt die Position des Textes innerhalb des Steuerelementes fest")]
		public override ContentAlign TextAlign
		{
			get
			{				
				return base.TextAlign;
			}
			set
			{               
				base.TextAlign = value;
			}
		}

		/// <summary>
		/// Bestimmt ob anstelle des im Steuerelement festgelegten Textes der in der
		/// Prozessvariablendefinition festgelegte Text verwendet werden soll. Sollte eine
		/// Übersetzung stattfinden, wird die verwendete Übersetzung berücksichtigt.Im Designer
		/// wird der Text mit einer Rautetaste "#" gekennzeichnet bis das Steuerelement an eine
		/// Prozessvariable angebunden wurde.
		/// </summary>
		[Description("Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll")]
		[DefaultValue(false)]
		[Category("Behavior")]
		public bool UseItemText
		{
			get
			{
				return _useItemText;
			}
			set
			{
				_useItemText = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the size of the checkbox
		/// </summary>        
		[Category("Appearance")]
		[System.ComponentModel.Description("Legt die Abmessungen des Kontrollkästchens fest")]
		[DefaultValue(0)]
		public int CheckSize
		{
			get
			{
				return m_nCheckSize;
			}
			set
			{
				// Negative sizes are stored as their absolute value; 0 means the check follows the
				// control height.
				m_nCheckSize = Math.Abs(value);
				Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating the visible look of the checkmark on the checkbox
		/// </summary>        
		[Category("Appearance")]
		[DefaultValue(CheckBoxStyles.Check)] 
		[System.ComponentModel.Description("Legt die Form des Kontrollhakens fest")]		
		public CheckBoxStyles CheckStyle
		{
			get
			{
				return m_CheckStyle;
			}
			set
			{
				m_CheckStyle = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the placement of the checkbox within the rectangle dictated by the bounds
		/// </summary>        
		[Category("Appearance")]
		[System.ComponentModel.Description("Legt die Position des Kontrollkästchens im Steuerelement fest")]
		[DefaultValue(CheckAlignment.Left)]
		public CheckAlignment CheckAlign
		{
			get { return m_Alignment; }
			set
			{
				m_Alignment = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating if the control  directly changes the linked process variable
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
		[System.ComponentModel.Description("Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt oder ob eine Editierkopie angelegt wird")]
		public bool EditControl
		{
			get { return m_bEditControl; }
			set { m_bEditControl = value; }	
		}

		/// <summary>
		/// Gets or sets a value indicating the background color of the CheckBox when value = 0
		/// </summary>
		[Description("Legt die Hintergrundfarbe im Kontrollkästchen für den '0'-Zustand fest")]
		[Category("Appearance")]
		[DefaultValue(typeof(System.Drawing.Color), "Window")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public Color	BackColorCheck
		{
			get
			{ 
				return m_BackColorCheck;
			}
			set
			{               
				m_BackColorCheck = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating the background color of the CheckBox when value = 1
		/// </summary>
		[Description("Legt die Hintergrundfarbe im Kontrollkästchen für den '1'-Zustand fest")]
		[Category("Appearance")]
		[DefaultValue(typeof(System.Drawing.Color), "Window")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public Color	BackColorCheckOn
		{
			get
			{ 
				return m_BackColorCheckOn;
			}
			set
			{               
				m_BackColorCheckOn = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating the checkmark color of the CheckBox when a data entry is begunn
		/// </summary>
		[Description("Legt die Farbe des Kontrollhäkchens fest, die eine begonnene Eingabe kennzeichnet")]
		[Category("Appearance")]
		[DefaultValue(typeof(System.Drawing.Color), "ControlText")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public Color	ForeColorChecking
		{
			get
			{ 
				return m_ForeColorCheck;
			}
			set
			{               
				m_ForeColorCheck = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the checkmark color of the CheckBox when value = 1
		/// </summary>
		[Description("Legt die Farbe des Kontrollhäkchens für den Zustand '1' fest")]
		[Category("Appearance")]
		[DefaultValue(typeof(System.Drawing.Color), "ControlText")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public Color	ForeColorCheckOn
		{
			get
			{ 
				return m_ForeColorCheckOn;
			}
			set
			{               
				m_ForeColorCheckOn = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the background color of the CheckBox when Grayed = true
		/// </summary>
		[Description("Legt die Hintergrundfarbe im Kontrollkästchen für den 'Grayed'-Zustand fest")]
		[Category("Appearance")]
		[DefaultValue(typeof(System.Drawing.Color), "Control")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public Color	BackColorCheckGrayed
		{
			get
			{ 
				return m_BackColorGrayed;
			}
			set
			{               
				m_BackColorGrayed = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the checkmark color of the CheckBox when Grayed = true
		/// </summary>
		[Description("Legt die Farbe des Kontrollhäkchens fest, wenn die 'Grayed' Eigenschaft gesetzt ist")]
		[Category("Appearance")]
		[DefaultValue(typeof(System.Drawing.Color), "ControlDark")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public Color	ForeColorCheckGrayed
		{
			get
			{ 
				return m_ForeColorGrayed;
			}
			set
			{               
				m_ForeColorGrayed = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the CheckBox shows a grayed look
		/// </summary>
		[Description("Ermöglicht die Anzeige eines 'teilweise selektierten Zustandes'")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool Grayed
		{
			get
			{
				return m_bGrayed;
			}                  
			set
			{				
				m_bGrayed = value;
				Invalidate();
			}
		}

		#endregion

		/// <summary>
		/// Behandelt das Umschalten des Bits und startet bei Bedarf die Eingabe
		/// </summary>
		protected override void HandleBit()
		{   
			// Clicking clears the grayed state before the bit toggles, so the control leaves the
			// partly selected look on user input.
			this.m_bGrayed = false;
			// In EditControl mode an edit copy is opened before the first toggle, so the base
			// toggle works on the copy and not on the process variable; an edit already open is
			// reused.
			if (m_bEditControl && ((InternalsDataAccess.ItemBase) m_Item).EditState != EditStates.Editing)
				m_Item.StartEdit();
			base.HandleBit();
		}

		/// <summary>
		/// The current BackColor for the Check
		/// </summary>
		protected virtual Color	CurrentBackColorCheck
		{
			get
			{
				if (!this.Enabled)
					return SystemColors.Control;

				// Grayed or pressed takes priority over the on and off colours, and a disabled
				// control overrides everything.
				if (m_bGrayed || m_bDown)
					return m_BackColorGrayed;

				if (VWItem.EditableState)
					return this.BackColorCheckOn;

				return this.BackColorCheck;				
			}
		}

		/// <summary>
		/// The current ForeColor for the Check
		/// </summary>
		protected virtual Color	CurrentForeColorCheck
		{
			get
			{
				if (!this.Enabled)
					return SystemColors.ControlDark;

				// Unlike the background colour, the check colour does not change while the mouse
				// is down; only Grayed changes it.
				if (m_bGrayed)
					return m_ForeColorGrayed;

				if (VWItem.EditableState)
					return ForeColorCheckOn;

				return this.ForeColorChecking;
			}
		}

		/// <summary>
		/// Meldet das VerifyEditValue-Ereignis.
		/// </summary>		
		protected override void OnVerifyEditValue(object sender, VerifyDigitalEditValueEventArgs e)
		{
			if(VerifyEditValue != null)
				VerifyEditValue(this, e);
		}

		/// <summary>
		/// Meldet das EditStateChange-Ereignis.
		/// </summary>
		/// <param name="sender">Kommt die Veränderung vom Steuerelement, dann das
		/// Steuerelement, sonst null.</param>
		/// <param name="e">Beinhaltet Daten zur Änderung des Editierstatus.</param>
		protected override void OnEditStateChange(object sender, EditStateChangeEventArgs e)
		{
			// The edit state drives the check colours and look, so every edit state change
			// repaints.
			Invalidate();
			if(this.EditStateChange != null)
				this.EditStateChange(this, e);
		}

		/// <summary>
		/// Wird ausgelöst, wenn der Prozessvariablenwert über das Steuerelement  verändert wird
		/// </summary>
		[Description("Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird")]
		[Category("MelveLor")]
		public event DigitalChangeHandler ChangedByEditing;

		/// <summary>
		/// Meldet die Änderung des Prozessvariablenwertes.
		/// </summary>
		/// <param name="sender">Kommt die Veränderung vom Steuerelement, dann das
		/// Steuerelement, sonst null.</param>
		/// <param name="e">Beinhaltet Daten zur Veränderung des Prozessvariablenwertes.</param>
		protected override void OnChange(object sender, DigitalChangeEventArgs e)
		{
			base.OnChange (sender, e);
			// Only changes from user input or from verification count as editing; changes arriving
			// from the process do not raise ChangedByEditing.
			if (e.Source == ChangeSources.ValueProperty || e.Source == ChangeSources.StopEdit)
			{
				OnChangedByEditing(this, e);
			}
		}

		/// <summary>
		/// Tritt ein, wenn der Prozessvariablenwert über das Steuerelement  verändert wird.
		/// </summary>
		/// <param name="sender">Kommt die Veränderung vom Steuerelement, dann das
		/// Steuerelement, sonst null.</param>
		/// <param name="e">Beinhaltet Daten zu einer Veränderung des Bool-Werts.</param>
		protected virtual void OnChangedByEditing(object sender, DigitalChangeEventArgs e)
		{
			if(ChangedByEditing != null)
				ChangedByEditing(this, e);
		}

		protected virtual void OnViewChanged(object sender, EventArgs e)
		{
			// Repaints are suppressed while the control is loading.
			if (!m_bLoading)
				Invalidate();
		}

		/// <summary>
		/// Startet die Eingabe im Steuerelement
		/// </summary>
		public void StartEdit()
		{
			// Without EditControl no edit copy is opened and the call does nothing.
			if (m_bEditControl)
				this.m_Item.StartEdit();
		}

		/// <summary>
		/// Beendet die Eingabe im Steuerelement.
		/// </summary>
		/// <param name="transmitEditResult">True wenn die Eingabe übernommen werden
		/// soll; false wenn die Eingabe verworfen werden soll.</param>
		public void StopEdit(bool transmitEditResult)
		{
			// The edit is closed whether or not EditControl is set.
			m_Item.StopEdit(transmitEditResult);
			Invalidate();
		}

		/// <summary>
		/// Gibt die unterstützten Events des Steuerelements zurück.
		/// </summary>
		public override Type[] GetSupportedEventAgents()
		{
			return new Type[] {typeof(InputControlEventAgent), typeof(DigitalItemEventAgent)};
		}

		/// <summary>
		/// Gibt das Event-Agent zurück, welches als Default-Event dem Steuerelement
		/// zugeordnet werden soll.
		/// </summary>
		public override string GetDefaultEvent()
		{
			return "Change";
		}

		public override void AttachItems()
		{
			base.AttachItems ();
			// The item is attached only once, so repeated calls do not attach it twice.
			if (!((InternalsDataAccess.ItemBase) m_Item).IsAttached)
			AttachItem();
		}

		public override void DetachItems()
		{
			base.DetachItems ();
			// Detaching is skipped when the item is not attached.
			if (((InternalsDataAccess.ItemBase) m_Item).IsAttached)
				DetachItem();
		}
	}
}
