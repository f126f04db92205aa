/*
 * Holds the appearance settings of a table header (font, colors, alignment, height, visibility and
 * resizability), shown in the property grid as an expandable object. It also keeps the runtime
 * position and column-drag state. Each appearance setter raises ViewChanged so the owning control
 * can redraw. The font comes from an explicit Font, a localized font class, the parent control or
 * Control.DefaultFont, in that order. An InternalFont wrapper mirrors the current font, and its
 * change notifications are only recorded until OnEndInit ends loading, then applied once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using MelveLor.Forms.Internals;
using MelveLor.LanguageSwitching;
using MelveLor.Project;

namespace MelveLor.Forms
{
	/// <summary>
	/// This class contains all possible items in properties dialog of the AlarmList control
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Header
	{
		/// <summary>
		/// Initializes `Header` instance
		/// </summary>
		public Header()
		{
			// Subscribes to the initial wrapper; the Font setter later swaps the wrapper and moves
			// this subscription to the new one.
			_InternalFont.FontChanged += new EventHandler(_internalFont_FontChanged);
		}

        public override string ToString()
        {
            // Returns a fixed label, so the property grid shows this text instead of the type
            // name.
            return "<Settings>";
        }

        public override int GetHashCode()
        {
            // Combines the same fields that Equals compares, so equal headers produce equal
            // hashes. Position and drag state are left out of both.
            return _Alignment.GetHashCode() ^
                _BackColor.GetHashCode() ^
                Font.GetHashCode() ^
                _localizedFont.FontClass.GetHashCode() ^
                _ForeColor.GetHashCode() ^
                _Height ^
                _Resizable.GetHashCode() ^
                _UseHeaderAlignment.GetHashCode() ^
                _Visible.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is Header)
            {
                Header l = (Header)obj;
                if (l._Alignment.Equals(this._Alignment) &&
                    l._BackColor.Equals(this._BackColor) &&
                    object.Equals(l.Font, this.Font) &&
                    l._localizedFont.FontClass.Equals(this._localizedFont.FontClass) &&
                    l._ForeColor.Equals(this._ForeColor) &&
                    l._Height == this._Height &&
                    l._Resizable == this._Resizable &&
                    l._UseHeaderAlignment.Equals(this._UseHeaderAlignment) &&
                    l._Visible.Equals(this._Visible))
                {
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// Releases all resources.
		/// </summary>
		public virtual void Dispose()
		{
			if (_InternalFont != null)
			{
				// Removing a freshly created delegate works because delegate equality compares
				// target and method.
				_InternalFont.FontChanged -= new EventHandler(_internalFont_FontChanged);
				_InternalFont = null;
			}
		}

        public virtual void OnBeginInit()
        {
            // Starts deferring InternalFont change notifications until OnEndInit.
            m_bLoading = true;
        }

        public virtual void OnEndInit()
        {
            m_bLoading = false;

            // Applies a font change that arrived while loading, and only once, after loading has
            // ended.
            if (_internalFontChanged)
            {
                _internalFontChanged = false;
                this.Font = _InternalFont.GetFont();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Unterstützt die MelveLor Infrastruktur")]
        public MelveLor.Forms.Internals.InternalFont InternalFont
        {
            get { return _InternalFont; }
            set
            {
                // Does not keep the passed wrapper; its font goes through the Font setter, which
                // creates a new wrapper of its own.
                this.Font = value == null ? null : value.GetFont();
            }
        }

        private void _internalFont_FontChanged(object sender, EventArgs e)
        {
            // The flag is always set here. When not loading, the Font setter clears it again
            // immediately, so it stays set only for changes that arrive while loading.
            _internalFontChanged = true;

            if (!m_bLoading)
            {
                this.Font = _InternalFont.GetFont();
            }
        }

        [Description("Legt die Schriftart im Tabellenkopf fest")]
		public Font Font
		{
			get
			{
				// if adapter has a font, use it
				if (_Font != null)
				{
					return _Font;
				}

				// if container has a font, use it... The container font
				// itself might defer to the adapter, so this will work in
				// almost all cases
				if (_parent != null)
				{
					return _parent.Font;
				}

				// fallback on the default
				return Control.DefaultFont;
			}
			set
			{
                // Setting null drops the explicit font, so the getter falls back to the parent
                // control or the default font.
                _Font = value;

                if (_InternalFont != null)
                {
                    _InternalFont.FontChanged -= new System.EventHandler(_internalFont_FontChanged);
                }
                // Each assignment builds a new wrapper, and the old one is unsubscribed first, so
                // only the current wrapper can trigger _internalFont_FontChanged.
                _InternalFont = _Font == null ? new InternalFont() : new InternalFont(_Font);
                _internalFontChanged = false;

                if (_InternalFont != null)
                {
                    _InternalFont.FontChanged += new EventHandler(_internalFont_FontChanged);
                }

                this.FireViewChanged();
			}
		}

        private bool ShouldSerializeFont()
        {
            // An explicit font is serialized only when no font class is set, because with a font
            // class the font is rebuilt by UpdateFont.
            return _Font != null && String.IsNullOrEmpty(_localizedFont.FontClass);
        }

        private void ResetFont()
        {
            this.Font = null;
        }

        [DefaultValue("")]
        [Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Legt den Bezug auf eine Fontklasse aus der Sprachumschaltung fest")]
        public string FontClass
        {
            get { return _localizedFont.FontClass; }
            set
            {
                // Assigning the same class again does nothing, so no font reload or ViewChanged
                // happens.
                if (_localizedFont.FontClass != value)
                {
                    _localizedFont.FontClass = value;

                    UpdateFont();
                    FireViewChanged();
                }
            }
        }

        public void UpdateFont()
        {
            // Leaves the current font unchanged when no font class is set or the localized font
            // returns null.
            if (!String.IsNullOrEmpty(_localizedFont.FontClass))
            {
                Font font = _localizedFont.GetFont();
                if (font != null)
                {
                    this.Font = font;
                }
            }
        }

        [Description("Legt die Ausrichtung der Inhalte für alle Spalten im Steuerelement gemeinsam fest")]
        [Category("Appearance")]
		public HorizontalAlignment Alignment
		{
			get { return _Alignment;}
			set 
			{
				_Alignment = value; 
				FireViewChanged();
			}
		}

        private bool ShouldSerializeAlignment()
        {
            // Center matches the field's initial value, so only a changed alignment is serialized.
            return _Alignment != HorizontalAlignment.Center;
        }

        private void ResetAlignment()
        {
            Alignment = HorizontalAlignment.Center;
        }

        [Category("Appearance")]
        [DefaultValue(false)]
        [Description("Legt fest, ob die in 'Alignment' vorgenommene Eigenschaft eine Funktion hat")]
        public bool UseHeaderAlignment
        {
            get { return _UseHeaderAlignment; }
            set
            {
                // Only has an effect on drawing; AlarmListHeader uses Alignment in place of each
                // column's alignment while this is true.
                _UseHeaderAlignment = value;
                FireViewChanged();
            }
        }
        private bool _UseHeaderAlignment = false;

        /// <summary>
        /// Legt die Hintergrundfarbe des Tabellenkopfes fest
        /// </summary>
        [DefaultValue(typeof(Color), "Control")]
        [Description("Legt die Hintergrundfarbe des Tabellenkopfes fest")]
        [Category("Appearance")]
        public Color BackColor
        {
            get { return _BackColor; }
            set
            {
                _BackColor = value;
                FireViewChanged();
            }
        }

        /// <summary>
        /// Legt die Schriftfarbe des Tabellenkopfes fest
        /// </summary>
        [DefaultValue(typeof(Color), "ControlText")]
        [Description("Legt die Schriftfarbe des Tabellenkopfes fest")]
        [Category("Appearance")]
        public Color ForeColor
        {
            get
            {
                return _ForeColor;
            }
            set
            {
                _ForeColor = value;
                FireViewChanged();
            }
        }

        [Description("")]
        public event EventHandler ViewChanged;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Left
        {
            get { return this._Left; }

            // Negative values are silently ignored, and no ViewChanged is raised for position
            // changes.
            set { if (value >= 0) this._Left = value; }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Top
        {
            get { return this._Top; }
            set
            {
                if (value >= 0) this._Top = value;
            }
        }

        /// <summary>
        /// Legt die Höhe des Tabellenkopfes fest
        /// </summary>
        [Description("Legt die Höhe des Tabellenkopfes fest")]
        [DefaultValue(20)]
        public int Height
        {
            get
            {
                // A hidden header takes no space only in run mode, so it keeps its height at
                // design time.
                if (!this._Visible && ProjectInfo.IsInRunMode)
                {
                    return 0;
                }
                else
                    return this._Height;
            }
            set
            {
                // Values below 20 are ignored without raising ViewChanged. Example: setting 15
                // keeps the previous height.
                if (value >= 20)
                {
                    this._Height = value;
                    FireViewChanged();
                }
            }
        }

        /// <summary>
        /// Legt fest, ob der Tabellenkopf sichtbar sein soll
        /// </summary>
        [Description("Legt fest, ob der Tabellenkopf sichtbar sein soll")]
        [DefaultValue(true)]
        public bool Visible
        {
            get { return this._Visible; }
            set { this._Visible = value; FireViewChanged(); }
        }

        [Description("Legt fest, ob die Spaltenbreiten zur Laufzeit über Mausbedienung verändert werden können")]
        [DefaultValue(true)]
        public bool Resizable
        {
            get { return this._Resizable; }
            set
            {
                this._Resizable = value; FireViewChanged();
            }
        }

        internal void FireViewChanged()
        {
            // Raised even when the new value equals the old one, because the setters do not
            // compare.
            if (ViewChanged != null) ViewChanged(this, new EventArgs());
        }

        internal bool MouseInDragPosition
        {
            get { return _MouseInDragPosition; }
            set
            {
                this._MouseInDragPosition = value;
            }
        }

        internal virtual void StartDrag()
        {
            this._DragMode = true;
        }

        internal virtual void StartDrag(int x, int y)
        {
            this._DragMode = true;
        }

        internal virtual void StopDrag(int x, int y)
        {
            // Resetting to -1 marks that no column is dragged, which AlarmListHeader checks before
            // resizing.
            this._DragMode = false;
            this._DragedColumn = -1;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("")]
        internal bool DragMode
        {
            get { return _DragMode; }
        }

        internal int DragedColumn
        {
            get { return _DragedColumn; }
            set { this._DragedColumn = value; }
        }

        /// <summary>
        /// Starts true, so the header counts as loading from construction until OnEndInit is
        /// called.
        /// </summary>
        protected bool m_bLoading = true;
        private LocalizedFont _localizedFont = new LocalizedFont();
        private InternalFont _InternalFont = new InternalFont();
        private HorizontalAlignment _Alignment = HorizontalAlignment.Center;
        private Color _BackColor = SystemColors.Control;
        private Color _ForeColor = SystemColors.ControlText;
        private int _Height = 20;
        private bool _Visible = true;
        private bool _Resizable = true;

        /// <summary>
        /// Set by subclasses to the owning control; while it is null the Font getter falls back to
        /// Control.DefaultFont.
        /// </summary>
        protected Control _parent;

        private bool _internalFontChanged = false;

        /// <summary>
        /// Index into the owner's column collection; -1 means no column is being dragged.
        /// </summary>
        private int _DragedColumn = -1;
        private bool _MouseInDragPosition = false;
        private bool _DragMode = false;
        private int _Left;
        private int _Top;
        private Font _Font;
    }
}
