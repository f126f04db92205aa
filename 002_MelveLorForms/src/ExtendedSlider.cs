/*
 * Combines a child Slider control with a scale, a text label and a border into one input control
 * that is bound to an analog item. Property setters and subscribed change events mostly just set
 * _recalculateAll and call Invalidate. The next OnPaint then runs CalculateAll, which splits the
 * client area into label, scale and slider areas in that order and places the child slider against
 * the scale's value rectangle. MinValue and MaxValue are kept equal across this control, the child
 * slider and the scale implementation, in both directions. Events from the child slider are raised
 * again with this control as sender, and the full setup waits until OnEndInit.
 */
namespace MelveLor.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    
    using MelveLor.DataAccess;
    using MelveLor.Forms;
    using MelveLor.Forms.Internals;
    using MelveLor.Internals.DataAccess;
    using MelveLor.LanguageSwitching;


    /// <summary>
    /// Steuerelement, dass einen Schieberegler mit Hintergrund darstellt
    /// </summary>
    [DefaultEvent("Change"),Description("Steuerelement, dass einen Schieberegler mit Hintergrund darstellt"),
     Designer("MelveLor.Forms.Design.ExtendedSliderDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
    public class ExtendedSlider : ControlBase
    {
        /// <summary>
        /// Child control that does the actual value editing. Many public properties forward to it,
        /// and it only becomes a child control when OnEndInit adds it to Controls.
        /// </summary>
        private Slider _slider = new Slider();
        /// <summary>
        /// Source of the LanguageChange notifications that refresh the item-derived label and unit
        /// texts. Dispose unsubscribes from it and disposes it.
        /// </summary>
        private Localization _localization = new Localization();
        /// <summary>
        /// Static, so it is shared by all instances. The focus handlers set it to the instance
        /// whose child slider got focus and set it to null when focus is lost.
        /// </summary>
        internal static ExtendedSlider SelectedExtendedSlider;

        #region private fields
        /// <summary>
        /// Layout dirty flag. Every change that affects geometry sets it, and CalculateAll reads
        /// and clears it during OnPaint. The constructor sets it to true so that the first paint
        /// lays everything out.
        /// </summary>
        private bool _recalculateAll;
        private ControlBorder _Border = new ControlBorder();
        private bool _UseItemText;
        private TextRegion _Label = new TextRegion();
        /// <summary>
        /// Thumb length in pixels along the travel axis. CalculateScaleRect and InitSlider use half
        /// of it as the thumb's overhang at each end of the value range.
        /// </summary>
        private double _SliderSize = 20d;
        private ControlScale _Scale;
        private LabelPositions _LabelPosition;
        private int _InnerMargin;
        private int _Padding;
        /// <summary>
        /// Limits owned by this control. Their Change events push each new value into the child
        /// slider and the scale through OnChangeEventMin and OnChangeEventMax.
        /// </summary>
        private AnalogValue _MinValue = new AnalogValue();
        private AnalogValue _MaxValue = new AnalogValue();
        private ValueDirections _ValueDirection;
        private bool _useItemUnit;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedSlider"/> class.
        /// </summary>
        public ExtendedSlider()
        {
            // Created here rather than in a field initializer because the scale takes this control
            // as an argument, and a field initializer cannot refer to this.
            _Scale = new ControlScale(this);
            // UserPaint together with AllPaintingInWmPaint and DoubleBuffer means OnPaint draws
            // the whole control into a buffer. ResizeRedraw repaints on every size change.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable |
                     ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // This is the forward path for limit changes: an AnalogValue change updates the slider
            // and the scale.
            _MaxValue.Change += new AnalogValueChangeEventHandler(OnChangeEventMax);
            _MinValue.Change += new AnalogValueChangeEventHandler(OnChangeEventMin);
            _Scale.ViewChanged += new EventHandler(OnViewChanged);
            // The scale implementation raises its own events. LayoutChanged forces a relayout, and
            // LimitsChanged copies the scale's limits back into _MinValue and _MaxValue.
            _Scale._scaleImpl.LayoutChanged += new EventHandler(_scaleImpl_LayoutChanged);
            _Scale._scaleImpl.LimitsChanged += new PropertyChangedEventHandler(_scaleImpl_LimitsChanged);
            // Logarithm_PropertyChanged rejects any attempt to enable logarithmic scaling.
            _Scale.Logarithm.PropertyChanged += new PropertyChangedEventHandler(Logarithm_PropertyChanged);
            _Scale.Unit.PropertyChanged += new TextRegion.PropertyChangedHandler(Unit_PropertyChanged);
            _Scale.Unit.Border.Style = BorderStyle.None;
            _Border.ViewChanged += new EventHandler(OnViewChangedBorder);
            // The scale takes half of the cross-axis space left after padding; CalculateScaleRect
            // applies this ratio.
            _Scale.SizeRatio = 0.5;
            _LabelPosition = LabelPositions.Primary;
            _recalculateAll = true;
            // Placeholder geometry only. InitSlider sets the real position and size on the first
            // paint.
            _slider.Location = new Point(0, 0);
            _slider.Size = new Size(1, 1);
            _slider.SliderStyle = SliderStyles.Thumb;
            // Starts the child slider with the same limits as this control, so the two agree
            // before any Change event fires.
            _slider.MaxValue.Value = _MaxValue.Value;
            _slider.MinValue.Value = _MinValue.Value;
            // Every slider event is passed on so that consumers see this control as sender. The
            // focus events also drive this control's own base focus handlers.
            _slider.Scroll += new SliderScrollEventHandler(Slider_Scroll);
            _slider.Change += new AnalogChangeHandler(Slider_Change);
            _slider.ChangedByEditing += new AnalogChangeHandler(Slider_ChangedByEditing);
            _slider.EditStateChange += new EditStateChangeHandler(Slider_EditStateChange);
            _slider.VerifyEditValue += new VerifyAnalogEditValueHandler(Slider_VerifyEditValue);
            _slider.GotFocus += new EventHandler(Slider_GotFocus);
            _slider.LostFocus += new EventHandler(Slider_LostFocus);
            _slider.Enter += new EventHandler(Slider_Enter);
            _slider.Leave += new EventHandler(Slider_Leave);

            _Label.PropertyChanged += new TextRegion.PropertyChangedHandler(Label_PropertyChanged);
            _Label.ViewChanged += new EventHandler(Label_ViewChanged);
            // When the label is shown, it takes 20 percent of the remaining client height;
            // CalculateLabelRect does this.
            _Label.SizeRatio = 0.2;

            // A language switch re-reads the item-derived texts in OnLanguageChange.
            _localization.LanguageChange += new LanguageChangeHandler(OnLanguageChange);
        }
        #endregion Constructor

        #region Subitems

        /// <summary>
        /// Umrandung des Steuerelementes
        /// </summary>
        /// <value>The border.</value>
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Umrandung des Steuerelementes")]
        public ControlBorder Border
        {
            get { return _Border; }
        }

        /// <summary>
        /// Shoulds the serialize border.
        /// </summary>
        /// <returns></returns>
        private bool ShouldSerializeBorder()
        {
            // Compares against a newly constructed border. Designer code is written only when one
            // of the five compared properties differs from the ControlBorder defaults.
            ControlBorder border = new ControlBorder();
            if (this._Border.Color1 == border.Color1 && this._Border.Color2 == border.Color2 &&
                this._Border.Color3 == border.Color3 && this._Border.Style == border.Style &&
                this._Border.Width == border.Width)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called when [view changed border].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnViewChangedBorder(object sender, EventArgs e)
        {
            // Border changes made while the control is loading cause neither relayout nor repaint.
            // OnEndInit sets the dirty flag anyway.
            if (!m_bLoading)
            {
                _recalculateAll = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Legt fest, ob die Eingabemarke (Fokus) durch ein gestricheltes Rechteck innerhalb
        /// des Steuerelementes angezeigt werden soll
        /// </summary>
        /// <value><c>true</c> if [focus rect]; otherwise, <c>false</c>.</value>
        [Category("Appearance"), Description("Legt fest, ob die Eingabemarke (Fokus) durch ein gestricheltes Rechteck innerhalb des Steuerelementes angezeigt werden soll"), DefaultValue(false)]
        public bool FocusRect
        {
            // Passed straight through to the child slider, which draws the focus rectangle; this
            // control does not repaint itself.
            get { return _slider.FocusRect; }
            set { _slider.FocusRect = value; }
        }

        /// <summary>
        /// Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des
        /// im Steuerelement festgelegten Textes verwendet werden soll
        /// </summary>
        /// <value><c>true</c> if [use item text]; otherwise, <c>false</c>.</value>
        [Category("Behavior"),
         Description("Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll"),
         DefaultValue(false)]
        public bool UseItemText
        {
            get { return _UseItemText; }
            set
            {
                // The item's text is read once, at the moment the flag is set. Later changes reach
                // the label through OnChange when the source is Configuration, and through
                // OnLanguageChange.
                _UseItemText = value;
                if (_UseItemText)
                {
                    _Label.ExternalText = ((ItemBase)VWItem).Text;
                }
                else
                {
                    // Setting ExternalText to null removes the item text from the label.
                    _Label.ExternalText = null;
                }
                _recalculateAll = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Ermöglicht die Darstellung eines Textes im Steuerelement
        /// </summary>
        /// <value>The label.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         Description("Ermöglicht die Darstellung eines Textes im Steuerelement"), Category("Appearance")]
        public TextRegion Label
        {
            get { return _Label; }
        }

        /// <summary>
        /// Legt die Größe des Schiebereglerknopfes fest
        /// </summary>
        /// <value>The size of the slider.</value>
        [Category("Appearance"), Description("Legt die Größe des Schiebereglerknopfes fest"),
         DefaultValue(20d)]
        public double SliderSize
        {
            get { return _SliderSize; }
            set
            {
                // Any value is accepted and used directly in the layout maths. With the default of
                // 20, the thumb reaches 10 pixels past each end of the value range before the
                // scale's value padding is subtracted.
                _SliderSize = value;
                _recalculateAll = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Legt die Darstellung der Skala im Steuerelement fest
        /// </summary>
        /// <value>The scale.</value>
        [Category("Appearance"), Description("Legt die Darstellung der Skala im Steuerelement fest"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ControlScale Scale
        {
            get { return _Scale; }
        }

        /// <summary>
        /// Legt die Position der Skala im Steuerelement fest
        /// </summary>
        /// <value>The scale position.</value>
        [Category("Appearance"), Description("Legt die Position der Skala im Steuerelement fest"), DefaultValue(ScalePositions.Primary)]
        public ScalePositions ScalePosition
        {
            get { return _Scale._scaleImpl.Position; }
            set
            {
                // Only a real change of position triggers relayout and repaint.
                if (_Scale._scaleImpl.Position != value)
                {
                    _Scale._scaleImpl.Position = value;
                    _recalculateAll = true;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Legt fest, wo der beschreibende Text eingeblendet wird
        /// </summary>
        /// <value>The label position.</value>
        [Category("Appearance"), Description("Legt fest, wo der beschreibende Text eingeblendet wird"),
         DefaultValue(LabelPositions.Primary)]
        public LabelPositions LabelPosition
        {
            get { return _LabelPosition; }
            set
            {
                // The label band always lies at the top or the bottom, whatever the slider
                // direction; see CalculateLabelRect.
                _LabelPosition = value;
                _recalculateAll = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Legt einen Abstand zwischen Skalenenden und Steuerelementeabmessungen fest
        /// </summary>
        /// <value>The inner margin.</value>
        [Category("Appearance"),
         Description("Legt einen Abstand zwischen Skalenenden und Steuerelementeabmessungen fest"),
         DefaultValue(0)]
        public int InnerMargin
        {
            get { return _InnerMargin; }
            set
            {
                // Applied on all four sides inside the border before the label and scale are laid
                // out.
                _InnerMargin = value;
                _recalculateAll = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Legt den Abstand zwischen Schieberegler und Skala fest
        /// </summary>
        /// <value>The padding.</value>
        [Category("Appearance"), Description("Legt den Abstand zwischen Schieberegler und Skala fest"),
         DefaultValue(0)]
        public int Padding
        {
            get { return _Padding; }
            set
            {
                // Used twice in layout: as the gap between the label and the rest, and as the gap
                // between the scale and the slider area.
                _Padding = value;
                _recalculateAll = true;
                Invalidate();
            }
        }


        /// <summary>
        /// Legt den Wert fest, bei dem der Schieberegler an der ursprünglichen Position angezeigt wird
        /// </summary>
        /// <value>The Minimal Value.</value>
        [Category("Behavior"), Description("Legt den Wert fest, bei dem der Schieberegler an der ursprünglichen Position angezeigt wird"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AnalogValue MinValue
        {
            // Read-only because the AnalogValue instance itself is edited. Its Change event, not a
            // setter, pushes the new limit onwards.
            get { return _MinValue; }
        }

        /// <summary>
        /// Legt den Wert fest, bei dem der Schieberegler den maximalen Ausschlag zeigt
        /// </summary>
        /// <value>The Maximal Value.</value>
        [Category("Behavior"), Description("Legt den Wert fest, bei dem der Schieberegler den maximalen Ausschlag zeigt"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AnalogValue MaxValue
        {
            get { return _MaxValue; }
        }

        /// <summary>
        /// Legt die Richtung der Anzeige fest
        /// </summary>
        /// <value>The value direction.</value>
        [Category("Appearance"), Description("Legt die Richtung der Anzeige fest"), DefaultValue(ValueDirections.Primary)]
        public ValueDirections ValueDirection
        {
            get { return _ValueDirection; }
            set
            {
                // Only a real change triggers relayout. CalculateScaleRect turns this value into
                // the scale's counting direction on every layout.
                if (_ValueDirection != value)
                {
                    _ValueDirection = value;
                    _recalculateAll = true;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Interner RaldeRen-Item
        /// </summary>
        /// <value>Der RaldeRen-Item</value>
        [Category("MelveLor"), Description("Prozessvariable, die die Verschiebung des Schiebereglers bewirkt oder deren Wert durch die Bewegung des Schiebereglers manipuliert wird"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AnalogItem VWItem
        {
            // Read-only. The item object belongs to the child slider, and this control only
            // exposes it.
            get { return _slider.VWItem; }
        }

        /// <summary>
        /// Legt die Grafik auf dem Steuerelement fest
        /// </summary>
        /// <value>The image.</value>
        [Category("Appearance"), DefaultValue(null), Description("Legt die Grafik auf dem Steuerelement fest")]
        public Image Image
        {
            get { return _slider.Image; }
            set
            {
                // Changing the image only repaints. A new image does not by itself change the
                // thumb length; ImageSizeMode or Direction does that.
                _slider.Image = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Legt die Grafik für den Status "deaktiviert" fest
        /// </summary>
        /// <value>The image disabled.</value>
        [Category("Appearance"), DefaultValue(null), Description("Legt die Grafik für den Status \"deaktiviert\" fest")]
        public Image ImageDisabled
        {
            get { return _slider.ImageDisabled; }
            set
            {
                // Passed through to the child slider with a repaint and no relayout.
                _slider.ImageDisabled = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Legt die grafische Oberfläche des Schiebereglerknopfes fest
        /// </summary>
        /// <value>The slider style.</value>
        [Category("Appearance"), Description("Legt die grafische Oberfläche des Schiebereglerknopfes fest"), DefaultValue(SliderStyles.Thumb)]
        public SliderStyles SliderStyle
        {
            get { return _slider.SliderStyle; }
            set
            {
                _slider.SliderStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Shoulds the serialize slider style.
        /// </summary>
        /// <returns></returns>
        private bool ShouldSerializeSliderStyle()
        {
            // Matches DefaultValue(SliderStyles.Thumb), so the designer writes only styles other
            // than Thumb.
            if (_slider.SliderStyle == SliderStyles.Thumb)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Legt fest, wie sich die Größe von Steuerelement und Grafik beim Laden
        /// eines neuen Bildes aneinander anpassen
        /// </summary>
        /// <value>The size mode of the image.</value>
        [Category("Appearance"), Description("Legt fest, wie sich die Größe von Steuerelement und Grafik beim Laden eines neuen Bildes aneinander anpassen"),
         DefaultValue(ImageSizeModes.Normal)]
        public ImageSizeModes ImageSizeMode
        {
            get { return _slider.ImageSizeMode; }
            set
            {
                // In AutoSize mode with a thumb image, the thumb length is taken from the image:
                // height when vertical, width when horizontal. If half the thumb is larger than
                // the space between the scale's outer and value rectangles, InnerMargin is raised
                // to half the thumb. Example: a 30 pixel image with a 10 pixel difference gives 15
                // > 10, so InnerMargin becomes 15.
                _slider.ImageSizeMode = value;
                if ((_slider.Image != null) && (_slider.ImageSizeMode == ImageSizeModes.AutoSize) && (_slider.SliderStyle == SliderStyles.Thumb))
                {
                    if (this._slider.Direction == SliderDirections.Vertical)
                    {
                        // Assigning through the SliderSize property also sets the dirty flag and
                        // invalidates.
                        SliderSize = _slider.Image.Size.Height;
                        if (this._SliderSize / 2 > (this._Scale._scaleImpl.OuterRect.Height - _Scale._scaleImpl.ValueRect.Height))
                        {
                            this.InnerMargin = (int)(this._SliderSize / 2);
                        }

                    }
                    else
                    {
                        SliderSize = _slider.Image.Size.Width;
                        if (this._SliderSize / 2 > (this._Scale._scaleImpl.OuterRect.Width - _Scale._scaleImpl.ValueRect.Width))
                        {
                            this.InnerMargin = (int)(this._SliderSize / 2);
                        }

                    }
                    _recalculateAll = true;
                }
                Invalidate();
            }
        }


        /// <summary>
        /// Legt die Bewegungsrichtung des Schiebereglers fest
        /// </summary>
        /// <value>The direction.</value>
        [Category("Appearance"), Description("Legt die Bewegungsrichtung des Schiebereglers fest"),
         DefaultValue(SliderDirections.Vertical)]
        public SliderDirections Direction
        {
            get { return _slider.Direction; }
            set
            {
                // The scale direction follows the slider: upward when vertical, rightward when
                // horizontal. CalculateScaleRect reverses this on the next layout when
                // ValueDirection is Secondary.
                if (_slider.Direction != value)
                {
                    _slider.Direction = value;
                    switch (value)
                    {
                        case SliderDirections.Vertical:
                            _Scale._scaleImpl.Direction = MelveLor.Forms.Direction.Up;
                            break;
                        case SliderDirections.Horizontal:
                            _Scale._scaleImpl.Direction = MelveLor.Forms.Direction.Right;
                            break;
                    }
                    if ((_slider.Image != null) && (_slider.ImageSizeMode == ImageSizeModes.AutoSize))
                    {
                        // Assigning the current mode again reruns the AutoSize logic, so the thumb
                        // length is taken from the image dimension that matches the new direction.
                        this.ImageSizeMode = this.ImageSizeMode; //Größe des Sliders anpassen
                    }
                    _recalculateAll = true;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Legt die Schrittweite der Wertänderung fest, wenn das Steuerelement über die Maus bedient wird
        /// </summary>
        /// <value>The mouse change.</value>
        [Category("Behavior"), DefaultValue(1d), Description("Legt die Schrittweite der Wertänderung fest, wenn das Steuerelement über die Maus bedient wird")]
        public double MouseChange
        {
            // Step size for mouse use, passed through to the child slider.
            get { return _slider.MouseChange; }
            set
            {
                _slider.MouseChange = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Legt die Schrittweite der Wertänderung fest, wenn das Steuerelement über die Tastatur bedient wird
        /// </summary>
        /// <value>The key change.</value>
        [Category("Behavior"), DefaultValue(1d), Description("Legt die Schrittweite der Wertänderung fest, wenn das Steuerelement über die Tastatur bedient wird")]
        public double KeyChange
        {
            get { return _slider.KeyChange; }
            set
            {
                _slider.KeyChange = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Legt fest, wann der Wert in die angebundene Prozessvariable geschrieben wird, wenn das Steuerelement über die Maus bedient wird
        /// </summary>
        /// <value>The mouse write.</value>
        [Category("Behavior"), Description("Legt fest, wann der Wert in die angebundene Prozessvariable geschrieben wird, wenn das Steuerelement über die Maus bedient wird"),
         DefaultValue(SliderMouseWriteMode.Move)]
        public SliderMouseWriteMode MouseWrite
        {
            // Passed through without a repaint, because it affects only when values are written
            // and not how the control looks.
            get { return _slider.MouseWrite; }
            set { _slider.MouseWrite = value; }
        }


        /// <summary>
        /// Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt
        /// oder ob eine Editierkopie angelegt wird
        /// </summary>
        /// <value><c>true</c> if [edit control]; otherwise, <c>false</c>.</value>
        [Category("Behavior"), Description("Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt oder ob eine Editierkopie angelegt wird"), DefaultValue(false)]
        public bool EditControl
        {
            // Passed through; the child slider decides whether it writes directly or works on an
            // edit copy.
            get { return _slider.EditControl; }
            set { _slider.EditControl = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [restore on lost focus].
        /// </summary>
        /// <value><c>true</c> if [restore on lost focus]; otherwise, <c>false</c>.</value>
        [Category("Focus"), Description("Legt fest, ob die Schiebereglerposition zurückgestellt werden soll, wenn das Steuerelement die Eingabemarke verliert, ohne dass die Eingabe beendet wurde"), DefaultValue(true)]
        public bool RestoreOnLostFocus
        {
            // Passed through to the child slider, which handles the reset when focus is lost.
            get { return _slider.RestoreOnLostFocus; }
            set { _slider.RestoreOnLostFocus = value; }
        }

        /// <summary>
        /// Legt fest, ob der Schieberegler über die Navigationstasten zu bedienen ist
        /// </summary>
        /// <value><c>true</c> if [accept control keys]; otherwise, <c>false</c>.</value>
        [Category("Behavior"), DefaultValue(true), Description("Legt fest, ob der Schieberegler über die Navigationstasten zu bedienen ist")]
        public bool AcceptControlKeys
        {
            get { return _slider.AcceptControlKeys; }
            set { _slider.AcceptControlKeys = value; }
        }
        /// <summary>
        /// Legt fest, ob als Einheitentext der Text der aktiven Einheitenumrechnung angezeigt werden soll
        /// </summary>
        /// <value><c>true</c> if [use item unit]; otherwise, <c>false</c>.</value>
        [Category("Appearance"), DefaultValue(false), Description("Legt fest, ob als Einheitentext der Text der aktiven Einheitenumrechnung angezeigt werden soll")]
        public bool UseItemUnit
        {
            get { return _useItemUnit; }
            set
            {
                // Only a real change of the flag updates the unit text, which is read once from
                // the item. Unlike UseItemText, this setter does not set the dirty flag and does
                // not invalidate.
                if (_useItemUnit != value)
                {
                    _useItemUnit = value;
                    if (_useItemUnit)
                    {
                        _Scale._scaleImpl.Unit.ExternalText = _slider.VWItem.UnitText;
                    }
                    else
                    {
                        _Scale._scaleImpl.Unit.ExternalText = null;
                    }
                }
            }
        }
        #endregion Subitems

        /// <summary>
        /// Beim _recalculateAll setzen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Unit_PropertyChanged(object sender, TextRegion.PropertyChangedEventArgs e)
        {
            // Ignored until the control is initialized and while it is loading, so designer-time
            // property setting causes no layout work.
            if (!m_bInitialized || m_bLoading)
            {
                return;
            }

            // Only border, external text, size ratio and visibility change the size or presence of
            // the unit region, so only these trigger a relayout. Any other property causes just a
            // repaint.
            if (e.Property == TextRegionProperties.Border || e.Property == TextRegionProperties.ExternalText ||
                e.Property == TextRegionProperties.SizeRatio || e.Property == TextRegionProperties.Visibility)
            {
                _recalculateAll = true;
            }
            Invalidate();
        }

        #region Events

        /// <summary>
        /// Called when [change event min].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MelveLor.DataAccess.AnalogValueChangeEventArgs"/> instance containing the event data.</param>
        protected virtual void OnChangeEventMin(object sender, AnalogValueChangeEventArgs e)
        {
            // Pushes the new minimum into both the child slider and the scale so all three copies
            // agree, then raises MinValueChange with this control as sender.
            _recalculateAll = true;
            _slider.MinValue.Value = e.Value;
            this._Scale._scaleImpl.MinValue = e.Value;
            this.Invalidate();
            if (MinValueChange != null)
            {
                MinValueChange(this, e);
            }
        }

        /// <summary>
        /// Called when [change event max].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MelveLor.DataAccess.AnalogValueChangeEventArgs"/> instance containing the event data.</param>
        protected virtual void OnChangeEventMax(object sender, AnalogValueChangeEventArgs e)
        {
            // Same path as OnChangeEventMin, applied to the maximum.
            _recalculateAll = true;
            _slider.MaxValue.Value = e.Value;
            this._Scale._scaleImpl.MaxValue = e.Value;
            this.Invalidate();
            if (MaxValueChange != null)
            {
                MaxValueChange(this, e);
            }
        }

        /// <summary>
        /// Called when [view changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnViewChanged(object sender, EventArgs e)
        {
            // Any visual change of the scale may move its rectangles, so the whole layout is
            // recomputed.
            _recalculateAll = true;
            Invalidate();
        }

        /// <summary>
        /// Called when [changed by editing].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MelveLor.DataAccess.AnalogChangeEventArgs"/> instance containing the event data.</param>
        protected virtual void OnChangedByEditing(object sender, AnalogChangeEventArgs e)
        {
            // Raised only when this control's own editing changed the item value.
            if (ChangedByEditing != null)
                ChangedByEditing(this, e);
        }

        /// <summary>
        /// Called when [change].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MelveLor.DataAccess.AnalogChangeEventArgs"/> instance containing the event data.</param>
        protected virtual void OnChange(object sender, AnalogChangeEventArgs e)
        {
            // A change from Configuration means the item's definition may have changed. The label
            // text, data type, decimal point and unit class are read again, with the scale
            // bracketed by BeginInit and EndInit while they are set.
            if (e.Source == ChangeSources.Configuration)
            {
                if (_UseItemText)
                {
                    _Label.ExternalText = ((ItemBase)_slider.VWItem).Text;
                }
                else
                {
                    _Label.ExternalText = null;
                }
                //Skalenbibliothek mit integrierten Skaleninformationen initialisieren
                this._Scale._scaleImpl.BeginInit();
                this._Scale._scaleImpl.ItemDataType = ((ItemBase)_slider.VWItem).DataType;
                this._Scale._scaleImpl.ItemDecPoint = _slider.VWItem.DecPoint;
                _recalculateAll = true;
                if (_slider.VWItem.UnitConversion)
                {
                    // The unit class is looked up by the item's name, and the ItemInfo is disposed
                    // right after. When the item does not use unit conversion, the unit class is
                    // cleared instead.
                    ItemInfo inf = new ItemInfo(((ItemBase)this._slider.VWItem).Name);
                    this._Scale._scaleImpl.UnitClass = inf.UnitClass;
                    inf.Dispose();
                }
                else
                {
                    this._Scale._scaleImpl.UnitClass = null;
                }
                //Skalenbibliotheksinitialisierung beenden
                this._Scale._scaleImpl.EndInit();
            }
            // This runs for every change source, so the unit text is refreshed on every value
            // change and not only on configuration changes.
            if (_useItemUnit)
            {
                _Scale._scaleImpl.Unit.ExternalText = _slider.VWItem.UnitText;
            }
            else
            {
                _Scale._scaleImpl.Unit.ExternalText = null;
            }
            // The caller has already passed this control as sender, so subscribers see the
            // composite control.
            if (Change != null)
                Change(this, e);
        }

        /// <summary>
        /// Called when [scroll].
        /// </summary>
        /// <param name="e">The <see cref="SliderScrollEventArgs"/> instance containing the event data.</param>
        protected virtual void OnScroll(SliderScrollEventArgs e)
        {
            // Protected and virtual so that derived classes can react before or instead of the
            // event.
            if (this.Scroll != null)
            {
                this.Scroll(this, e);
            }
        }


        /// <summary>
        /// Tritt nur ein, wennn der Wert der Prozessvariablen geändert wird durch dieses Steuerelement.
        /// Wird das ChangedByEditing-Ereignis manuell ausgelöst, muss ausgewertet werden, wo die Änderung herrührt.
        /// </summary>
        [Category("MelveLor"), Description("Wird ausgelöst, wenn der verknüpfte Prozessvariablenwert über die Funktionen des  Steuerelementes verändert wird")]
        public event AnalogChangeHandler ChangedByEditing;

        /// <summary>
        /// Change-Ereignis.
        /// </summary>
        [Category("MelveLor"), Description("Wird ausgelöst, wenn sich der Wert der Prozessvariablen ändert.\n")]
        public event AnalogChangeHandler Change;

        /// <summary>
        /// Tritt ein, wenn sich der Eigenschaftswert für den zulässigen, maximalen Wert ändert.
        /// </summary>
        [Category("MelveLor"), Description("Wird ausgelöst, wenn sich der maximal anzuzeigende Wert (Eigenschaft 'MaxValue') ändert")]
        public event AnalogValueChangeEventHandler MaxValueChange;

        /// <summary>
        /// Tritt ein, wenn sich der Eigenschaftswert für den zulässigen, minimale Wert ändert.
        /// </summary>
        [Category("MelveLor"), Description("Wird ausgelöst, wenn sich der minimal anzuzeigende Wert (Eigenschaft 'MinValue') ändert")]
        public event AnalogValueChangeEventHandler MinValueChange;

        /// <summary>
        /// Passed on from the child slider by Slider_EditStateChange, with this control as sender.
        /// </summary>
        [Description("Wird ausgelöst, wenn das Objekt den Editierstatus ändert.\n"), Category("MelveLor")]
        public event EditStateChangeHandler EditStateChange;

        /// <summary>
        /// Erlaubnisfrage vor dem Überschreiben.
        /// </summary>
        [Category("MelveLor"),
         Description("Ereignis zur Überprüfung des Eingabewertes.\n")]
        public event VerifyAnalogEditValueHandler VerifyEditValue;

        /// <summary>
        /// Raised through OnScroll with a new argument object built from the child slider's
        /// previous and new values.
        /// </summary>
        [Description("Wird ausgelöst, wenn der Schieberegler durch Benutzereingaben bewegt wird"),
         Category("Action")]
        public event SliderScrollEventHandler Scroll;

        #endregion Events

        /// <summary>
        /// Detaches handlers from the owned subobjects before disposing them. Removing a new
        /// delegate instance works because C# delegate removal matches on target and method, not on
        /// the delegate object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _Scale.ViewChanged -= OnViewChanged;
            _Scale.Unit.PropertyChanged -= Unit_PropertyChanged;
            _Scale._scaleImpl.LayoutChanged -= _scaleImpl_LayoutChanged;
            _Scale._scaleImpl.LimitsChanged -= _scaleImpl_LimitsChanged;
            _Border.ViewChanged -= OnViewChangedBorder;

            _MaxValue.Change -= new AnalogValueChangeEventHandler(OnChangeEventMax);
            _MinValue.Change -= new AnalogValueChangeEventHandler(OnChangeEventMin);
            _localization.LanguageChange -= new LanguageChangeHandler(OnLanguageChange);

            _slider.Change -= new AnalogChangeHandler(Slider_Change);
            _slider.ChangedByEditing -= new AnalogChangeHandler(Slider_ChangedByEditing);
            _slider.EditStateChange -= new EditStateChangeHandler(Slider_EditStateChange);
            _slider.VerifyEditValue -= new VerifyAnalogEditValueHandler(Slider_VerifyEditValue);

            _MaxValue.Dispose();
            _MinValue.Dispose();
            _Label.Dispose();
            _localization.Dispose();
            _Scale.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Puts the child slider and the scale into init mode before the base class, so properties
        /// set by the designer are collected until OnEndInit.
        /// </summary>
        protected override void OnBeginInit()
        {
            _slider.BeginInit();
            _Scale.BeginInit();
            base.OnBeginInit();
        }

        protected override void OnEndInit()
        {
            // Does nothing once m_bInitialized is set. The slider is added and both subobjects
            // finish init before base.OnEndInit. After that, the item texts, limits, data type,
            // decimal point and unit class are copied in.
            if (!m_bInitialized)
            {
                Controls.Add(_slider);
                _slider.EndInit();
                _Scale.EndInit();
                _recalculateAll = true;
                base.OnEndInit();
                if (_UseItemText)
                {
                    _Label.ExternalText = ((ItemBase)_slider.VWItem).Text;
                }
                if (_useItemUnit)
                {
                    _Scale.Unit.ExternalText = _slider.VWItem.UnitText;

                }
                else
                {
                    _Scale.Unit.ExternalText = null;
                }
                // Copies this control's limits straight into the slider and the scale instead of
                // relying on the Change handlers, so all three agree after init.
                _slider.MinValue.Value = MinValue.Value;
                _Scale._scaleImpl.MinValue = MinValue.Value;
                _slider.MaxValue.Value = MaxValue.Value;
                _Scale._scaleImpl.MaxValue = MaxValue.Value;
                this._Scale._scaleImpl.ItemDataType = ((ItemBase)this._slider.VWItem).DataType;
                this._Scale._scaleImpl.ItemDecPoint = this._slider.VWItem.DecPoint;

                // Unlike OnChange, the unit class is set only when the item has one and unit
                // conversion is on. Otherwise it is cleared, and the ItemInfo is disposed
                // afterwards.
                ItemInfo inf = new ItemInfo(((ItemBase)this._slider.VWItem).Name);
                if (inf != null)
                {
                    if ((inf.UnitClass != null) && (this._slider.VWItem.UnitConversion))
                        this._Scale._scaleImpl.UnitClass = inf.UnitClass;
                    else
                        this._Scale._scaleImpl.UnitClass = null;
                    inf.Dispose();
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"></see> event.
        /// </summary>
        /// <param name="pe">A <see cref="T:System.Windows.Forms.PaintEventArgs"></see> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Layout is computed lazily here, so many changes between two paints cost only one
            // recalculation. Drawing order is border, label, then scale; the child slider paints
            // itself as a child control.
            Graphics g = pe.Graphics;
            Rectangle rect = ClientRectangle;
            if (_recalculateAll)
            {
                CalculateAll();
            }
            base.OnPaint(pe);
            // rect is passed by reference, so DrawBorder may change the local copy. The layout
            // does not depend on that, because CalculateAll reads ClientRectangle itself.
            _Border.DrawBorder(g, ref rect);
            if (_Label.IsVisible)
            {
                _Label.Draw(g);
            }
            _Scale._scaleImpl.Draw(g);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Resize"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            // Every size change invalidates the whole layout before the base class raises Resize.
            _recalculateAll = true;
            Invalidate();
            base.OnResize(e);
        }

        /// <summary>
        /// Tells the host which event agent types this control supports: input control events and
        /// analog item events.
        /// </summary>
        public override Type[] GetSupportedEventAgents()
        {
            return new Type[] {typeof (InputControlEventAgent), typeof (AnalogItemEventAgent)};
        }

        /// <summary>
        /// Matches the DefaultEvent attribute on the class.
        /// </summary>
        public override string GetDefaultEvent()
        {
            return "Change";
        }


        /// <summary>
        /// Checks the dirty flag again, so it does nothing when it is called without a pending
        /// change.
        /// </summary>
        private void CalculateAll()
        {
            if (_recalculateAll)
            {
                // Shrinks the client area by the border width and InnerMargin on every side.
                // Example: a 100x200 client area with border 2 and margin 5 leaves 86x186 before
                // the label is removed.
                Rectangle clientRect = ClientRectangle;
                clientRect.Inflate(-_Border.CalculatedWidth, -_Border.CalculatedWidth);
                clientRect.Inflate(-_InnerMargin, -_InnerMargin);
                // Removes the label band first, so the scale and the slider share only the area
                // below or above it.
                this.CalculateLabelRect(ref clientRect);
                Rectangle clientRect2 = clientRect;
                CalculateScaleRect(ref clientRect2);
                // This call both stores the scale's OuterRect and shrinks clientRect to the band
                // beside the scale where the slider sits.
                CalculateScaleRect(ref clientRect);
                // Must come after the scale layout, because InitSlider reads the scale's ValueRect
                // and ValueToPosition results.
                this.InitSlider(clientRect);
                _recalculateAll = false;
            }
        }

        private void CalculateLabelRect(ref Rectangle clientRect)
        {
            Rectangle textRect = clientRect;
            // A band is reserved when the label is visible or when item text is used, even if the
            // label itself is hidden.
            if ((_Label.IsVisible) || (_UseItemText))
            {
                // The band height is SizeRatio times the current height, truncated to an integer.
                // Example: height 186 and ratio 0.2 give 37.
                textRect.Height = (int)((double)clientRect.Height*_Label.SizeRatio);
                if (_LabelPosition == LabelPositions.Primary)
                {
                    // Primary puts the label at the top, so the rest starts below the label and
                    // Padding. Example: label 37 and padding 4 move Y down by 41 and leave a
                    // height of 145.
                    clientRect.Y += textRect.Height;
                    clientRect.Y += _Padding;
                }
                else
                {
                    // Secondary puts the label at the bottom of the area. Y is not moved; Padding
                    // is taken only from the height.
                    textRect.Y = clientRect.Bottom - textRect.Height;
                }
                clientRect.Height -= textRect.Height;
                _Label.ClientRect = textRect;
                clientRect.Height -= _Padding;
            }
        }

        private void CalculateScaleRect(ref Rectangle clientRect)
        {
            // Primary counts up or to the right, and Secondary reverses this to down or to the
            // left. This is set again on every layout, overriding what the Direction setter chose.
            switch (_ValueDirection)
            {
                case ValueDirections.Primary:
                    switch (this._slider.Direction)
                    {
                        case SliderDirections.Vertical:
                            this._Scale._scaleImpl.Direction = MelveLor.Forms.Direction.Up;
                            break;
                        case SliderDirections.Horizontal:
                            this._Scale._scaleImpl.Direction = MelveLor.Forms.Direction.Right;
                            break;
                    }
                    break;

                case ValueDirections.Secondary:
                    switch (this._slider.Direction)
                    {
                        case SliderDirections.Vertical:
                            this._Scale._scaleImpl.Direction = MelveLor.Forms.Direction.Down;
                            break;
                        case SliderDirections.Horizontal:
                            this._Scale._scaleImpl.Direction = MelveLor.Forms.Direction.Left;
                            break;
                    }
                    break;
            }
            Rectangle scaleRect = clientRect;
            switch (this._slider.Direction)
            {
                case SliderDirections.Vertical:
                    {
                        // The thumb reaches half its length past each end of the value range. The
                        // scale is therefore inset by that overhang minus its own value padding,
                        // and never by a negative amount. Example: SliderSize 20 and
                        // ValuePadding.Top 3 give a start inset of 10 - 3 - 1 = 6.
                        int sliderStartOffset = Math.Max((int)(this._SliderSize/2d) - this._Scale._scaleImpl.ValuePadding.Top - 1, 0);
                        // Subtracting half from the whole keeps odd sizes exact: for 21, the start
                        // uses 10 and the end uses 11.
                        int sliderEndOffset = Math.Max((int)this._SliderSize - (int)(this._SliderSize/2d) - this._Scale._scaleImpl.ValuePadding.Bottom, 0);
                        scaleRect.Y = clientRect.Top + sliderStartOffset;
                        scaleRect.Height = clientRect.Height - sliderStartOffset - sliderEndOffset;
                        if (this._Scale.Position == ScalePositions.Primary)
                        {
                            // With the scale on the left, it takes SizeRatio of the width after
                            // padding, plus its right value padding. The slider band starts after
                            // the scale and padding, overlapping by that value padding. Example:
                            // width 86, padding 4, ratio 0.5 and right padding 2 give a scale 43
                            // wide and a band shifted by 45 that is 41 wide.
                            scaleRect.Width = (int)((clientRect.Width - this._Padding)*this._Scale.SizeRatio) + this._Scale._scaleImpl.ValuePadding.Right;
                            clientRect.X += (scaleRect.Width + this._Padding - this._Scale._scaleImpl.ValuePadding.Right);
                            clientRect.Width -= (scaleRect.Width + this._Padding - this._Scale._scaleImpl.ValuePadding.Right);
                        }
                        else
                        {
                            // With the scale on the right, the same width is taken from the right
                            // edge. The slider band keeps its X and only loses width.
                            scaleRect.Width = (int)((clientRect.Width - this._Padding)*this._Scale.SizeRatio) + this._Scale._scaleImpl.ValuePadding.Left;
                            scaleRect.X = clientRect.Right - scaleRect.Width;
                            clientRect.Width -= (scaleRect.Width + this._Padding - this._Scale._scaleImpl.ValuePadding.Left);
                        }
                        break;
                    }
                case SliderDirections.Horizontal:
                    {
                        // Same as the vertical case with the axes swapped, using left and right
                        // value padding. sliderStartOffsetY holds the inset at the end side, and
                        // no extra pixel is taken at the start.
                        int sliderStartOffsetX = Math.Max((int) (this._SliderSize/2d) - this._Scale._scaleImpl.ValuePadding.Left, 0);
                        int sliderStartOffsetY = Math.Max((int) this._SliderSize - (int) (this._SliderSize/2d) - this._Scale._scaleImpl.ValuePadding.Right, 0);
                        scaleRect.X = clientRect.Left + sliderStartOffsetX;
                        scaleRect.Width = clientRect.Width - sliderStartOffsetX - sliderStartOffsetY;
                        if (this._Scale.Position == ScalePositions.Primary)
                        {
                            // With the scale on top, the slider band moves down by the scale
                            // height plus Padding, minus the bottom value padding.
                            scaleRect.Height = (int) ((clientRect.Height - this._Padding)*this._Scale.SizeRatio) + this._Scale._scaleImpl.ValuePadding.Bottom;
                            clientRect.Y += (scaleRect.Height + this._Padding - this._Scale._scaleImpl.ValuePadding.Bottom);
                            clientRect.Height -= (scaleRect.Height + this._Padding - this._Scale._scaleImpl.ValuePadding.Bottom);
                        }
                        else
                        {
                            // With the scale at the bottom, it is anchored to the bottom edge, and
                            // the slider band keeps its Y.
                            scaleRect.Height = (int) ((clientRect.Height - this._Padding)*this._Scale.SizeRatio) + this._Scale._scaleImpl.ValuePadding.Top;
                            scaleRect.Y = clientRect.Bottom - scaleRect.Height;
                            clientRect.Height -= (scaleRect.Height + this._Padding - this._Scale._scaleImpl.ValuePadding.Top);
                        }
                        break;
                    }
            }
            // Only the outer rectangle is set here. InitSlider then reads the scale's ValueRect
            // and value positions.
            this._Scale._scaleImpl.OuterRect = scaleRect;
        }

        private void InitSlider(Rectangle clientRect)
        {
            // Mirrors the scale position into the slider's StyleDirection.
            switch (_Scale.Position)
            {
                case ScalePositions.Primary:
                    _slider.StyleDirection = StyleDirections.Primary;
                    break;
                case ScalePositions.Secondary:
                    _slider.StyleDirection = StyleDirections.Secondary;
                    break;
            }
            // The travel distance in pixels is the difference between the scale positions of the
            // minimum and the maximum. For vertical sliders the sign is flipped. Example:
            // positions 180 and 20 give -160, which is stored as 160.
            int min = _Scale._scaleImpl.ValueToPosition(_slider.MinValue.Value);
            int max = _Scale._scaleImpl.ValueToPosition(_slider.MaxValue.Value);
            int valDif = max - min;
            if (_slider.Direction == SliderDirections.Vertical)
            {
                valDif = -valDif;
            }
            _slider.Distance = valDif;
            // The cross-axis coordinate comes from the slider band. Along the travel axis, the
            // thumb is centred on the start of the value range: left or right edge when
            // horizontal, bottom or top edge when vertical, following ValueDirection. Example:
            // ValueRect.Y 10, height 150 and SliderSize 20 give Y = 150.
            Point point = clientRect.Location;
            if (_slider.Direction == SliderDirections.Horizontal)
            {
                if (this.ValueDirection == ValueDirections.Primary)
                {
                    point.X = this._Scale._scaleImpl.ValueRect.X - (int) (this._SliderSize/2d);
                }
                else
                {
                    point.X = this._Scale._scaleImpl.ValueRect.X + this._Scale._scaleImpl.ValueRect.Width - (int) (this._SliderSize/2d);
                }
            }
            else if (this.ValueDirection == ValueDirections.Primary)
            {
                point.Y = this._Scale._scaleImpl.ValueRect.Y + this._Scale._scaleImpl.ValueRect.Height - (int) (this._SliderSize/2d);
            }
            else
            {
                point.Y = this._Scale._scaleImpl.ValueRect.Y - (int) (this._SliderSize/2d);
            }
            this._slider.ControlLocation = point;
            // The thumb length runs along the travel axis, and the other dimension fills the
            // slider band, so the child control covers the whole band beside the scale.
            if (_slider.Direction == SliderDirections.Horizontal)
            {
                _slider.Size = new Size((int) _SliderSize, clientRect.Height);
            }
            else
            {
                _slider.Size = new Size(clientRect.Width, (int) _SliderSize);
            }
        }

        /// <summary>
        /// Draws a groove centred on the child slider along the travel axis: an outer rectangle in
        /// the system dark control colour and an inner black one. The second value is read from the
        /// value rectangle's height or width and swapped with the start if it is smaller, and the
        /// pen is disposed afterwards.
        /// </summary>
        private void DrawBackgroundStyle(Graphics g)
        {
            if (this.Direction == SliderDirections.Vertical)
            {
                int middle = this._slider.Width/2 + this._slider.Left;
                int start = this._Scale._scaleImpl.ValueRect.Top;
                int end = this._Scale._scaleImpl.ValueRect.Height;
                if (start > end)
                {
                    int tmp = start;
                    start = end;
                    end = tmp;
                }
                Pen stylePen = new Pen(SystemColors.ControlDark);
                g.DrawRectangle(stylePen, middle - 1, start, 3, end);
                stylePen.Color = Color.Black;
                g.DrawRectangle(stylePen, middle, start + 1, 1, end - 1);
                stylePen.Dispose();
            }
            else
            {
                int middle = this._slider.Height/2 + this._slider.Top;
                int start = this._Scale._scaleImpl.ValueRect.Left;
                int end = this._Scale._scaleImpl.ValueRect.Width;
                if (start > end)
                {
                    int tmp = start;
                    start = end;
                    end = tmp;
                }
                Pen stylePen = new Pen(SystemColors.ControlDark);
                g.DrawRectangle(stylePen, start, middle - 1, end, 3);
                stylePen.Color = Color.Black;
                g.DrawRectangle(stylePen, start + 1, middle, end - 1, 1);
                stylePen.Dispose();
            }
        }

        /// <summary>
        /// A layout change inside the scale only marks this control dirty; the actual work waits
        /// for the next paint.
        /// </summary>
        private void _scaleImpl_LayoutChanged(object sender, EventArgs e)
        {
            this._recalculateAll = true;
            this.Invalidate();
        }

        /// <summary>
        /// The reverse path of OnChangeEventMin and OnChangeEventMax. When the scale changes its
        /// own limits, they are copied into this control's AnalogValue objects, and their Change
        /// events then update the slider.
        /// </summary>
        private void _scaleImpl_LimitsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MinValue")
            {
                this._MinValue.Value = this._Scale._scaleImpl.MinValue;
            }
            if (e.PropertyName == "MaxValue")
            {
                this._MaxValue.Value = this._Scale._scaleImpl.MaxValue;
            }
        }

        /// <summary>
        /// Switches logarithmic mode off again and then throws NotSupportedException. Whoever
        /// enabled the mode gets the exception, and Enabled is already false at that point.
        /// </summary>
        private void Logarithm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this._Scale.Logarithm.Enabled)
            {
                this._Scale.Logarithm.Enabled = false;
                throw new NotSupportedException("Logarithm is not supported for ExtendedSlider.");
            }
        }

        /// <summary>
        /// Tritt ein, wenn sich die Position für das Label ändert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Label_ViewChanged(object sender, EventArgs e)
        {
            // A label move or resize changes how much space the scale and the slider get, so the
            // whole layout is recomputed.
            this._recalculateAll = true;
            Invalidate();
        }

        /// <summary>
        /// Tritt ein, wenn sich die Eigenschaft im Label ändert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Label_PropertyChanged(object sender, TextRegion.PropertyChangedEventArgs e)
        {
            // Acts only when item text is used and the label's own text differs from the item
            // text, and then forces a relayout. Removing and adding the handler again leaves the
            // number of subscriptions unchanged.
            if ((_UseItemText) && (Label.Text.Text != ((ItemBase)VWItem).Text))
            {
                _Label.PropertyChanged -= new TextRegion.PropertyChangedHandler(Label_PropertyChanged);
                _Label.PropertyChanged += new TextRegion.PropertyChangedHandler(Label_PropertyChanged);
                _recalculateAll = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Tritt ein, wenn sich die Sprache in RaldeRen ändert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLanguageChange(object sender, LanguageChangeEventArgs e)
        {
            // Item text and unit text can depend on the language, so both are read again. Unlike
            // the property setters, this only repaints and does not set the dirty flag.
            if (_UseItemText)
            {
                _Label.ExternalText = ((ItemBase)_slider.VWItem).Text;
            }
            if (_useItemUnit)
            {
                _Scale._scaleImpl.Unit.ExternalText = _slider.VWItem.UnitText;
            }
            else
            {

                _Scale.Unit.ExternalText = null;
            }
            Invalidate();
        }

        private void Slider_Change(object sender, AnalogChangeEventArgs e)
        {
            // Routed through the overridable OnChange with this control as sender, so the
            // configuration refresh and the unit text update run before subscribers are called.
            OnChange(this, e);
        }

        private void Slider_ChangedByEditing(object sender, AnalogChangeEventArgs e)
        {
            OnChangedByEditing(this, e);
        }

        private void Slider_EditStateChange(object sender, EditStateChangeEventArgs e)
        {
            if (this.EditStateChange != null)
            {
                this.EditStateChange(this, e);
            }
        }

        private void Slider_Scroll(object sender, SliderScrollEventArgs e)
        {
            // A new argument object is built from the child's values instead of passing e on.
            this.OnScroll(new SliderScrollEventArgs(e.previousValue, e.newValue));
        }

        private void Slider_VerifyEditValue(object sender, VerifyAnalogEditValueEventArgs e)
        {
            if (this.VerifyEditValue != null)
            {
                this.VerifyEditValue(this, e);
            }
        }

        /// <summary>
        /// Focus sits on the child slider, so its focus events drive this control's base handlers.
        /// That raises this control's GotFocus and LostFocus and keeps SelectedExtendedSlider
        /// pointing at the focused instance.
        /// </summary>
        private void Slider_GotFocus(object sender, EventArgs e)
        {
            base.OnGotFocus(e);
            SelectedExtendedSlider = this;
        }

        private void Slider_LostFocus(object sender, EventArgs e)
        {
            base.OnLostFocus(e);
            // Set to null without checking which instance the static field currently refers to.
            SelectedExtendedSlider = null;
        }

        /// <summary>
        /// Enter and Leave of the child are passed to this control's base handlers in the same way
        /// as focus.
        /// </summary>
        private void Slider_Enter(object sender, EventArgs e)
        {
            base.OnEnter(e);
        }

        private void Slider_Leave(object sender, EventArgs e)
        {
            base.OnLeave(e);
        }

        private bool IsNumericDataType(DataTypes dataType)
        {
            // Returns true only for the listed data type values: VT_I1, VT_I2, VT_I4, VT_R4,
            // VT_UI1, VT_UI2, VT_UI4, and the array forms of VT_I1, VT_UI1, VT_UI2 and VT_UI4. Any
            // other value returns false, and then Increment and Decrement do nothing.
            switch (dataType)
            {
                case DataTypes.VT_I1 | DataTypes.VT_ARRAY:
                case DataTypes.VT_I2:
                case DataTypes.VT_I4:
                case DataTypes.VT_I1:
                case DataTypes.VT_R4:
                case DataTypes.VT_UI1:
                case DataTypes.VT_UI1 | DataTypes.VT_ARRAY:
                case DataTypes.VT_UI2:
                case DataTypes.VT_UI2 | DataTypes.VT_ARRAY:
                case DataTypes.VT_UI4:
                case DataTypes.VT_UI4 | DataTypes.VT_ARRAY:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Works on the item's EditableValue, not on the slider position. If subtracting the step
        /// would go below MinValue, the minimum is written only when the distance to it is smaller
        /// than the step and the value is not already at it. Example: value 3, step 5, minimum 0: 3
        /// - 5 = -2 &lt; 0, 3 &lt; 5 and 3 is not 0, so 0 is written.
        /// </summary>
        public void Decrement(double value)
        {
            if (IsNumericDataType(((ItemBase) this._slider.VWItem).DataType))
            {
                double num = Convert.ToDouble(this._slider.VWItem.EditableValue);
                double dpTo = num - value;
                double min = this._MinValue.Value;
                if (dpTo < min)
                {
                    if ((num - min < value) && (num != min))
                    {
                        this._slider.VWItem.EditableValue = min;
                    }
                }
                else
                {
                    this._slider.VWItem.EditableValue = dpTo;
                }
            }
        }

        /// <summary>
        /// Mirrors Decrement toward MaxValue. Example: value 98, step 5, maximum 100: 98 + 5 = 103
        /// &gt; 100, 98 - 100 = -2 &lt; 5 and 98 is not 100, so 100 is written. Within range, the
        /// sum is written directly.
        /// </summary>
        public void Increment(double value)
        {
            if (IsNumericDataType(((ItemBase) this._slider.VWItem).DataType))
            {
                double num = Convert.ToDouble(this._slider.VWItem.EditableValue);
                double dpTo = num + value;
                double max = this._MaxValue.Value;
                if (dpTo > max)
                {
                    if ((num - max < value) && (num != max))
                    {
                        this._slider.VWItem.EditableValue = max;
                    }
                }
                else
                {
                    this._slider.VWItem.EditableValue = dpTo;
                }
            }
        }

        #region RaldeRen.NET

        /// <summary>
        /// Angebundene RaldeRenPrz. anknüpfen
        /// </summary>
        public override void AttachItems()
        {
            // The base class attaches first. Then the slider's item and both limits are each
            // attached only if they are not attached yet, so repeated calls do not attach anything
            // twice.
            base.AttachItems();
            if (!((ItemBase)_slider.VWItem).IsAttached) _slider.AttachItem();
            if (!_MaxValue.IsAttached) _MaxValue.Attach();
            if (!_MinValue.IsAttached) _MinValue.Attach();
        }

        /// <summary>
        /// Angebundene RaldeRenPrz. vom MelveLor abmelden
        /// </summary>
        public override void DetachItems()
        {
            // Mirrors AttachItems: only objects that are currently attached are detached, after
            // the base class.
            base.DetachItems();
            if (((ItemBase)_slider.VWItem).IsAttached) _slider.DetachItem();
            if (_MaxValue.IsAttached) _MaxValue.Detach();
            if (_MinValue.IsAttached) _MinValue.Detach();
        }

        #endregion RaldeRen.NET
    }
}
