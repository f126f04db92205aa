/*
 * Implements an abstract Windows Forms button that tracks a pressed state and drives the editable
 * state of a bound digital process variable (`DigitalItem`) according to `SetMode`. Mouse,
 * Space/Return and a hot key (`KeyService`) all go through `ChangeDown`, which raises `Down`/`Up`,
 * and `HandleBit`, which writes the bit. Holding the button can repeat `Click` through a timer.
 * The displayed text comes from a `LocalizedStateText` whose state is switched whenever the
 * variable changes. Binding to the variable starts once, in `OnEndInit`, and is released in
 * `Dispose`.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;

using MelveLor.Forms;
using MelveLor.Forms.Internals;
using MelveLor.Services;
using MelveLor.LanguageSwitching;
using MelveLor.DataAccess;
using MelveLor.Internals.DataAccess;

namespace MelveLor.Forms.Internals
{
 [Designer("MelveLor.Forms.Design.ButtonBaseDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
 public abstract class ButtonBase : ControlBase, IEventAgentProvider
 {
  /// <summary>
  /// When true, pressing by mouse or key moves focus here; the setter also switches
  /// `ControlStyles.Selectable`.
  /// </summary>
  private bool m_bFocusOnClick = true;
  private ButtonStyle m_eButtonStyle = ButtonStyle.Standard;
  private ContentAlign m_ImageAlign = ContentAlign.MiddleCenter;
  private ContentAlign m_TextAlign = ContentAlign.MiddleCenter;
  
  /// <summary>
  /// Drives repeated clicks while the left button is held and `EventOnKeyRepeat` is on. Its
  /// interval is switched between the delay and repeat constants below.
  /// </summary>
  private Timer m_MouseRepeatTimer = new Timer();
  protected DigitalItem m_Item = new DigitalItem();
  protected KeyService m_Key = new KeyService();
  protected LocalizedStateText m_Text = new LocalizedStateText();
  protected LocalizedFont m_LocalizedFont = new LocalizedFont();

  protected bool m_bFocusRect = true; 
  private bool m_bGlobalHotKey = false; 
  private bool m_bEventOnKeyRepeat = false; 

  protected Color m_TransparentColor = Color.Black; 

  private bool m_bAutoSize = false; 
  private Image m_Image = null; 
  private Image m_ImageDisabled = null; 
  private bool m_bUseMnemonic = false; 

  /// <summary>
  /// Visual pressed state, changed only through `ChangeDown` (or cleared directly when the control
  /// is disabled).
  /// </summary>
  protected bool m_bDown;
  /// <summary>
  /// Chooses how `HandleBit` writes the variable. In `KeyMode` the bit follows press and release;
  /// the other modes act once per click or key release.
  /// </summary>
  protected SetMode m_eSetMode;
  /// <summary>
  /// Mirrors focus; the hot key handlers accept keys while it is set, even if `GlobalHotKey` is
  /// off.
  /// </summary>
  protected bool m_bFocus;

  /// <summary>
  /// First tick after a press only switches to the repeat interval. Repeats therefore start about
  /// 250 + 42 = 292 ms after the press, then come every 42 ms.
  /// </summary>
  private const int MOUSE_REPEAT_DELAY = 250;
  private const int MOUSE_REPEAT_INTERVAL = 42;

  public ButtonBase()
  {
   // Update bitmap automatically if control needs an update:
   // - size changed
   // - text changed
   // - background image changed
   // - focus changed
   SetStyle(ControlStyles.UserPaint, true);
   SetStyle(ControlStyles.AllPaintingInWmPaint, true);

   SetStyle(ControlStyles.ResizeRedraw, true);

   // Avoid MouseDoubleClick:
   // it is not possible to get double clicks repeated
   SetStyle(ControlStyles.StandardDoubleClick, false);

   // support transparency
   SetStyle(ControlStyles.SupportsTransparentBackColor, true);

   // Flicker-free painting
   // May not be necessary in MOPs,
   // but it doesn't hurt to include the style by default.
   SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
 
   m_Text.StateTextChange += new StateTextChangeHandler(OnTextChange);

   // The 100 ms set here is always replaced by `MOUSE_REPEAT_DELAY` before the timer is enabled in
   // `OnMouseDown`.
   m_MouseRepeatTimer.Enabled = false;
   m_MouseRepeatTimer.Interval = 100;
   m_MouseRepeatTimer.Tick += new EventHandler(MouseRepeatTimer_Tick);
  }

  protected override void Dispose(bool disposing)
  {
   // Detaches the handlers from the variable, resets a held `KeyMode` bit, and then disposes the
   // item.
   DisposeItem();

   m_Key.Dispose();

   // Removing the handler with a new delegate works because delegate equality compares target and
   // method.
   m_MouseRepeatTimer.Tick -= new EventHandler(MouseRepeatTimer_Tick);
   m_MouseRepeatTimer.Enabled = false;
   m_MouseRepeatTimer.Dispose();

   m_Text.StateTextChange -= new StateTextChangeHandler(OnTextChange);
   m_Text.Dispose();

   base.Dispose(disposing);
  }

  protected override void OnBeginInit()
  {
   base.OnBeginInit();
  }

  protected override void OnEndInit()
  {
   // Guarded so that binding, font loading and mnemonic translation run only once, even if
   // `EndInit` is repeated.
   if (!m_bInitialized)
   {
    base.OnEndInit();

    // Font and mnemonic work is deferred to this point because the `FontClass` and `UseMnemonic`
    // setters skip it while `m_bLoading` is set.
    AttachItemLogic();

    UpdateFont();

    TranslateMnemonicKeyCode();
   }
  }

  private void AttachItemLogic()
  {
   Form form = FindForm();
   // A form implementing `IVariableActivator` can postpone binding. The item is attached here only
   // if its mode is `ActivateOnLoad` or the form is already visible; any other form attaches at
   // once.
   if (form != null && form is IVariableActivator)
   {
    if (((IVariableActivator)form).VariableActivationMode == VariableActivationMode.ActivateOnLoad ||
     form.Visible)
    {
     AttachItem();
    }
   }
   else
   {
    AttachItem();
   }
  }

  [Category("MelveLor")]
  [Description("Wird ausgelöst, wenn sich der Wert der über 'VWItem' festgelegten Prozessvariable ändert")]
  public event DigitalChangeHandler Change;

  [Category("Action")]
  [Description("Wird ausgelöst, wenn die Schaltfläche betätigt, wurde. \n")]
  public event EventHandler Down;

  [Category("Action")]
  [Description("Wird ausgelöst, wenn die Schaltfläche nach der Betätigung wieder losgelassen wird.")]
  public event EventHandler Up;

  protected override void OnEnabledChanged(EventArgs e)
  {
   // Disabling while pressed clears the pressed state and stops repeating without calling
   // `ChangeDown`, so no `Up` event is raised.
   if (m_bDown && !Enabled)
   {
    m_bDown = false;
    m_MouseRepeatTimer.Enabled = false;
   }

   base.OnEnabledChanged(e);
  }

  protected override void OnTextChanged(EventArgs e)
  {
   Invalidate();

   base.OnTextChanged(e);
  }

  protected override void OnMouseDown(MouseEventArgs e)
  {
   if(e.Button == MouseButtons.Left)
   {
    // This flag gates `OnClick`, and `HandleBit` reads it in `KeyMode`; it must be set before
    // `HandleBit` runs.
    m_bLButtonDown = true;

    if (m_bFocusOnClick)
     Focus();

    ChangeDown(true);

    // In `KeyMode`, `HandleBit` reads the now-true flag and sets the bit on press. `OnMouseUp`
    // clears it on release, so the bit is held only while pressed.
    if (m_eSetMode == SetMode.KeyMode) 
     HandleBit();

    if (m_bEventOnKeyRepeat)
    {
     m_MouseRepeatTimer.Interval = MOUSE_REPEAT_DELAY;
     m_MouseRepeatTimer.Enabled = true;
    }

    Invalidate();
   }

   base.OnMouseDown(e);
  }

  protected override void OnMouseUp(MouseEventArgs e)
  {
   if(e.Button == MouseButtons.Left)
   {
    m_bLButtonDown = false;

    ChangeDown(false);

    if (m_eSetMode == SetMode.KeyMode) 
     HandleBit();

    m_MouseRepeatTimer.Enabled = false;

    Invalidate();
   }

   base.OnMouseUp(e);
  }

  protected override void OnClick(EventArgs e)
  {
   // The base `Click` is raised only while a left press is recorded here. Non-`KeyMode` modes
   // write the bit once per click.
   if(m_bLButtonDown)
   {
    if (m_eSetMode != SetMode.KeyMode) 
     HandleBit();

    ChangeDown(false);

    base.OnClick(e);
   }
  }

  protected override void OnMouseMove(MouseEventArgs mevent)
  {
   // While dragging with the button held, leaving the client area releases the visual state and
   // stops repeating. Re-entering presses again and resumes the timer at its current interval,
   // which skips the initial delay if repeats had already started. `ChangeDown` ignores unchanged
   // states, so moves do not re-raise `Down`/`Up`.
   if(mevent.Button != 0 && m_bLButtonDown)
   {
    if(!ClientRectangle.Contains(mevent.X, mevent.Y))
    {
     ChangeDown(false);

     if (m_bEventOnKeyRepeat && m_MouseRepeatTimer.Enabled && !m_bDown)
      m_MouseRepeatTimer.Enabled = false;
    }
    else
    {
     ChangeDown(true);

     if (m_bEventOnKeyRepeat && !m_MouseRepeatTimer.Enabled && m_bDown)
      m_MouseRepeatTimer.Enabled = true;
    }
   }

   base.OnMouseMove(mevent);
  }

  protected override void OnKeyDown(KeyEventArgs e)
  {
   if (e.KeyData == Keys.Space || e.KeyData == Keys.Return)
   {
    // Keyboard auto-repeat sends further `KeyDown` messages while held. With `EventOnKeyRepeat`
    // each one fires a click; only the first press enters the pressed state and is marked handled.
    if (m_bDown && m_bEventOnKeyRepeat)
    {
     FireClick();
    }

    if (!m_bDown)
    {
     InternalOnKeyDown();
     e.Handled = true;
    }
   }

   base.OnKeyDown(e);
  }

  protected override void OnKeyUp(KeyEventArgs e)
  {
   if (e.KeyData == Keys.Space || e.KeyData == Keys.Return)
   {
    if (m_bDown)
    {
     InternalOnKeyUp();
     e.Handled = true;
    }
   }

   base.OnKeyUp(e);
  }

  protected override void OnGotFocus(EventArgs e)
  {
   m_bFocus = true;

   // update bitmap with focus
   Invalidate();

   base.OnGotFocus(e);
  }

  protected override void OnLostFocus(EventArgs e)
  {
   m_bFocus = false;

   // Losing focus while held in `KeyMode` drops the bit first. `ChangeDown(false)` then raises
   // `Up` if the button was pressed.
   if (m_bDown && m_eSetMode == SetMode.KeyMode) 
    m_Item.EditableState = false;
   ChangeDown(false);

   // update bitmap without focus
   Invalidate();

   base.OnLostFocus(e);
  }

  [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
  [Category("Appearance")]
  [DefaultValue(typeof(Color), "Black")]
  [Description("Legt die Farbe fest, die in der angezeigten Grafik als Transparent dargestellt wird")]
  public Color TransparentColor
  {
   get { return m_TransparentColor; }
   set
   {
    m_TransparentColor = value;

    // update bitmap with new colors
    Invalidate();
   }
  }

  /// <summary>
  /// Hidden from serialization because the localized content is persisted through `LocalizedText`.
  /// Reading returns the display text for the current state, not necessarily the stored value.
  /// </summary>
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Description("Legt den auf dem Steuerelement angezeigten Text fest oder gibt ihn zurück")]
  public new string Text 
  {
   get
   {
    return m_Text.DisplayText;
   }

   set
   {
    m_Text.Text = value;

    Invalidate();

    // Mirroring into `base.Text` raises `TextChanged`, which `OnTextChanged` turns into a repaint.
    base.Text = m_Text.Text;
   }
  }

  [Category("Appearance")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [Description("Legt den auf dem Steuerelement angezeigten Text fest oder gibt ihn zurück")]
  public LocalizedStateText LocalizedText 
  {
   get
   {
    return m_Text;
   }

   set
   {
    m_Text = value;

    Invalidate();
   }
  }

  public override System.Drawing.Font Font
  {
   get
   {
    return base.Font;
   }

   set
   {
    base.Font = value;
   }
  }

  private bool ShouldSerializeFont()
  {
   Control thisControl = this;

   // Calls `Control`'s non-public `ShouldSerializeFont` through reflection. The font is written
   // only if the base would write it and no `FontClass` is set, because a font class supplies the
   // font at runtime.
   bool bShouldSerializeFont = (bool)(typeof(Control).InvokeMember(
    "ShouldSerializeFont",
    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod,
    null,
    thisControl,
    null));

   return bShouldSerializeFont && string.IsNullOrEmpty(m_LocalizedFont.FontClass);
  }

  [Category("Appearance")]
  [DefaultValue("")]
  [Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
  [Description("Legt einen Satz von unterschiedlichen Schriftarten fest")]
  public string FontClass
  {
   get
   {
    return m_LocalizedFont.FontClass;
   }

   set
   {
    m_LocalizedFont.FontClass = value;

    // While loading, the font is resolved later in `OnEndInit`.
    if (!m_bLoading)
    {
     UpdateFont();
    }

    // update bitmap with new font
    Invalidate();
   }
  }

  /// <summary>
  /// Load font from class and assign to widget
  /// </summary>
  private void UpdateFont()
  {
   // Nothing changes when no class is set or the class yields no font, so an explicitly set font
   // stays.
   if (!string.IsNullOrEmpty(m_LocalizedFont.FontClass))
   {
    Font font = m_LocalizedFont.GetFont();
    if (font != null)
    {
     Font = font;
    }
   }
  }

  [Editor("MelveLor.Services.Design.KeyCodeEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
  [Category("MelveLor")]
  [DefaultValue(0)]
  [Description("Kodierter Wert der Tastenkombination, die das 'Click'-Ereignis auslösen kann")]
  public int Key
  {
   get
   {
    return m_Key.KeyCode;
   }

   set
   {
    // A nonzero previous code means the key handlers are already subscribed. Only the 0→nonzero
    // and nonzero→0 transitions change subscriptions, so at most one pair exists. For example,
    // 0→65 subscribes, 65→66 keeps it, and 66→0 unsubscribes.
    bool bConnected = m_Key.KeyCode == 0 ? false : true;
    
    m_Key.KeyCode = value;
    
    if (value != 0 && !bConnected)
    {
     m_Key.KeyDown += new KeyEventHandler(OnKeyServiceKeyDown);
     m_Key.KeyUp += new KeyEventHandler(OnKeyServiceKeyUp); 
    }

    if (value == 0)
    {
      if (bConnected)
      {
        m_Key.KeyDown -= new KeyEventHandler(OnKeyServiceKeyDown);
        m_Key.KeyUp -= new KeyEventHandler(OnKeyServiceKeyUp); 
      }
    }
   }
  }

  [Category("MelveLor")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [Description("Anbindung an die Prozessdatenbank")]
  public DigitalItem VWItem
  {
   get
   {
    return m_Item;
   }
  }
 
  [Category("Behavior")]
  [DefaultValue(true)]
  [Description("Legt fest, ob das Steuerelement die Eingabemarke (Fokus) erhalten soll, wenn es per Tastatur oder Maus betätigt wird.\n")]
  public bool FocusOnClick 
  {
   get
   {
    return m_bFocusOnClick;
   }

   set
   {
    m_bFocusOnClick = value;
    // Mono's own mouse handling focuses every selectable control it is clicked on.
    SetStyle(ControlStyles.Selectable, value);
   }
  }

  [Category("Behavior")]
  [DefaultValue(false)]
  [Description("Legt fest, wann die durch die 'Key'-Eigenschaft definierte Taste eine Funktion auslöst")]
  public bool GlobalHotKey 
  {
   get
   {
    return m_bGlobalHotKey;
   }

   set
   {
    m_bGlobalHotKey = value;
   }
  }

  [Category("Behavior")]
  [DefaultValue(false)]
  [Description("Legt fest, ob das 'Click'-Ereignis bei gehaltener Bedientaste wiederholt ausgelöst werden soll.\n")]
  public bool EventOnKeyRepeat 
  {
   get
   {
    return m_bEventOnKeyRepeat;
   }

   set
   {
    m_bEventOnKeyRepeat = value;
   }
  }

  [Category("Behavior")]
  [DefaultValue(false)]
  [Description("Legt fest, ob beim Laden einer Grafik das Steuerelement entsprechend verkleinert/vergrößert wird")]
  public bool AutoSize 
  {
   get
   {
    return m_bAutoSize;
   }

   set
   {
    m_bAutoSize = value;

    // Resizes to the image currently shown (the disabled image when disabled and one is set);
    // skipped during loading.
    if (m_bAutoSize && !m_bLoading)
    {
     FitToImageSize(CurrentImage);
    }
   }
  }

  [Category("Behavior")]
  [DefaultValue(false)]
  [Description("Legt fest, ob die im Steuerelementetext enthaltene Zugriffstaste verwendet werden soll")]
  public bool UseMnemonic 
  {
   get
   {
    return m_bUseMnemonic;
   }

   set
   {
    m_bUseMnemonic = value;

    // Re-derives the hot key from the text's mnemonic; this does nothing while loading or when
    // switched off.
    TranslateMnemonicKeyCode();

    // update bitmap with mnemonic changes
    Invalidate();
   }
  }

  [Category("Appearance")]
  [DefaultValue(true)]
  [Description("Legt fest, ob die Eingabemarke (Fokus) durch ein gestricheltes Rechteck innerhalb des Steuerelementes angezeigt werden soll")]
  public bool FocusRect 
  {
   get
   {
    return m_bFocusRect;
   }

   set
   {
    m_bFocusRect = value;
   }
  }

  [Category("Appearance")]
  [DefaultValue(ButtonStyle.Standard)]
  [Description("Legt die Darstellungsart der Schaltfläche fest")]
  public ButtonStyle ButtonStyle 
  {
   get
   {
    return m_eButtonStyle;
   }
   
   set
   {
    m_eButtonStyle = value;

    // update bitmap with new style
    Invalidate();
   }
  }

  [DefaultValue(ContentAlign.MiddleCenter)]
  [Category("Appearance")]
  [Description("Legt die Position der Grafik innerhalb des Steuerelementes fest")]
  public ContentAlign ImageAlign
  {
   get
   {
     return m_ImageAlign;
   }

   set
   {
    m_ImageAlign = value;

    // update bitmap with new style
    Invalidate();
   }
  }

  [Category("Appearance")]
  [DefaultValue(null)]
  [Description("Legt die anzuzeigende Grafik im Steuerelement fest")]
  public Image Image
  {
   get
   {
    return m_Image;
   }

   set
   {
    m_Image = value;

    if (m_bAutoSize && !m_bLoading)
    {
     FitToImageSize(m_Image);
    }

    // update bitmap with new image changes
    Invalidate();
   }
  }

  [Category("Appearance")]
  [DefaultValue(null)]
  [Description("Legt die Grafik fest, die im deaktivierten Zustand angezeigt werden soll")]
  public Image ImageDisabled
  {
   get
   {
    return m_ImageDisabled;
   }

   set
   {
    m_ImageDisabled = value;

    // Resizes to the disabled image even when the control is enabled. A repaint is needed only
    // when disabled, because only then does `CurrentImage` show it.
    if (m_bAutoSize && !m_bLoading)
    {
     FitToImageSize(m_ImageDisabled);
    }

    // update bitmap with new image changes
    if (!Enabled)
     Invalidate();
   }
  }

  [DefaultValue(ContentAlign.MiddleCenter)]
  [Category("Appearance")]
  [Description("Legt die Position des Textes innerhalb des Steuerelementes fest")]
  public virtual ContentAlign TextAlign
  {
   get
   {
     return m_TextAlign;
   }

   set
   {
    m_TextAlign = value;

    // update bitmap with new style
    Invalidate();
   }
  }

  protected virtual string CurrentText
  {
   get
   {
    // override text comming from LocalizedStateText
    return Text;
   }
  }

  /// <summary>
  /// Prefers `ImageDisabled` only when disabled and set; otherwise returns `Image`, which may be
  /// null.
  /// </summary>
  protected virtual Image CurrentImage
  {
   get
   {
    if (!Enabled && ImageDisabled != null)
     return ImageDisabled;

    return Image;
   }
  }

  protected void FitToImageSize(Image image)
  {
   // A null image leaves the size unchanged.
   if (image != null)
   {
    Size = image.Size;
   }
  }

  #region DigitalItem Anbindung
  protected void AttachItem()
  {
   // Handlers are removed before being added, so repeated calls leave exactly one subscription per
   // event. The item itself is attached only once.
   if (m_Item == null) return;

   // re-attach
   m_Item.Change -= new DigitalChangeHandler(OnChange); 
   m_Item.VerifyEditValue -= new VerifyDigitalEditValueHandler(OnVerifyEditValue);
   m_Item.EditStateChange -= new EditStateChangeHandler(OnEditStateChange);

   m_Item.Change += new DigitalChangeHandler(OnChange); 
   m_Item.VerifyEditValue += new VerifyDigitalEditValueHandler(OnVerifyEditValue);
   m_Item.EditStateChange += new EditStateChangeHandler(OnEditStateChange);

   if (!m_Item.IsAttached)
   {
    ((ItemBase)m_Item).Attach();
   }
  }

  protected void DisposeItem()
  {
   if (m_Item == null) return;

   DetachItem();

   ((ItemBase)m_Item).Dispose();
  }

  protected void DetachItem()
  {
   if (m_Item == null) return;

   m_Item.Change -= new DigitalChangeHandler(OnChange); 
   m_Item.VerifyEditValue -= new VerifyDigitalEditValueHandler(OnVerifyEditValue);
   m_Item.EditStateChange -= new EditStateChangeHandler(OnEditStateChange);

   // reset edit state to false if button was disabled while being down
   if (m_eSetMode == SetMode.KeyMode && m_Item.EditableState == true)
   {
    m_Item.EditableState = false;
   }

   ((ItemBase)m_Item).Detach();
  }

  #endregion

  protected virtual void HandleBit()
  {
   // Writes nothing once the item is disposed, since presses can still arrive afterwards.
   if (((ItemBase)m_Item).IsDisposed) return;

   switch(m_eSetMode)
   {
    case SetMode.ToggleBit:
     // Example: the bit flips on each click, false→true→false.
     m_Item.EditableState = !m_Item.EditableState;
     break;

    case SetMode.BitOn:
     m_Item.EditableState = true;
     break;
      
    case SetMode.BitOff:
     m_Item.EditableState = false;
     break;

    case SetMode.KeyMode:
     // `true` while the mouse or key press flag is set, `false` after release.
     m_Item.EditableState = (m_bLButtonDown) ? true : false;
     break;
   }
  }

  protected void ChangeDown(bool bDown)
  {
   // Acting only on a real change keeps `Down` and `Up` paired and unrepeated.
   if(bDown != m_bDown)
   {
    m_bDown = bDown;

    // update bitmap with new state
    Invalidate();

    if (m_bDown)
     OnDown();
    else
     OnUp();
   }
  }

  /// <summary>
  /// Walks `Parent` up to the top-level control; the hot key guards compare it with the active
  /// form.
  /// </summary>
  protected Control ParentOwner 
  {
   get
   {
    Control parent = this;

    while(parent.Parent != null)
     parent = parent.Parent;

    return parent;
   }
  }

  /// <summary>
  /// Selects which state text `OnChange` loads; overrides may derive it from something other than
  /// the variable's editable state.
  /// </summary>
  protected virtual bool InternalState 
  {
   get
   {
    return VWItem.EditableState;
   }
  }

  private void TranslateMnemonicKeyCode()
  {
   if (m_bLoading)
   {
    return;
   }

   if (!UseMnemonic)
   {
    return;
   }

   // A zero result means the text has no mnemonic and the key is left alone. Assigning a new
   // nonzero code through `Key` subscribes the hot key handlers if none were subscribed.
   int mnemonicKeyCode = m_Key.GetMnemonicKeyCode(CurrentText);
   if (mnemonicKeyCode != 0)
   {
    if (mnemonicKeyCode != Key)
    {
     Key = mnemonicKeyCode;
    }
   }
  }

  /// <summary>
  /// Keyboard and hot-key counterpart of `OnMouseDown`, without the repeat timer; keyboard
  /// repetition comes from the `KeyDown` messages instead.
  /// </summary>
  protected virtual void InternalOnKeyDown()
  {
   m_bLButtonDown = true;

   if (m_bFocusOnClick)
    Focus();

   ChangeDown(true);

   if (m_eSetMode == SetMode.KeyMode)
    HandleBit();

   Invalidate();
  }

  protected virtual void InternalOnKeyUp()
  {
   m_bLButtonDown = false;

   ChangeDown(false);
   // Unlike the mouse path, `HandleBit` runs here for every mode, so `KeyMode` releases the bit
   // and the other modes apply their click action before `FireClick`.
   HandleBit();

   // update bitmap with new state
   Invalidate();

   // get reaction like Spacebar-Click and GlobalHotKey=true
   FireClick();
  }

  /// <summary>
  /// Paints through `OnPaint` into the given graphics and returns false, instead of throwing, if
  /// painting fails.
  /// </summary>
  public bool FillBitmap(PaintEventArgs pe)
  {
   bool isComplete = true;
   try
   {
    OnPaint(pe);
   }
   catch
   {
    isComplete = false;
   }

   return isComplete;
  }

  #region Event redirection
  protected virtual void OnChange(object sender, DigitalChangeEventArgs e)
  {
   // Loads state text index 1 or 0 from `InternalState`, then repaints and forwards the variable's
   // event to `Change` subscribers.
   m_Text.LoadStateText((long)(InternalState ? 1 : 0));

   // update bitmap with new state
   Invalidate();

   if (Change != null)
   {
    Change(this, e);
   }
  }

  protected virtual void OnVerifyEditValue(object sender, VerifyDigitalEditValueEventArgs e)
  {

  }

  protected virtual void OnEditStateChange(object sender, EditStateChangeEventArgs e)
  {

  }

  protected virtual void OnDown()
  {
   if (Down != null)
    Down(this, new EventArgs());
  }

  protected virtual void OnUp()
  {
   if (Up != null)
    Up(this, new EventArgs());
  }
  #endregion //Event redirection

  #region Hotkey handling
  private void OnKeyServiceKeyDown(object sender, KeyEventArgs e)
  {
   // A hot key is accepted if this button has focus, if `GlobalHotKey` is set, or if its top-level
   // parent is the active form; otherwise it is ignored.
   if (!m_bFocus && !m_bGlobalHotKey && !ParentOwner.Equals(Form.ActiveForm))
    return;

   if (!Enabled)
    return;

   // Repeated `KeyDown`s from the key service fire clicks while held, in the same way as
   // `OnKeyDown`.
   if (m_bDown && m_bEventOnKeyRepeat)
   {
    FireClick();
   }

   if (!m_bDown)
   {
    InternalOnKeyDown();
   }
  }

  private void OnKeyServiceKeyUp(object sender, KeyEventArgs e)
  {
   if (!m_bFocus && !m_bGlobalHotKey && !ParentOwner.Equals(Form.ActiveForm))
    return;

   if (!Enabled)
    return;

   if (m_bDown)
   {
    InternalOnKeyUp();
   }
  }
  #endregion

  #region StateText handling
  protected virtual void OnTextChange(object sender, StateTextChangeEventArgs e)
  {
   // Ignored while loading; `OnEndInit` covers the initial state.
   if (!m_bLoading)
   {
    //  initially loaded from in-parameter or designer settings
    if (e.Cause == StateTextChangedBy.StateTextUpdate)
    {
     UpdateFont();
    }

    TranslateMnemonicKeyCode();

    Invalidate();
   }
  }
  #endregion 

  private void MouseRepeatTimer_Tick(object sender, EventArgs e)
  {
   // The first tick after a press ends the delay and switches to the fast interval without
   // clicking; later ticks click.
   if (m_MouseRepeatTimer.Interval == MOUSE_REPEAT_DELAY)
   {
    m_MouseRepeatTimer.Interval = MOUSE_REPEAT_INTERVAL;
    return;
   }
  
   FireClick();
  }

  #region IEventAgentProvider
  public override Type[] GetSupportedEventAgents()
  {
   // This button supports exactly one event agent type, `ButtonControlEventAgent`.
   Type[] returnType = new Type[1];

   returnType[0] = typeof(ButtonControlEventAgent);

   return returnType;
  }

  public virtual string GetDefaultEvent()
  {
   return "Click";
  }
  #endregion

 }
}
