/*
 * Holds the column-header settings (font, font class and visibility) of an AlarmLine, shown in the
 * designer as an expandable property. Each setter that changes the view raises ViewChanged so the
 * owner can react. Font falls back to the parent's font, then to CtrlPaint.DefaultFont. A font
 * class replaces Font through LocalizedFont, but only once OnEndInit has cleared the loading flag.
 * InternalFont wraps the effective font, and that wrapper's FontChanged writes back into Font.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms.Alarm
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AlarmLineHeader
    {
        private AlarmLine _parent;

        [Description("Wird ausgelöst, wenn sich die Ansicht der Spaltenköpfe ändert")]
        public event EventHandler ViewChanged;

        #region Properties

        private MelveLor.LanguageSwitching.LocalizedFont _localizedFont = new MelveLor.LanguageSwitching.LocalizedFont();
        /// <summary>Determines if this props already loaded during design (Special FB)</summary>
        private bool
            m_bLoading = true;

        #region Font
        private Font _Font;
        [Description("Legt die Schriftart der Spaltenköpfe fest")]
        public Font Font
        {
            // Only an explicitly set font is returned; null means inherit, first from the parent,
            // then from the default.
            get { return _Font != null ? _Font : (_parent != null ? _parent.Font : CtrlPaint.DefaultFont); }
            set
            {
                _Font = value;
                FireViewChanged();
            }
        }

        private bool ShouldSerializeFont()
        {
            // With a font class set, the font is derived from that class at OnEndInit, so the
            // explicit font is not written out.
            return _Font != null && String.IsNullOrEmpty(_localizedFont.FontClass);
        }

        private void ResetFont()
        {
            _Font = null;
            FireViewChanged();
        }

        /// <summary>Gets or sets the font coloring depending on the current language settings</summary>
        [DefaultValue(""), Description("Legt den Bezug zu einer Fontklasse fest"), Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
        public string FontClass {
            get { return _localizedFont.FontClass; }
            set {
                _localizedFont.FontClass = value;
                // While loading, resolving the class is deferred to OnEndInit; ViewChanged still
                // fires.
                if (!m_bLoading) UpdateFont();
                FireViewChanged();
            }
        }
        #endregion Font

        #region Visible

        private bool _Visible = true;
        /// <summary>Bestimmt die Sichtbarkeit der Spaltenköpfe bzw. der beschreibenden Texte</summary>
        [Description("Legt fest, ob die Spaltenköpfe/die beschreibenden Texte sichtbar sein sollen"), DefaultValue(true)]
        public bool Visible
        {
            get { return _Visible; }
            set
            {
                _Visible = value;
                FireViewChanged();
            }
        }
        #endregion Visible

        #region InternalFontProperty

        private InternalFont _InternalFont = new InternalFont();
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public InternalFont InternalFont
        {
            get
            {
                // Each read builds a fresh wrapper from the current effective Font and moves the
                // subscription to it, so only the latest wrapper's changes reach Font.
                _InternalFont.FontChanged -= _InternalFont_FontChanged;
                _InternalFont = new InternalFont(Font);
                _InternalFont.FontChanged += _InternalFont_FontChanged;
                return _InternalFont;
            }
            set
            {
                _InternalFont.FontChanged -= _InternalFont_FontChanged;
                _InternalFont = value;
                // Goes through the Font setter, so ViewChanged is raised.
                Font = _InternalFont.GetFont();
                _InternalFont.FontChanged += _InternalFont_FontChanged;
            }
        }

        void _InternalFont_FontChanged(object sender, EventArgs e)
        {
            Font = _InternalFont.GetFont();
        }
        #endregion InternalFontProperty

        #endregion Properties

        #region constructor/destructor
        public AlarmLineHeader(AlarmLine alarmLine)
        {
            _parent = alarmLine;
            // The initial wrapper is hooked here; Dispose unhooks whichever wrapper is current
            // then.
            _InternalFont.FontChanged += _InternalFont_FontChanged;
        }
        #endregion constructor/destructor

        #region methods

        /// <summary>When overridden in a derived class, performs the initialization commands without committing
        /// to the end of the intialization process (e.g. do not fire an update).</summary>
        public virtual void OnBeginInit()
        {
            m_bLoading = true;
        }

        /// <summary>When overridden in a derived class, finally ends the initialization process.</summary>
        public virtual void OnEndInit()
        {
            m_bLoading = false;
            UpdateFont();
        }

        public void UpdateFont()
        {
            // An empty class leaves Font as it is, and so does a null result from GetFont.
            if (!String.IsNullOrEmpty(_localizedFont.FontClass))
            {
                var font = _localizedFont.GetFont();
                if (font != null)
                    Font = font;
            }
        }

        public override string ToString()
        {
            // Returning an empty string keeps the collapsed property grid row blank.
            return "";
        }

        private void FireViewChanged()
        {
            // With no subscribers nothing happens; the null check avoids a NullReferenceException.
            if (ViewChanged != null)
                ViewChanged(this, new EventArgs());
        }

        public void Dispose()
        {
            _InternalFont.FontChanged -= _InternalFont_FontChanged;
        }
        #endregion methods
    }
}
