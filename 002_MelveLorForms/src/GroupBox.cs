/*
 * Draws a container control with a border and a caption whose text and font can follow language
 * switching. Each paint recomputes two rectangles: the caption rectangle, and the background
 * rectangle handed to the border drawer. The caption goes on the border line for the Single and
 * GroupBox styles and inside the border for all other styles, placed according to TextAlign.
 * Property setters and change events only set m_bRecalculate and call Invalidate, so all layout
 * work happens in OnPaint. The localized text's change event is hooked in OnEndInit, and a font
 * class, when set, overrides Font at the end of initialization and after each language switch.
 */
namespace MelveLor.Forms
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using MelveLor.Forms.Internals;
  using MelveLor.LanguageSwitching;

  [Description("Steuerelement, das einen Gruppenfeld darstellt")]
  [Designer("MelveLor.Forms.Design.GroupBoxDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
  public class GroupBox : MelveLor.Forms.Internals.ContainerControlBase
  {
    /// <summary>
    /// Created in InitializeComponent and disposed in Dispose only when disposing is true.
    /// </summary>
    private System.ComponentModel.Container components;

    /// <summary>
    /// Border settings; its ViewChanged event forces a new layout, and DrawBorder receives
    /// m_rcBackground by reference.
    /// </summary>
    private ControlBorder m_Border = new ControlBorder();
    /// <summary>
    /// Caption rectangle in client coordinates, measured and placed by CalculateTextRegion and then
    /// filled and drawn by DrawText.
    /// </summary>
    private Rectangle m_rcText   = new Rectangle(0,0,0,0);
    /// <summary>
    /// Area handed to the border; it is reset to the full client area at each paint and may then be
    /// moved down or shortened so the border line runs through the caption's middle.
    /// </summary>
    private Rectangle m_rcBackground = new Rectangle(0,0,0,0);
    /// <summary>
    /// True when the caption layout must be recomputed on the next paint.
    /// </summary>
    private bool m_bRecalculate = true;
    private ContentAlign m_TextPosition = ContentAlign.TopLeft;
    /// <summary>
    /// Source of the shown text; its DisplayText, not the raw Text, is measured and drawn.
    /// </summary>
    private LocalizedText m_Text = new LocalizedText();
    /// <summary>
    /// Holds the font class name; when it is non-empty, UpdateFont replaces Font with the font it
    /// resolves.
    /// </summary>
    private LocalizedFont m_LocalizedFont = new LocalizedFont();

    public GroupBox()
    {
      // UserPaint, AllPaintingInWmPaint and DoubleBuffer together make OnPaint draw everything
      // into an off-screen buffer without a separate background erase, and ResizeRedraw repaints
      // on every size change.
      SetStyle(ControlStyles.UserPaint, true);
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      SetStyle(ControlStyles.DoubleBuffer, true);
      SetStyle(ControlStyles.ResizeRedraw, true);
      SetStyle(ControlStyles.Selectable, true);
      SetStyle(ControlStyles.SupportsTransparentBackColor, true);
      InitializeComponent();
      // Tells the border which control type it belongs to before any drawing happens.
      m_Border._parent = ControlBorder.RaldeRenControlType.GroupBox;
      m_Border.ViewChanged += new EventHandler(Border_ViewChanged);
    }

    protected override void Dispose(bool disposing)
    {
      // The text handler is removed and the localized text disposed whatever the value of
      // disposing.
      m_Text.TextChange -= new TextChangeHandler(Text_TextChange);
      m_Text.Dispose();

      if ( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    protected override void OnBeginInit()
    {
        base.OnBeginInit();
    }

    protected override void OnEndInit()
    {
        // m_bInitialized is still false here between BeginInit and the end of EndInit; FontClass
        // skipped UpdateFont while loading, so the font class is resolved now.
        if (!m_bInitialized)
        {
         UpdateFont();
		 base.OnEndInit();
		}

      // Removing before adding keeps exactly one subscription even when EndInit runs more than
      // once.
      m_Text.TextChange -= new TextChangeHandler(Text_TextChange);
      m_Text.TextChange += new TextChangeHandler(Text_TextChange);
    }


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

    protected override void OnPaint(PaintEventArgs pe)
    {
      Graphics g = pe.Graphics;
      Rectangle CtrlArea = new Rectangle(0, 0, Width, Height);
      // Every paint starts again from the whole client area, because CalculateOnBorderLine shifts
      // and shrinks m_rcBackground.
      m_rcBackground = CtrlArea;

      // For border-line styles the caption is placed before the border is drawn, because placing
      // it lowers the top of m_rcBackground by half the caption height and the border must be
      // drawn along that lowered edge.
      if(m_bRecalculate)
      {
        switch (m_Border.Style)
        {
            case BorderStyle.Single:
            case BorderStyle.GroupBox:
                {
                    CalculateTextRegion(g);
                    break;
                }
        }
      }

      m_Border.DrawBorder(g, ref m_rcBackground);

      // For other styles the flag is still set at this point, so the caption is placed after
      // DrawBorder, inside whatever rectangle DrawBorder left behind.
      if (m_bRecalculate)
        CalculateTextRegion(g);

      // An empty display text skips the caption, including its background fill.
      if (m_Text.DisplayText != "")
        DrawText(g);

       // Set back to true, so every later paint computes the layout again.
       m_bRecalculate = true ;
       base.OnPaint (pe);
    }

    /// <summary>
    /// Measures the caption in the current Font from the background's top-left corner, then lets
    /// the border style choose the placement. The width is truncated and increased by 1, plus 2
    /// more in design mode; for example, a measured 47.6 x 15.3 gives 48 x 15, or 50 x 15 in the
    /// designer.
    /// </summary>
    private void CalculateTextRegion(Graphics g)
    {
      SizeF sizeText = new SizeF();
      sizeText = g.MeasureString(m_Text.DisplayText, Font);
      m_rcText.X = m_rcBackground.X;
      m_rcText.Y = m_rcBackground.Y;
      m_rcText.Width  = (int) sizeText.Width + 1;

      if ( this.DesignMode)
          m_rcText.Width += 2;

      m_rcText.Height  = (int) sizeText.Height;

      switch (m_Border.Style)
      {
        case BorderStyle.Single:
        case BorderStyle.GroupBox:
        {
          CalculateOnBorderLine(g);
          m_bRecalculate = false; 
          return;
        }
        default :
        {
          CalculateInsideBorder(g);
          m_bRecalculate = false; 
          return;
        }
      }
    }

    /// <summary>
    /// Places the caption inside the background, taking X from TextAlign's column and Y from its
    /// row. With a background 200 wide at X 0 and a caption 50 wide, left gives X 0, right X 150
    /// and center X 75. Bottom rows use the background height without its Y, so Y becomes that
    /// height minus the caption height.
    /// </summary>
    private void CalculateInsideBorder(Graphics g)
    {
      switch(m_TextPosition)
      {
        case ContentAlign.TopLeft :
        case ContentAlign.MiddleLeft :
        case ContentAlign.BottomLeft :
          m_rcText.X = m_rcBackground.X;
          break;

        case ContentAlign.TopRight :
        case ContentAlign.MiddleRight :
        case ContentAlign.BottomRight :
          m_rcText.X = m_rcBackground.X + (m_rcBackground.Width - m_rcText.Width);
          break;

        case ContentAlign.TopCenter :
        case ContentAlign.MiddleCenter :
        case ContentAlign.BottomCenter :
          m_rcText.X = m_rcBackground.X + (m_rcBackground.Width/2 - m_rcText.Width/2);
          break;

        default :
          m_rcText.X = m_rcBackground.X;
          break;
      } // switch

      switch(m_TextPosition)
      {
        case ContentAlign.TopLeft :
        case ContentAlign.TopCenter :
        case ContentAlign.TopRight :
          m_rcText.Y = m_rcBackground.Y;
          break;

        case ContentAlign.MiddleLeft :
        case ContentAlign.MiddleCenter :
        case ContentAlign.MiddleRight :
          m_rcText.Y = m_rcBackground.Y + m_rcBackground.Height/2 - m_rcText.Height/2;
          break;

        case ContentAlign.BottomLeft :
        case ContentAlign.BottomCenter :
        case ContentAlign.BottomRight :
          m_rcText.Y = m_rcBackground.Height - m_rcText.Height;
          break;

        default :
          m_rcText.Y = m_rcBackground.Y;
          break;
      } // switch

      // Clips the caption at the right edge: X 170 with width 50 against a background 200 wide
      // gives width 31.
      if ( m_rcText.X + m_rcText.Width >= m_rcBackground.Width )
        m_rcText.Width = m_rcBackground.Width - m_rcText.X + 1;
    }

    /// <summary>
    /// Places the caption on the top or bottom border line, indented from the left edge by the
    /// border's computed width plus 10 pixels, and moves the background edge to the caption's
    /// vertical middle.
    /// </summary>
    private void CalculateOnBorderLine(Graphics g)
    {
      // always intend from left border
      switch(m_TextPosition)
      {
        case ContentAlign.TopLeft :
        case ContentAlign.MiddleLeft :
        case ContentAlign.BottomLeft :
          m_rcText.X = m_rcBackground.X + m_Border.CalculatedWidth + 10;
          break;

        case ContentAlign.TopRight :
        case ContentAlign.MiddleRight :
        case ContentAlign.BottomRight :
          // When the caption is at least as wide as the background, right and center alignment
          // fall back to the left indent.
          if (m_rcBackground.Width - m_rcText.Width <= 0)
            m_rcText.X = m_rcBackground.X + m_Border.CalculatedWidth + 10;
          else
            m_rcText.X = m_rcBackground.X + (m_rcBackground.Width - m_rcText.Width) - 5;
          break;

        case ContentAlign.TopCenter :
        case ContentAlign.MiddleCenter :
        case ContentAlign.BottomCenter :
          if (m_rcBackground.Width - m_rcText.Width <= 0)
            m_rcText.X = m_rcBackground.X + m_Border.CalculatedWidth + 10;
          else
            m_rcText.X = m_rcBackground.X +  (m_rcBackground.Width/2 - m_rcText.Width/2) + 10;
          break;

        default :
          m_rcText.X = m_rcBackground.X + m_Border.CalculatedWidth + 10;
          break;
      } // switch

      // Keeps a 10 pixel gap to the right edge: X 160 with width 60 against a background 200 wide
      // gives width 30.
      if ( m_rcText.X + m_rcText.Width >= m_rcBackground.Width )
        m_rcText.Width = m_rcBackground.Width - m_rcText.X - 10;

      // Half the caption height by integer division; for example, a caption 15 high gives 7.
      int NewHigth = m_rcText.Height/2;
      switch(m_TextPosition)
      {
        case ContentAlign.TopLeft :
        case ContentAlign.TopCenter :
        case ContentAlign.TopRight :
        {
          // Top rows start the background NewHigth lower so the top border line crosses the
          // caption, while the caption keeps the original top. With a caption 15 high, the
          // background starts at Y 7 and the caption at Y 0.
          m_rcBackground.Y += NewHigth;
          m_rcBackground.Height -= NewHigth;
          m_rcText.Y = m_rcBackground.Y - NewHigth;
          break;
        }

        case ContentAlign.MiddleLeft :
        case ContentAlign.MiddleCenter :
        case ContentAlign.MiddleRight :
          // Middle rows leave the background unchanged and center the caption vertically on it.
          m_rcText.Y = m_rcBackground.Y + m_rcBackground.Height/2 - NewHigth;
          break;

        case ContentAlign.BottomLeft :
        case ContentAlign.BottomCenter :
        case ContentAlign.BottomRight :
        {
          // Bottom rows shorten the background by NewHigth and position the caption so that its
          // middle lies on the new bottom edge.
          m_rcBackground.Height -= NewHigth;
          m_rcText.Y = m_rcBackground.Height - m_rcText.Height + NewHigth;
          break;
        }
        default :
        {
          m_rcBackground.Y += NewHigth;
          m_rcBackground.Height -= NewHigth;
          m_rcText.Y = m_rcBackground.Y - NewHigth;
          break;
        }
      } // switch
    } // CalculateOnBorderLine

    private void DrawBackground(Graphics g,  Rectangle m_rcBackground)
    {
      SolidBrush brush = new SolidBrush(this.BackColor);
      g.FillRectangle (brush, 0, 0, m_rcBackground.Width, m_rcBackground.Height);
      brush.Dispose();
    }

    /// <summary>
    /// Fills the caption rectangle with BackColor first, which hides the border line behind the
    /// text, then draws the text centered within that rectangle.
    /// </summary>
    private void DrawText(Graphics g)
    {
      SolidBrush solidbrush;
      solidbrush = new SolidBrush(this.BackColor);
      g.FillRectangle (solidbrush, m_rcText);
      solidbrush.Color = this.ForeColor;
      CtrlPaint.DrawText(g, this.m_Text.DisplayText, Font, ForeColor, m_rcText, HorizontalAlignment.Center);
      solidbrush.Dispose();
    }

    [Description("Umrandung des Steuerelementes")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Category ("Appearance")]
    public ControlBorder Border
    {
      get {return m_Border;}
    }

    /// <summary>
    /// The designer writes the Border content only when Color1, Color2, Color3, Style or Width
    /// differs from the value on a new ControlBorder.
    /// </summary>
    private bool ShouldSerializeBorder()
    {
      ControlBorder Border = new ControlBorder();

      if (m_Border.Color1 == Border.Color1 && m_Border.Color2 == Border.Color2 &&
        m_Border.Color3 == Border.Color3 && m_Border.Style == Border.Style && 
        m_Border.Width == Border.Width)
      {
        return false;
      }
      return true;
    }

    [Description("Legt fest, wo der in der 'Text'-Eigenschaft angegebene Text im Steuerelement platziert wird")]
    [DefaultValue(ContentAlign.TopLeft)]
    [Category ("Appearance")]
    public ContentAlign TextAlign
    {
      get { return m_TextPosition; }
      set
      {
        m_TextPosition = value;
        // A new alignment forces a new layout on the next paint.
        m_bRecalculate = true;
        Invalidate();
      }
    }

    private bool ShouldSerializeTextAlign()
    {
      // TopLeft matches DefaultValue and is therefore not written.
      if (m_TextPosition == ContentAlign.TopLeft)
        return false;
      return true;
    }

    // No DefaultValueAttribute because Font does not work correctly with it. An empty Font, 
    // which contains no properties, will not be persisted

    public override System.Drawing.Font Font 
    { 
      get
      {
        return base.Font;
      }
      set
      {
        base.Font =value ;
      }
    }

    /// <summary>
    /// Calls Control's non-public ShouldSerializeFont on this instance through reflection. The font
    /// is written only if that check is true and no font class is set, so a font that comes from a
    /// font class is not stored as a fixed font.
    /// </summary>
    private bool ShouldSerializeFont()
    {
      Control ctrl = this;
      bool bIsDefault = (bool) System.Reflection.Assembly.GetAssembly(typeof(Control)).GetType (
                                   "System.Windows.Forms.Control").InvokeMember( "ShouldSerializeFont",
                                   System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.NonPublic | 
                                   System.Reflection.BindingFlags.Instance, null,
                                   ctrl, null);
                                
      return bIsDefault && String.IsNullOrEmpty(m_LocalizedFont.FontClass);
    }

    [Description("Legt den Bezug zu einer Fontklasse aus der Sprachumschaltung fest")]
    [Category ("Appearance")]
    [EditorAttribute("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
    [DefaultValue("")]
    public string FontClass
    {
      get { return m_LocalizedFont.FontClass; }
      set
      {
        m_LocalizedFont.FontClass = value;
        // While loading, resolving the font class waits for OnEndInit.
        if ( !m_bLoading ) UpdateFont();
        Invalidate () ;
      }
    }

    /// <summary>
    /// Replaces Font only when a font class is named and resolves to a font; assigning Font raises
    /// OnFontChanged, which triggers a new layout.
    /// </summary>
    private void UpdateFont()
    {
      if(!String.IsNullOrEmpty(m_LocalizedFont.FontClass))
      {
				Font font = m_LocalizedFont.GetFont();
				if (font != null)
					Font = font;
      }
    }

    [Category ("Appearance")]
    [Description("Legt den auf dem Steuerelement angezeigten sprach-/variablengesteuerten Text fest oder gibt ihn zurück")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public LocalizedText LocalizedText
    {
      get {return m_Text;}
    }

    [Description("Legt den auf dem Steuerelement angezeigten Text fest oder gibt ihn zurück")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string Text
    {
      // Returns the display text, which can differ from the value last set.
      get
      {
        return m_Text.DisplayText;
      }
      // base.Text is updated last so OnTextChanged runs and the caption is laid out again.
      set
      {
        m_Text.Text = value  ;
        Invalidate () ;
		base.Text = m_Text.Text;
      }
    }

    /// <summary>
    /// Color changes only repaint, while font, size and text changes also set m_bRecalculate
    /// because they change the caption's size or position.
    /// </summary>
    protected override void OnBackColorChanged(EventArgs e)
    {
      Invalidate () ;
      base.OnBackColorChanged (e);
    }

    protected override void OnFontChanged(EventArgs e)
    {
      m_bRecalculate = true;
      Invalidate();
      base.OnFontChanged (e);
    }

    protected override void OnForeColorChanged(EventArgs e)
    {
      Invalidate () ;
      base.OnForeColorChanged (e);
    }

    protected override void OnResize(EventArgs e)
    {
      m_bRecalculate = true;
      Invalidate () ;
      base.OnResize (e);
    }

    protected override void OnTextChanged(EventArgs e)
    {
      m_bRecalculate = true;
      Invalidate () ;
      base.OnTextChanged (e);
    }

    private void Border_ViewChanged(object sender, EventArgs e)
    {
      m_bRecalculate = true;
      Invalidate ();
    }

    /// <summary>
    /// After a language switch the font class is resolved again before the new layout, so the font
    /// follows the new language.
    /// </summary>
    private void Text_TextChange(object sender, TextChangeEventArgs e)
    {
      if(e.Cause == TextChangedBy.LanguageSwitching)
        UpdateFont();
      m_bRecalculate = true;
      Invalidate () ;
    }
  }
}
