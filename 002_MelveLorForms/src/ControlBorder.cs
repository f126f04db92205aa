using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms
{
	/// <summary>
	/// Stellt die Darstellung einer Umrandung zur Verfügung
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ControlBorder
	{
		/// <summary>
		/// Wird ausgelöst, wenn sich die Umrandungsdarstellung ändert
		/// </summary>
		[Description("Wird ausgelöst, wenn sich die Umrandungsdarstellung durch die Änderung einer Eigenschaft geändert hat")]
		public event System.EventHandler ViewChanged;

		/// <summary>
		/// Eigenschaftsvariable für Eigenschaft Style
		/// </summary>
		BorderStyle m_eStyle = BorderStyle.Lowered;
		/// <summary>
		/// Eigenschaftsvariable für Eigenschaft Width
		/// </summary>
		int m_nWidth = 2;
		/// <summary>
		/// Eigenschaftsvariable für Eigenschaft Color1
		/// </summary>
		Color m_clr1 = SystemColors.ControlDark;
		/// <summary>
		/// Eigenschaftsvariable für Eigenschaft Color2
		/// </summary>
		Color m_clr2 = SystemColors.ControlLight;
		/// <summary>
		/// Eigenschaftsvariable für Eigenschaft Color3
		/// </summary>
		Color m_clr3 = SystemColors.Control;


		/// <summary>
		/// Eigenschaftsvariable für das besitzende Objekt
		/// </summary>
		internal RaldeRenControlType _parent=RaldeRenControlType.Button;

		/// <summary>
		/// Initialisiert eine neue Instanz von ControlBorder
		/// </summary>
		public ControlBorder()
		{
		}

		/// <summary>
		/// Gibt eine Zeichenfolge zurück, die das aktuelle Objekt darstellt
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The text is only the style name, so the property grid shows e.g. "Lowered" for the
			// collapsed border object.
			return m_eStyle.ToString();
		}

		/// <summary>
		/// Festlegung des generellen Aussehens der Umrandung
		/// </summary>
		[DefaultValue(BorderStyle.Lowered), Description("Festlegung des generellen Aussehens der Umrandung")]
		public BorderStyle Style
		{
			get{return m_eStyle;}
			set
			{
				m_eStyle = value;
				FireViewChanged();
			}
		}
		
		/// <summary>
		/// Abmessung, die in Abhängigkeit von der 'Style'-Eigenschaft die Breite der Umrandung festlegt
		/// </summary>
		[DefaultValue(2), Description("Abmessung, die in Abhängigkeit von der 'Style'-Eigenschaft die Breite der Umrandung festlegt")]
		public int Width
		{
			get{return m_nWidth;}
			set
			{
				m_nWidth = value;
				FireViewChanged();
			}
		}

		/// <summary>
		/// Berechnete Umrandungsbreite
		/// </summary>
		[Browsable(false)]
		public int CalculatedWidth
		{
			get
			{
				// Must stay in step with the inset applied by DrawBorder for each style; layout
				// code that reserves CalculatedWidth otherwise clips or overlaps the content.
				// Example: Frame with Width 2 gives 6.
				switch (m_eStyle)
				{
				case BorderStyle.None:			return 0;
				case BorderStyle.Single:		return 1;
				case BorderStyle.Lowered:		return 2;
				case BorderStyle.ButtonUp:		return 2;
				case BorderStyle.ButtonDown:	return 2;
				// Only the UserDef, UserDefSingle, Raised and Frame styles depend on Width; the
				// others have a fixed thickness.
				case BorderStyle.UserDef:		return m_nWidth;
				case BorderStyle.UserDefSingle:	return m_nWidth + 1;
				// Raised adds 3 to Width: two pixels of button-up outline plus one innermost line
				// in Color1, e.g. Width 2 gives 5.
				case BorderStyle.Raised:		return m_nWidth + 3;
				// Frame adds 4 to Width: two pixels of button-up outline outside and two pixels of
				// lowered border inside.
				case BorderStyle.Frame:			return m_nWidth + 4;
				case BorderStyle.GroupBox:		return 2;
				}
				// Reached only for an enum value with no case, which is then treated as no border.
				return 0;
			}
		}

		/// <summary>
		/// Erster Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt
		/// </summary>
		[DefaultValue(typeof(System.Drawing.Color), "ControlDark")]
		[Description("Erster Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public Color Color1
		{
			get{return m_clr1;}
			set
			{
				m_clr1 = value;
				FireViewChanged();
			}
		}
	
		/// <summary>
		/// Zweiter Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt
		/// </summary>
		[DefaultValue(typeof(System.Drawing.Color), "ControlLight")]
		[Description("Zweiter Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		public Color Color2
		{
			get{return m_clr2;}
			set
			{
				m_clr2 = value;
				FireViewChanged();
			}
		}
	
		/// <summary>
		/// Dritter Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt
		/// </summary>
		[Description("Dritter Farbwert, der in Abhängigkeit von der 'Style'-Eigenschaft eine Farbe in der Umrandung festlegt")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue(typeof(System.Drawing.Color), "Control")]
		public Color Color3
		{
			get{return m_clr3;}
			set
			{
				m_clr3 = value;
				FireViewChanged();
			}
		}

		/// <summary>
		/// Zeichnet die Umrandung innerhalb des zur Verfügung gestellten Rechtecks
		/// </summary>
		/// <param name="g">Zeichenoberfläche</param>
		/// <param name="rcBounds">Rechteck in dem Umrandung gezeichnet werden kann</param>
		public void DrawBorder(System.Drawing.Graphics g, ref System.Drawing.Rectangle rcBounds)
		{
			DrawBorder(g, ref rcBounds, true);
		}

      
       /// <summary>
       /// Draws with the visual style renderers instead of the Style property, choosing the look by
       /// the owning control type; the rectangle is never shrunk here.
       /// </summary>
       public void DrawXPStyleBorder(System.Drawing.Graphics g, System.Drawing.Rectangle rect)
       {
           switch (_parent)
           {
               case RaldeRenControlType.VarIn:
               case RaldeRenControlType.VarOut:
               case RaldeRenControlType.Label:
               case RaldeRenControlType.TextRegion:
               case RaldeRenControlType.ListBox:
               case RaldeRenControlType.ComboBox:
                   TextBoxRenderer.DrawTextBox(g, rect, TextBoxState.Normal);
                   break;
               case RaldeRenControlType.GroupBox:
                   GroupBoxRenderer.DrawGroupBox(g, rect, GroupBoxState.Normal);
                   break;
               case RaldeRenControlType.RadioButton:
                   // Radio button and check box glyphs are drawn at their own size from the top
                   // left corner, so only the rectangle's origin is used.
                   RadioButtonRenderer.DrawRadioButton(g, new Point(rect.X, rect.Y), RadioButtonState.UncheckedNormal);
                   break;
               case RaldeRenControlType.CheckBox:
                   CheckBoxRenderer.DrawCheckBox(g, new Point(rect.X, rect.Y), CheckBoxState.UncheckedNormal);
                   break;
               case RaldeRenControlType.Bar:
               case RaldeRenControlType.Meter:
                   TextBoxRenderer.DrawTextBox(g, rect, TextBoxState.Normal);
                   break;
               // Covers Button and any other type without a case, including ListView.
               default:
                   ButtonRenderer.DrawButton(g, rect, PushButtonState.Normal);
                   break;
           }
       }

	
		/// <summary>
		/// Zeichnet die Umrandung innerhalb des zur Verfügung gestellten Rechtecks
		/// </summary>
		/// <param name="g">Zeichenoberfläche</param>
		/// <param name="rcBounds">Rechteck in dem Umrandung gezeichnet werden kann</param>
		/// <param name="bInflate"><b>True</b>, wenn das zur Verfügung gestellte Rechteck an
		/// um die Breite der Umrandung verkleinert werden soll, <b>False</b> sonst.</param>
		public void DrawBorder(System.Drawing.Graphics g, ref System.Drawing.Rectangle rcBounds, bool bInflate)
		{  
			// With bInflate true, rcBounds leaves this method shrunk on every side by the same
			// amount CalculatedWidth returns for the style.
			switch (m_eStyle)
			{
			case BorderStyle.None:
				return;
			case BorderStyle.Single:
				// Width-1 and Height-1 keep the one-pixel pen inside the rectangle, because
				// DrawRectangle paints its right and bottom edges at X+Width and Y+Height.
				g.DrawRectangle(System.Drawing.Pens.Black, rcBounds.Left, rcBounds.Top, rcBounds.Width-1, rcBounds.Height-1);
				if (bInflate)
					rcBounds.Inflate(-1,-1);
				break;
			case BorderStyle.Lowered:
				CtrlPaint.DrawLoweredBorder(g, ref rcBounds, bInflate);
				break;
			case BorderStyle.ButtonUp:
				CtrlPaint.DrawButtonUpBorder(g, ref rcBounds, bInflate);
				break;
			case BorderStyle.ButtonDown:
				CtrlPaint.DrawButtonDownBorder(g, ref rcBounds, bInflate);
				break;
			case BorderStyle.UserDef:
				DrawUserDefBorder(g, rcBounds);
				if (bInflate)
					rcBounds.Inflate(-m_nWidth, -m_nWidth);
				break;
			case BorderStyle.UserDefSingle:
				// A copy is drawn into, so rcBounds itself is shrunk only by the combined amount
				// below.
				System.Drawing.Rectangle rectangle = rcBounds;
				System.Drawing.Pen penUserDefSingle = new System.Drawing.Pen(m_clr3);
				g.DrawRectangle(penUserDefSingle, rectangle.Left, rectangle.Top, rectangle.Width-1, rectangle.Height-1);
				penUserDefSingle.Dispose();
				// The user-defined bevel goes inside the one-pixel Color3 line.
				rectangle.Inflate(-1,-1);
				DrawUserDefBorder(g, rectangle);
				if (bInflate)
					rcBounds.Inflate(-(m_nWidth+1), -(m_nWidth+1));
				break;
			case BorderStyle.Raised:
				// DrawRaisedBorder and DrawFrameBorder receive a copy; the inset applied here must
				// match what they consume.
				DrawRaisedBorder(g, rcBounds);
				if (bInflate)
					rcBounds.Inflate(-(m_nWidth+3), -(m_nWidth+3));
				break;
			case BorderStyle.Frame:
				DrawFrameBorder(g, rcBounds);
				if (bInflate)
					rcBounds.Inflate(-(m_nWidth+4), -(m_nWidth+4));
				break;
			case BorderStyle.GroupBox:
				DrawGroupBoxBorder(g, rcBounds);
				if (bInflate)
					rcBounds.Inflate(-2, -2);
				break;
			}
		}

		/// <summary>
		/// Zeichnet eine benutzerdefinierte Umrandung
		/// </summary>
		/// <param name="g">Zeichenoberfläche</param>
		/// <param name="rcBounds">Bereich in dem die Umrandung gezeichnet wird</param>
		private void DrawUserDefBorder(System.Drawing.Graphics g, System.Drawing.Rectangle rcBounds)
		{
			// obere und linke Kante in Color1,
			// untere und rechte Kante in Color2

			if (m_nWidth == 0)
				return;
			// nBorder is the bevel depth beyond the outer line; with Width 1 it is 0 and each
			// polygon collapses to a one-pixel line.
			int nBorder = m_nWidth-1;
			System.Drawing.Rectangle rcBorder = rcBounds;
			System.Drawing.Point[] polyPoints = new System.Drawing.Point[6];
			System.Drawing.Pen pen = new System.Drawing.Pen(Color1);
			System.Drawing.Brush brush = new System.Drawing.SolidBrush(Color1);

			// Top-left polygon: outer top and left edges, then back along the inner edge at depth
			// nBorder, stopping two pixels short of the right and bottom so the Color2 part owns
			// the corners.
			polyPoints[0].X = rcBorder.Left;
			polyPoints[0].Y = rcBorder.Bottom - 2;
			polyPoints[1].X = rcBorder.Left;
			polyPoints[1].Y = rcBorder.Top;
			polyPoints[2].X = rcBorder.Right - 2;
			polyPoints[2].Y = rcBorder.Top;
			polyPoints[3].X = rcBorder.Right - 2 - nBorder;
			polyPoints[3].Y = rcBorder.Top + nBorder;
			polyPoints[4].X = rcBorder.Left + nBorder;
			polyPoints[4].Y = rcBorder.Top + nBorder;
			polyPoints[5].X = rcBorder.Left + nBorder;
			polyPoints[5].Y = rcBorder.Bottom - 2 - nBorder;
			
			// Outlining as well as filling covers the polygon edge pixels that FillPolygon alone
			// leaves out.
			g.DrawPolygon(pen, polyPoints);
			g.FillPolygon(brush, polyPoints);
			pen.Dispose();
			brush.Dispose();

			pen = new System.Drawing.Pen(Color2);
			brush = new System.Drawing.SolidBrush(Color2);

			// Bottom-right polygon: outer bottom and right edges one pixel inside the rectangle,
			// and inner edges at depth nBorder.
			polyPoints[0].X = rcBorder.Left;
			polyPoints[0].Y = rcBorder.Bottom - 1;
			polyPoints[1].X = rcBorder.Right - 1;
			polyPoints[1].Y = rcBorder.Bottom - 1;
			polyPoints[2].X = rcBorder.Right - 1;
			polyPoints[2].Y = rcBorder.Top;
			polyPoints[3].X = rcBorder.Right - 1 - nBorder;
			polyPoints[3].Y = rcBorder.Top + nBorder;
			polyPoints[4].X = rcBorder.Right - 1 - nBorder;
			polyPoints[4].Y = rcBorder.Bottom - 1 - nBorder;
			polyPoints[5].X = rcBorder.Left + nBorder;
			polyPoints[5].Y = rcBorder.Bottom - 1 - nBorder;
			
			g.DrawPolygon(pen, polyPoints);
			g.FillPolygon(brush, polyPoints);
			pen.Dispose();
			brush.Dispose();
		}
	
		/// <summary>
		/// Zeichnet ein Rechteck, das erhaben (raised) aussieht
		/// </summary>
		/// <param name="g">Zeichenoberfläche</param>
		/// <param name="rcBounds">Grenzbereich des Rechtecks</param>
		private void DrawRaisedBorder(System.Drawing.Graphics g, System.Drawing.Rectangle rcBounds)
		{
			// äußere Linie
			CtrlPaint.DrawButtonUpBorder( g, ref rcBounds, true); 
			
			// Breite der Umrandung
			if (m_nWidth > 0)
			{
				// One one-pixel Color3 ring per unit of Width, each drawn one pixel further in.
				System.Drawing.Pen pen = new System.Drawing.Pen(m_clr3);
				// alle die horizontal und vertikal innen laufen sind Farbe 3
				for (int nBorderIdx=0; nBorderIdx < m_nWidth; nBorderIdx++)
				{
					g.DrawRectangle(pen, rcBounds.Left, rcBounds.Top, rcBounds.Width-1, rcBounds.Height-1);
					rcBounds.Inflate(-1, -1);
				}
				pen.Dispose();
			}

			// alle die horizontal und vertikal ganz innen laufen sind Farbe 1
			System.Drawing.Pen pen1 = new System.Drawing.Pen(Color1);
			// The innermost Color1 ring takes one more pixel, which is why Raised reports Width +
			// 3.
			g.DrawRectangle(pen1, rcBounds.Left, rcBounds.Top, rcBounds.Width-1, rcBounds.Height-1);
			rcBounds.Inflate(-1, -1);
			pen1.Dispose();
		}

		/// <summary>
		/// Zeichnet ein Rechteck, das wie ein Rahmen aussieht
		/// </summary>
		/// <param name="g">Zeichenoberfläche</param>
		/// <param name="rcBounds">Grenzbereich des Rechtecks</param>
		private void DrawFrameBorder(System.Drawing.Graphics g, System.Drawing.Rectangle rcBounds)
		{
			// äußere Linie
			CtrlPaint.DrawButtonUpBorder(g, ref rcBounds, true); 
			
			// Breite der Umrandung
			if (m_nWidth > 0)
			{
				System.Drawing.Pen pen = new System.Drawing.Pen(m_clr3);
				// alle die horizontal und vertikal innen laufen sind Farbe 3
				for (int nBorderIdx=0; nBorderIdx < m_nWidth; nBorderIdx++)
				{
					g.DrawRectangle(pen, rcBounds.Left, rcBounds.Top, rcBounds.Width-1, rcBounds.Height-1);
					rcBounds.Inflate(-1, -1);
				}
				pen.Dispose();
			}

			// The inner lowered border takes the last two pixels, giving Width + 4 in total for
			// Frame.
			CtrlPaint.DrawLoweredBorder(g, ref rcBounds, true);
		}

		/// <summary>
		/// Zeichnet ein Rechteck, das eingefasst aussieht
		/// </summary>
		/// <param name="g">Zeichenoberfläche</param>
		/// <param name="rcBounds">Grenzbereich des Rechtecks</param>
		private void DrawGroupBoxBorder(System.Drawing.Graphics g, System.Drawing.Rectangle rcBounds)
		{
			System.Drawing.Pen pen = new System.Drawing.Pen(SystemColors.ControlLightLight);
			// Einfassung innerhalb des zur Verfügung gestellten Rechtecks
			g.DrawRectangle(pen, rcBounds.Left+1, rcBounds.Top+1, rcBounds.Width-1, rcBounds.Height-1);
			pen.Color = SystemColors.ControlDark;
			g.DrawRectangle(pen, rcBounds.Left, rcBounds.Top, rcBounds.Width-2, rcBounds.Height-2);

			// Zwischenräume mit anderen Werten zeichnen.
			pen.Color = SystemColors.ControlLightLight;
			// Redraws the bottom and right edges in the light color so they stay inside the
			// rectangle bounds.
			g.DrawLine(pen, rcBounds.Left, rcBounds.Bottom-1, rcBounds.Right, rcBounds.Bottom-1);
			g.DrawLine(pen, rcBounds.Right-1, rcBounds.Bottom-1, rcBounds.Right-1, rcBounds.Top);
			pen.Dispose();
		}

		/// <summary>
		/// Feuert das Ereignis ViewChanged
		/// </summary>
		private void FireViewChanged()
		{
			// Raised on every property set, even when the value does not change.
			if (ViewChanged != null)
				ViewChanged(this, new System.EventArgs());
		}

        /// <summary>
        /// Gibt an, welches RaldeRen Control mit der Umrandung verbunden
        /// ist, um gezielt Informationen des Parents abfragen zu können.
        /// </summary>
        internal enum RaldeRenControlType
        {
            VarIn,
            VarOut,
            Label,
            TextRegion,
            ListView,
            ListBox,
            ComboBox,
            CheckBox,
            RadioButton,
            GroupBox,
            Bar,
            Meter,
            Button
        }

	}
}
