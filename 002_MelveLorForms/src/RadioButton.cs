using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using MelveLor.DataAccess;
using MelveLor.Internals.DataAccess;

namespace MelveLor.Forms
{
	/// <summary>
	/// Steuerelement, das eine Optionsfeld mit Anbindung an den Variablenkern darstellt
	/// </summary>
	[DesignerAttribute("MelveLor.Forms.Design.RadioButtonDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	[DescriptionAttribute("Steuerelement, das eine Optionsfeld mit Anbindung an den Variablenkern darstellt")]
	public class RadioButton : MelveLor.Forms.Internals.ButtonBase, IOptionGroupMember
	{
		private bool m_bEditControl = false;

		private CheckAlignment m_Alignment = CheckAlignment.Left;
		private Color m_BackColorCheck = System.Drawing.SystemColors.Window;
		private Color m_BackColorCheckOn = System.Drawing.SystemColors.Window;
		private Color m_ForeColorCheck = System.Drawing.SystemColors.ControlText;
		private Color m_ForeColorCheckOn = System.Drawing.SystemColors.ControlText;

		private OptionGroup m_OptionGroup = null;

		private Rectangle m_rcSelectRect = new Rectangle(0, 0, 0, 0);

		private int m_nCheckSize = 0;

		private bool _useItemText = false;

		/// <summary>
		/// Ereignis, das die Änderung der über 'VWItemMonitor' festgelegten Variablen meldet
		/// </summary>
		[CategoryAttribute("MelveLor")]
		[DescriptionAttribute("Ereignis, das die Änderung der über 'VWItemMonitor' festgelegten Variablen meldet")]
		public event DigitalChangeHandler ChangeMonitor;

		/// <summary>
		/// Wird ausgelöst, wenn das Objekt den Editierstatus ändert
		/// </summary>
		[CategoryAttribute("Behavior")]
		[DescriptionAttribute("Wird ausgelöst, wenn das Objekt den Editierstatus ändert")]
		public event EditStateChangeHandler EditStateChange;

		/// <summary>
		/// Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des 
		/// Steuerelementes verändert wird
		/// </summary>
		[CategoryAttribute("MelveLor")]
		[DescriptionAttribute("Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des "
		 +" Steuerelementes verändert wird")]
		public event DigitalChangeHandler ChangedByEditing;

		/// <summary>
		/// Ereignis zur Überprüfung des Eingabewertes
		/// </summary>
		[DescriptionAttribute("Ereignis zur Überprüfung des Eingabewertes")]
		[CategoryAttribute("Behavior")]
		public event VerifyDigitalEditValueHandler VerifyEditValue;


		/// <summary>
		/// Initialisiert eine neue Instanz der RadioButton-Klasse
		/// </summary>
		public RadioButton()
		{
			m_OptionGroup = new OptionGroup(this);
			TextAlign = ContentAlign.MiddleLeft;
		}


		/// <summary>
		/// Gibt alle von der Control-Klasse verwendeten Ressourcen frei
		/// (implementiert von System.Windows.Forms.Control).
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Setting the group number to -1 before base disposal takes this button out of its
			// option group, so a disposed control is not left as a group member.
			m_OptionGroup.Number = -1;

			base.Dispose(disposing);
		}

		/// <summary>
		/// Wird zu Beginn der Initialisierung aufgerufen
		/// </summary>
		protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}

		/// <summary>
		/// Wird am Ende der Initialisierung aufgerufen
		/// </summary>
		protected override void OnEndInit()
		{
			base.OnEndInit();
		}

		#region Event handling

		/// <summary>
		/// Fängt das Paint-Ereignis ab.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = null;

			g = pe.Graphics;

			Rectangle rcBounds = new Rectangle(0, 0, Width, Height);

			bool bItemEditable = m_Item.EditableState;

			// A CheckSize of 0 means the circle fills the full control height. A nonzero size is
			// used only when it is smaller than the height, otherwise the full height applies.
			bool bDifferentSize = m_nCheckSize != 0 && m_nCheckSize < rcBounds.Height;

			m_rcSelectRect.Height = m_rcSelectRect.Width = bDifferentSize ? m_nCheckSize : rcBounds.Height;
			// The smaller circle is centred vertically. The division is integer division, so the +
			// 0.5 does not change the result. Example: a height of 25 with a check size of 14
			// gives Y = 5.
			m_rcSelectRect.Y = bDifferentSize ? (int)((rcBounds.Height - m_nCheckSize) / 2 + 0.5) : 0;
			if(m_Alignment == CheckAlignment.Left)
				m_rcSelectRect.X = 0;
			else
				m_rcSelectRect.X = rcBounds.Width - (bDifferentSize ? m_nCheckSize : rcBounds.Height);

			// When the circle is smaller than the control height, the whole column beside it is
			// cleared to BackColor first, so the strips above and below the circle do not keep old
			// pixels.
			if(bDifferentSize)
			{
				Brush brush = new SolidBrush(BackColor);
				g.FillRectangle(brush, 0, 0, m_rcSelectRect.Width, Height);
				brush.Dispose();
			}

			DrawShade(g, m_rcSelectRect);

			// The dot is drawn for a true state, and also while the button is held down, as
			// immediate feedback before the value changes.
			if(bItemEditable || m_bDown)
				DrawHook(g, m_rcSelectRect);

			DrawControlText(g, rcBounds);
		}

		private void Draw3DShade(Graphics g, Rectangle rcBounds)
		{
			Brush brush = new SolidBrush(CurrentBackColorCheck);

			// The fill is inset 2 pixels and shrunk 5 so that it stays inside the two-pixel 3D rim
			// drawn afterwards.
			Rectangle rcFillArea = new Rectangle(rcBounds.Left + 2, rcBounds.Top + 2, rcBounds.Width - 5, rcBounds.Height - 5);
			g.FillEllipse(brush, rcFillArea);
			brush.Dispose();



			// Point count scales with the circle height. Below 30 pixels it is halved, and it
			// never drops below 8. Example: a height of 20 gives 10 points, a height of 12 gives
			// 8, and a height of 40 gives 40.
			int nPoints = rcBounds.Height;

			if(nPoints < 30)
				nPoints /= 2;

			if(nPoints < 8)
				nPoints = 8;

			// Each arc spans 180 degrees split into nPoints - 1 equal steps, so the first and last
			// points land exactly on the arc ends. Example: 10 points give steps of 20 degrees.
			double dblNumInterval = 180.0 / (nPoints - 1);

			Point[] points = new Point[nPoints];

			// The first arc runs from 135 to 315 degrees, the lower right half in screen
			// coordinates where Y grows downward, and is drawn in the dark shadow colours.
			double dblDegrees = 135;

			double dblPiRadian = Math.PI / 180;
			int i = 0;
			for(i = 0; i < nPoints; i++)
			{
				points[i] = PolarToRect(rcBounds, dblPiRadian * dblDegrees);
				dblDegrees += dblNumInterval;
			}

			Pen pen = new Pen(SystemColors.ControlDark);

			for(i = 0; i < points.Length - 1; i++)
				g.DrawLine(pen, points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y);

			// Shifting the first half of the points right and the second half down moves the
			// second dark line one pixel outward, giving the two-pixel sunken rim.
			for(i = 0; i < nPoints/2; i++)
				points[i].X += 1;

			for(i = nPoints/2; i < nPoints; i++)
				points[i].Y += 1;

			pen.Color = SystemColors.ControlDarkDark;

			for(i = 0; i < points.Length - 1; i++)
				g.DrawLine(pen, points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y);



			// The second arc runs from -45 to 135 degrees, the upper left half, and is drawn in
			// the light colours so the circle appears recessed.
			dblDegrees = -45;

			for(i = 0; i < nPoints; i++)
			{
				points[i] = PolarToRect(rcBounds, dblPiRadian * dblDegrees);
				dblDegrees += dblNumInterval;
			}

			pen.Color = SystemColors.ControlLightLight;

			for(i = 0; i < points.Length - 1; i++)
				g.DrawLine(pen, points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y);

			// This mirrors the earlier shift in the opposite direction, so the second light line
			// sits one pixel off the first.
			for(i = 0; i < nPoints/2; i++)
				points[i].X -= 1;

			for(i = nPoints/2; i < nPoints; i++)
				points[i].Y -= 1;

			pen.Color = SystemColors.ControlLight;

			for(i = 0; i < points.Length - 1; i++)
				g.DrawLine(pen, points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y);

			pen.Dispose();
		}

		private void DrawShade(Graphics g,  Rectangle rcBounds)
		{
			Brush brush = new SolidBrush(BackColor);
			g.FillRectangle(brush, rcBounds);
			brush.Dispose();

			switch(ButtonStyle)
			{
				case ButtonStyle.Standard:
					Draw3DShade(g, rcBounds);
					break;

				case ButtonStyle.Flat:
					// Width and height are reduced by 1 because DrawEllipse draws one pixel past
					// the rectangle's right and bottom edges.
					Rectangle rcFillArea = new Rectangle(rcBounds.Left, rcBounds.Top, rcBounds.Width - 1, rcBounds.Height - 1);
					brush = new SolidBrush(CurrentBackColorCheck);
					g.FillEllipse(brush, rcFillArea);
					brush.Dispose();

					Pen pen = new Pen(CurrentForeColorCheck);
					g.DrawEllipse(pen, rcFillArea);
					pen.Dispose();
					break;
			}
		}

		private void DrawHook(Graphics g, Rectangle rcBounds)
		{
			if(ButtonStyle == ButtonStyle.Standard)
			{
				// For the 3D style, an even height moves the dot up and left by one pixel so it
				// centres within the rim drawn by PolarToRect.
				if((rcBounds.Height % 2) == 0)
				{
					rcBounds.X -= 1;
					rcBounds.Y -= 1;
				}
			}
			else
			{
				rcBounds.Width -= 1;
				rcBounds.Height -= 1;
			}

			// The 3D dot is inset 6 pixels on each side to clear the rim. The flat dot is inset
			// only 2.
			rcBounds.Inflate(ButtonStyle == ButtonStyle.Standard ? -6 : -2, ButtonStyle == ButtonStyle.Standard ? -6 : -2);
			Brush brush = new SolidBrush(CurrentForeColorCheck);
			g.FillEllipse(brush, rcBounds);
			brush.Dispose();
		}

		/// <summary>
		/// Gibt den angezeigten Text zurück
		/// </summary>
		protected override string CurrentText
		{
			get
			{
				// The item text is used only when UseItemText is set and an item exists. Otherwise
				// the control's own text is shown.
				if(_useItemText && m_Item != null)
					return m_Item.Text;

				return base.CurrentText;
			}
		}

		private void DrawControlText(Graphics g,  Rectangle rcBounds)
		{
			string strText = CurrentText;

			if(m_Alignment == CheckAlignment.Left)
			{
				// The text area starts after the circle when it is left aligned. When right
				// aligned, only the width is reduced, so the text ends where the circle begins.
				rcBounds.X = m_rcSelectRect.Width;
				rcBounds.Width -= m_rcSelectRect.Width;
			}
			else
				rcBounds.Width -= m_rcSelectRect.Width;

			// The text area background carries the blink colour while blinking is active. The
			// circle keeps BackColor.
			Brush brush = new SolidBrush(m_bUseBlinkColor ? m_Blink.BlinkColor : BackColor);
			g.FillRectangle(brush, rcBounds);
			brush.Dispose();
			rcBounds.Inflate(-2, -2);

			Image imgTemp = CurrentImage;

			if(imgTemp != null)
			{
				Internals.CtrlPaint.DrawImage(g, imgTemp, rcBounds, ImageAlign, !Enabled, m_TransparentColor);
			}

			if(m_bFocus && FocusRect)
			{
				SizeF size;
				Size sizeText;
				Point pointText;

				// Retrieve the dimensions via Graphics.MeasureString and 
				// Image.Size.  These values are used to determine the 
				// horizontal and vertical placement of the string within 
				// the focus rectangle
					size = g.MeasureString(strText, Font);
					// Sizes are rounded up so the focus rectangle fully encloses the measured
					// text.
					sizeText = new Size((int)(Math.Ceiling(size.Width)), (int)(Math.Ceiling(size.Height)));
				pointText = Internals.CtrlPaint.TranslateContentAlignment(TextAlign, sizeText, rcBounds);

				Rectangle rcFocus;
				if(imgTemp != null)
				{
					Point pointBitmap = Internals.CtrlPaint.TranslateContentAlignment(ImageAlign, imgTemp.Size, rcBounds);

					// When an image is present, the focus rectangle is the union of the text
					// bounds and the image bounds.
					rcFocus = new Rectangle(
						Math.Min(pointText.X, pointBitmap.X),
						Math.Min(pointText.Y, pointBitmap.Y),
						Math.Max(pointText.X + sizeText.Width, pointBitmap.X + imgTemp.Size.Width) - Math.Min(pointText.X, pointBitmap.X),
						Math.Max(pointText.Y + sizeText.Height, pointBitmap.Y + imgTemp.Size.Height) - Math.Min(pointText.Y, pointBitmap.Y));
				}
				else
					rcFocus = new Rectangle(pointText.X, pointText.Y, sizeText.Width, sizeText.Height);

				Internals.CtrlPaint.DrawFocusRectangle(g, rcFocus);
			}
			Internals.CtrlPaint.DrawText(g, strText, Font, ForeColor, BackColor, rcBounds, TextAlign, !Enabled, UseMnemonic);
		}

		private Point PolarToRect(Rectangle rcBounds, double dblRadians)
		{
			Point point = new Point(0, 0);

			double dblRadius = rcBounds.Width / 2.0;

			// Subtracting 0.5 from a positive value, or adding 0.5 to a non-positive one, before
			// truncation keeps the outline inside the bounds. Example: a width of 20 gives a
			// radius of 10, which becomes 9.5, and the offset at 0 degrees becomes 9.
			dblRadius += dblRadius <= 0.0 ? 0.5 : -0.5;
			double dblXIncrement = dblRadius * Math.Cos(dblRadians);
			// The same half-pixel adjustment is applied to each offset before the cast to int
			// truncates toward zero.
			dblXIncrement += dblXIncrement <= 0.0 ? 0.5 : -0.5;
			int nXIncrement = (int)(dblXIncrement);
			point.X = (int)dblRadius + rcBounds.Left + nXIncrement;

			double dblYIncrement = dblRadius * Math.Sin(dblRadians);
			dblYIncrement += dblYIncrement <= 0.0 ? 0.5 : -0.5;
			int nYIncrement = (int)(dblYIncrement);
			point.Y = (int)dblRadius + rcBounds.Top + nYIncrement;

			return point;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Legt die Position des Textes innerhalb des Steuerelementes fest
		/// </summary>
		/// <remarks>
		/// Siehe auch <see cref="MelveLor.Forms.ContentAlign"/>
		/// </remarks>
		/// <default>
		/// <see cref="MelveLor.Forms.ContentAlign.MiddleLeft"/>
		/// </default>
		[CategoryAttribute("Appearance")]
		[DefaultValueAttribute(ContentAlign.MiddleLeft)]
		[DescriptionAttribute("Legt die Position des Textes innerhalb des Steuerelementes fest")]
		public override ContentAlign TextAlign
		{
			get { return base.TextAlign; }
			set { base.TextAlign = value; }
		}


		/// <summary>
		/// Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten
		/// Textes verwendet werden soll.
		/// </summary>
		/// <value>Wenn auf true gesetzt, wird der Text der verknüpften Prozessvariablendefinition als Text des Steuerelementes verwendet.
		/// </value>
		/// <default>
		/// False
		/// </default>
		[Category("Behavior")]
		[Description("Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll")]
		[DefaultValue(false)]
		public bool UseItemText
		{
			get{return _useItemText;}
			set{_useItemText = value; Invalidate();}
		}
		/// <summary>
		/// Legt die Abmessungen des Optionenfeldes fest
		/// </summary>
		/// <default>
		/// 0
		/// </default>
		[DescriptionAttribute("Legt die Abmessungen des Optionenfeldes fest")]
		[DefaultValueAttribute(0)]
		[CategoryAttribute("Appearance")]
		public int CheckSize
		{
			set
			{
				// Negative sizes are stored as their absolute value, so -12 behaves like 12.
				m_nCheckSize = Math.Abs(value);

				Invalidate();
			}
			get
			{
				return m_nCheckSize;
			}
		}

		/// <summary>
		/// Legt die Zugehörigkeit zu einem Feld von Steuerelementen fest
		/// </summary>
		/// <remarks>
		/// Diese Eigenschaft enthält ein Objekt vom Typ <see cref="MelveLor.Forms.OptionGroup"/>, mit dem sich verwandte
		/// Optionsfelder gruppieren lassen.
		/// </remarks>
		[CategoryAttribute("Behavior")]
		[DescriptionAttribute("Legt die Zugehörigkeit zu einem Feld von Steuerelementen fest")]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
		public OptionGroup OptionGroup
		{
			get { return m_OptionGroup; }
		}

		private bool ShouldSerializeOptionGroup()
		{
			// The group is compared against a freshly constructed default group. It is serialised
			// only if its Number or SetMode differs from that default.
			OptionGroup defaultOptionGroup = new OptionGroup();

			if(defaultOptionGroup.Number == m_OptionGroup.Number &&
				defaultOptionGroup.SetMode == m_OptionGroup.SetMode)
				return false;

			return true;
		}

		/// <summary>
		/// Legt die Ausrichtung des Bedienfeldes im Steuerelement fest
		/// </summary>
		[DescriptionAttribute("Legt die Ausrichtung des Bedienfeldes im Steuerelement fest")]
		[CategoryAttribute("Appearance")]
		[DefaultValueAttribute(CheckAlignment.Left)]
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
		/// Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt oder ob eine Editierkopie
		/// angelegt wird.
		/// </summary>
		/// <remarks>
		/// Diese Eigenschaft legt fest, ob das Steuerelement die Eigenschaft EditControl der in der Eigenschaft VWItem
		///  festgelegten Prozessvariablen setzt.
		/// </remarks>
		/// <default>
		///	False
		/// </default>
		[DescriptionAttribute("Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt oder ob eine Editierkopie angelegt wird")]
		[DefaultValueAttribute(false)]
		[CategoryAttribute("Behavior")]
		public bool EditControl
		{
			get { return m_bEditControl; }
			set
			{
				m_bEditControl = value;

				// While the control is loading, the group's Editable value is not set here.
				if(!m_bLoading)
					m_OptionGroup.Editable = value;
			}
		}

		/// <summary>
		/// Legt die Hintergrundfarbe des Bedienfeldes für den Variablenzustand 'False' fest
		/// </summary>
		/// <value>Der Hintergrund des Bedienfeldes für den logischen Zustand 'False' wird in dieser Farbe angezeigt.
		/// Diese Eigenschaft wird nur verwendet, wenn die Eigenschaft <see cref="MelveLor.Forms.Internals.ButtonBase.ButtonStyle"/> den Wert <see cref="MelveLor.Forms.ButtonStyle.Graphical"/> hat.
		/// </value>
		/// <remarks>	
		/// Da sich das Bedienfeld über das gesamte Steuerelement erstreckt, entspricht die Hintergrundfarbe des Bedienfeldes der 
		/// für das Steuerelement festgelegten Hintergrundfarbe.
		/// <seealso cref="MelveLor.Forms.Internals.ButtonBase.BackColor"/>.  
		/// </remarks>
		[CategoryAttribute("Appearance")]
		[DefaultValueAttribute(typeof(System.Drawing.Color), "Window")]
		[DescriptionAttribute("Legt die Hintergrundfarbe des Bedienfeldes für den Variablenzustand 'False' fest")]
		[EditorAttribute("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public Color BackColorCheck
		{
			get { return m_BackColorCheck; }
			set
			{
				m_BackColorCheck = value;

				Invalidate();
			}
		}

		/// <summary>
		/// Legt die Hintergrundfarbe des Bedienfeldes für den Zustand 'True' fest
		/// </summary>
		/// <value>Der Hintergrund des Bedienfeldes für den logischen Zustand 'True' wird in dieser Farbe angezeigt.
		/// Diese Eigenschaft wird nur verwendet, wenn die Eigenschaft <see cref="MelveLor.Forms.Internals.ButtonBase.ButtonStyle"/> den Wert <see cref="MelveLor.Forms.ButtonStyle.Graphical"/> hat.
		/// </value>
		/// <remarks>	
		/// Da sich das Bedienfeld über das gesamte Steuerelement erstreckt, entspricht die Hintergrundfarbe des Bedienfeldes der 
		/// für das Steuerelement festgelegten Hintergrundfarbe.
		/// <seealso cref="MelveLor.Forms.Internals.ButtonBase.BackColor"/>.  
		/// </remarks>
		[CategoryAttribute("Appearance")]
		[DefaultValueAttribute(typeof(System.Drawing.Color), "Window")]
		[DescriptionAttribute("Legt die Hintergrundfarbe des Bedienfeldes für den Zustand 'True' fest")]
		[EditorAttribute("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public Color BackColorCheckOn
		{
			get { return m_BackColorCheckOn; }
			set
			{
				m_BackColorCheckOn = value;

				Invalidate();
			}
		}

		/// <summary>
		/// Legt die Farbe des Bedienfeldes fest, die eine begonnene Eingabe kennzeichnet
		/// </summary>
		/// <value>Wenn eine Eingabe begonnen wurde, um die Prozessvariable zu setzen, wird das Auswahlkästchen von der mit
		/// dieser Eigenschaft festgelegten Farbe umrandet oder ausgefüllt.
		/// Diese Eigenschaft wird nur verwendet, wenn die Eigenschaft <see cref="MelveLor.Forms.Internals.ButtonBase.ButtonStyle"/> den
		/// Wert <see cref="MelveLor.Forms.ButtonStyle.Graphical"/> hat.
		/// </value>
		[DescriptionAttribute("Legt die Farbe des Bedienfeldes fest, die eine begonnene Eingabe kennzeichnet")]
		[DefaultValueAttribute(typeof(System.Drawing.Color), "ControlText")]
		[EditorAttribute("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[CategoryAttribute("Appearance")]
		public Color ForeColorChecking
		{
			get { return m_ForeColorCheck; }
			set
			{
				m_ForeColorCheck = value;

				Invalidate();
			}
		}

		/// <summary>
		/// Legt die Vordergrundfarbe des Bedienfeldes für den Variablenzustand 'True' fest
		/// </summary>
		/// <value>Der Vordergrund des Bedienfeldes für den logischen Zustand 'True' wird in dieser Farbe angezeigt.
		/// </value>
		[DefaultValueAttribute(typeof(System.Drawing.Color), "ControlText")]
		[DescriptionAttribute("Legt die Vordergrundfarbe des Bedienfeldes für den Variablenzustand 'True' fest")]
		[EditorAttribute("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[CategoryAttribute("Appearance")]
		public Color ForeColorCheckOn
		{
			get { return m_ForeColorCheckOn; }
			set
			{
				m_ForeColorCheckOn = value;

				Invalidate();
			}
		}
		#endregion

		/// <summary>
		/// Behandelt das Setzen des Bits unter Berücksichtigung der Optionsgruppe
		/// </summary>
		protected override void HandleBit()
		{
			// In edit-copy mode an edit is opened before the group handles the set, so the change
			// goes to the copy rather than straight to the process variable.
			if(m_bEditControl)
				if(m_Item.EditState != EditStates.Editing)
					StartEdit();

			// The option group can veto the set. When it returns false, the bit is not written.
			if(!m_OptionGroup.HandleSet())
				return;

			base.HandleBit();
		}

		#region Colors and Images
		/// <summary>
		/// Gibt die verwendete Hintergrundfarbe zurück
		/// </summary>
		/// <remarks>
		/// Diese Eigenschaft legt den in '<see cref="MelveLor.Forms.RadioButton.BackColorCheck"/> oder
		/// <see cref="MelveLor.Forms.RadioButton.BackColorCheckOn"/>' entsprechend dem logischen Zustand der statusgebenden Variablen:
		/// '(<see cref="MelveLor.Forms.Internals.ItemHandlingConnector.VWItem"/>, <see cref="MelveLor.Forms.Internals.ItemHandlingConnector.VWItemState"/>)'
		/// abgelegten Wert zur Hintergrundfarbe der Anzeigefläche fest.
		/// </remarks>
		protected virtual Color CurrentBackColorCheck
		{
			get
			{
				// A disabled or pressed button always uses the system Control colour, whatever the
				// state.
				if(!Enabled || m_bDown)
					return System.Drawing.SystemColors.Control;

				if(VWItem.EditableState)
					return BackColorCheckOn;

				return BackColorCheck;
			}
		}

		/// <summary>
		/// Gibt die verwendete Schriftfarbe zurück
		/// </summary>
		protected virtual Color CurrentForeColorCheck
		{
			get
			{
				if(!Enabled)
					return SystemColors.ControlDark;

				if(VWItem.EditableState)
					return ForeColorCheckOn;

				return ForeColorChecking;
			}
		}
		#endregion

		#region User Methods
		/// <summary>
		/// Startet den Bearbeitungsmodus für das Optionenfeld.  
		/// </summary>
		/// <remarks>
		/// Diese Methode startet den Bearbeitungsmodus für die zugehörige Prozessvariable, falls die
		/// Eigenschaft <see cref="MelveLor.Forms.RadioButton.EditControl">EditControl</see> auf True gesetzt ist.
		/// </remarks>
		public void StartOptionGroupEdit()
		{
			if(m_bEditControl)
			{
				if(m_Item.EditState != EditStates.Editing)
				{
					m_Item.StartEdit();
				}
			}	
		}

		/// <summary>
		/// Beendet den Bearbeitungsprozess für die Prozessvariable und schreibt den Variablenwert. 
		/// </summary>
		/// <param name="transmitEditResult">Bestimmt ob der Bearbeitungswert nach Beendigung des Editierens als Sollwert (bei True) verwendet wird</param>
		public void StopOptionGroupEdit(bool transmitEditResult)
		{
			if(m_Item.EditState == EditStates.Editing)
			{
				m_Item.StopEdit(transmitEditResult);
				Invalidate();
			}
		}

		/// <summary>
		/// Setzt den Editierzustand der Prozessvariablen zurück
		/// </summary>
		public virtual void ResetState()
		{
			// This clears only the displayed state. No edit is started or stopped.
			m_Item.EditableState = false;

			Invalidate();
		}
		#endregion

		#region Internal Properties
		[BrowsableAttribute(false)]
		[DescriptionAttribute("Intern verwendete Eigenschaft")]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public bool Editable
		{
			get { return m_bEditControl; }
			// This writes the flag directly and, unlike EditControl, does not forward it to the
			// option group.
			set { m_bEditControl = value; }
		}

		/// <summary>
		/// Gibt den aktuellen Status des Optionsfeldes zurück
		/// </summary>
		/// <value>
		/// Der aktuelle logische Zustand der angeschlossenen Variable
		/// </value>
		/// <remarks>
		/// Diese Eigenschaft enthält den aktuellen logischen Zustand der optischen Anzeige.
		/// </remarks>
		[DescriptionAttribute("Gibt den aktuellen Status des Optionsfeldes zurück")]
		[BrowsableAttribute(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public bool CurrentState
		{
			get { return VWItem.EditableState; }
		}

		/// <summary>
		/// Gibt den Container des Steuerelementes zurück
		/// </summary>
		/// <value>Eine <see cref="System.Windows.Forms.Control"/>-Referenz, die den Container repräsentiert</value>
		/// <remarks>
		/// Diese Eigenschaft läßt sich bei der Generierung von Benutzermeldungen verwenden.
		/// </remarks>
		[DescriptionAttribute("Gibt den Container des Steuerelementes zurück")]
		[BrowsableAttribute(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.Control ParentForm
		{
			get
			{ return ParentOwner; }
		}
		#endregion

		#region Event triggering methods
		/// <summary>
		/// Verarbeitet das Ereignis VerifyEditValue
		/// </summary>
		protected override void OnVerifyEditValue(object sender, VerifyDigitalEditValueEventArgs e)	
		{
			if(VerifyEditValue != null)
				VerifyEditValue(this, e);
		}

		/// <summary>
		/// Verarbeitet das Ereignis EditStateChange
		/// </summary>
		protected override void OnEditStateChange(object sender, EditStateChangeEventArgs e)
		{
			Invalidate();

			if(EditStateChange != null)
				EditStateChange(this, e);
		}

		/// <summary>
		/// Verarbeitet das Ereignis Change für den Prozessvariablenkern
		/// </summary>
		protected override void OnChange(object sender, DigitalChangeEventArgs e)
		{
			base.OnChange(sender, e);

			// Only changes that come from editing raise ChangedByEditing. All other sources raise
			// only the base Change.
			if(e.Source == ChangeSources.ValueProperty || e.Source == ChangeSources.StopEdit)
				OnChangedByEditing(this, e);
		}

		/// <summary>
		/// Verarbeitet das Ereignis ChangedByEditing
		/// </summary>
		protected virtual void OnChangedByEditing(object sender, DigitalChangeEventArgs e)
		{
			if(ChangedByEditing != null)
				ChangedByEditing(this, e);
		}

		/// <summary>
		/// Verarbeitet das Ereignis Change für den Variablenüberwachungsmechanismus
		/// </summary>
		protected virtual void OnChangeMonitor(object sender, DigitalChangeEventArgs e)
		{
			Invalidate();

			if(ChangeMonitor != null)
				ChangeMonitor(this, e);
		}

		/// <summary>
		/// Verarbeitet das Ereignis ViewChanged
		/// </summary>
		protected virtual void OnViewChanged(object sender, EventArgs e) 
		{
			if(!m_bLoading)
				Invalidate();
		}
		#endregion

		#region Methods of IOptionGroupMember
		/// <summary>
		/// Startet den Editierprozeß
		/// </summary>
		public void StartEdit()
		{
			// This only starts an edit when edit-copy mode is on and no edit is already running.
			// The group is told only in that case, so repeated calls do not start the group again.
			if(m_bEditControl)
				if(m_Item.EditState != EditStates.Editing)
				{
					m_Item.StartEdit();
					m_OptionGroup.StartEdit();
				}
		}

		/// <summary>
		/// Stoppt den Editierprozeß
		/// </summary>
		/// <param name="transmitEditResult">
		/// Bestimmt, ob das Ergebnis des Editierprozesses als neuer Sollwert gesetzt werden soll</param>
		public void StopEdit(bool transmitEditResult)
		{
			// The group is stopped only if this item was actually editing, so a second StopEdit
			// call does nothing.
			if(m_Item.EditState == EditStates.Editing)
			{
				m_Item.StopEdit(transmitEditResult);
				m_OptionGroup.StopEdit(transmitEditResult);
				Invalidate();
			}
		}
		#endregion

		/// <summary>
		/// Gibt die Eventagenten zurück, die von diesem Steuerelement unterstützt werden
		/// </summary>
		public override Type[] GetSupportedEventAgents()
		{
			return new Type[]{typeof(InputControlEventAgent), typeof(DigitalItemEventAgent)};
		}

		/// <summary>
		/// Gibt den Namen des standardmäßigen Ereignisobjektes dieses Steuerelementes zurück
		/// </summary>
		/// <returns>Der Name des Standardereignisses</returns>
		public override string GetDefaultEvent()
		{
			return "Change";
		}

		/// <summary>
		/// Besorgt dieses Control für den Variablenkern
		/// </summary>
		public override void AttachItems()
		{
			base.AttachItems();

			// The item is attached only when it is not already attached, so calling this twice
			// does not attach it twice.
			if(!m_Item.IsAttached)
				AttachItem();
		}

		/// <summary>
		/// Löst dieses Control vom Variablenkern
		/// </summary>
		public override void DetachItems()
		{
			base.DetachItems();

			// The item is detached only when it is attached.
			if(m_Item.IsAttached)
				DetachItem();
		}
	}
}
