/*
 * Holds the display settings for one tab page's label: localized text, font, images, colors, size,
 * alignment and transparent color. Most public setters store the value and then raise
 * PropertyChanged so a listener can react; Size, Width, Height and UseMnemonic store silently. The
 * Font getter falls back from an explicit font to the parent's Parent font and then to
 * CtrlPaint.DefaultFont. A FontClass name is resolved through LocalizedFont when it is set and
 * again on every language switch reported by the Localization object, which the constructor
 * subscribes to and Dispose unsubscribes from.
 */
using System;
using System.Drawing;
using System.Drawing.Design;

using MelveLor.Forms.Internals;
using MelveLor.LanguageSwitching;

namespace MelveLor.Forms
{
    public class TabProperties : IDisposable
    {
        private LocalizedStateText m_LocalizedText = new LocalizedStateText();
        private Localization m_Localization = new Localization();
        private LocalizedFont m_LocalizedFont = new LocalizedFont();

        /// <summary>
        /// The subscription keeps this object reachable from m_Localization until Dispose removes
        /// it, so every instance should be disposed.
        /// </summary>
        public TabProperties()
        {
            // Wenn die Sprache umgeschaltet wird
            m_Localization.LanguageChange += new LanguageChangeHandler(this.Localization_LanguageChange);
        }

        /// <summary>
        /// The parent is used only by the Font getter's fallback chain.
        /// </summary>
        public TabProperties(TabPage parent)
            : this()
        {
            _parent = parent;
        }

        /// <summary>
        /// A fixed string, so a property grid shows "&lt;Settings&gt;" instead of the type name.
        /// </summary>
        override public string ToString()
        {
            return "<Settings>";
        }

        public void Dispose()
        {
            // A new delegate instance still removes the handler added in the constructor, because
            // delegate equality compares target and method.
            m_Localization.LanguageChange -= new LanguageChangeHandler(this.Localization_LanguageChange);
            m_Localization.Dispose();

            m_LocalizedText.Dispose();
        }

        #region Language control

        [System.ComponentModel.Description("Legt den auf dem Karteireiter angezeigten sprachgesteuerten Text fest oder gibt ihn zurück")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public LocalizedStateText LocalizedText
        {
            // Get-only: with DesignerSerializationVisibility.Content the designer writes the inner
            // properties of this object rather than replacing the instance.
            get { return m_LocalizedText; }
        }

        [
            System.ComponentModel.DefaultValue(""),
            System.ComponentModel.Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor)),
            System.ComponentModel.Description("Legt den Bezug zu einer Fontklasse fest")
        ]
        public string FontClass
        {
            get
            {
                return m_LocalizedFont.FontClass;
            }
            set
            {
                // A null or empty class name only clears the link; UpdateFont then leaves the
                // current font as it is.
                m_LocalizedFont.FontClass = value;

                // When a font is found it goes through the Font setter, so this setter raises
                // PropertyChanged twice: once there and once below.
                UpdateFont();

                // Property geändert
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.EventArgs());
            }
        }

        #endregion

        #region Font

        [System.ComponentModel.Description("Legt die Schriftart fest, die für die Beschriftung des Karteireiters verwendet wird")]
        public System.Drawing.Font Font
        {
            // Example: with no explicit font and a parent whose Parent exists, the tab uses that
            // control's font; with no parent at all it uses CtrlPaint.DefaultFont.
            get
            {
                if (m_Font != null) return m_Font;
                if (_parent != null && _parent.Parent != null) return _parent.Parent.Font;
                return CtrlPaint.DefaultFont;
            }
            set
            {
                // Null is accepted and clears the explicit font, so the getter falls back again.
                m_Font = value;

                // Property geändert
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// The designer finds ShouldSerializeFont and ResetFont by their names. With a FontClass
        /// the font is derived again at runtime, so writing it out as well would fix a font that
        /// the class should supply.
        /// </summary>
        bool ShouldSerializeFont()
        {
            // Don't serialize the Font if the FontClass is set.
            return m_Font != null && string.IsNullOrEmpty(m_LocalizedFont.FontClass);
        }

        /// <summary>
        /// Setting null brings back the fallback chain of the getter.
        /// </summary>
        void ResetFont()
        {
            this.Font = null;
        }

        /// <summary>
        /// Called from the FontClass setter and the language-change handler; a resolved font
        /// overwrites any explicit font in m_Font.
        /// </summary>
        private void UpdateFont()
        {
            if (!string.IsNullOrEmpty(m_LocalizedFont.FontClass))
            {
                Font font = m_LocalizedFont.GetFont();

                if (font != null)
                    this.Font = font;
            }
        }

        #endregion

        #region Image

        [
            System.ComponentModel.DefaultValue(null),
            System.ComponentModel.Description("Legt eine Grafik fest, die auf dem Karteireiter dargestellt werden soll")
        ]
        public System.Drawing.Image Image
        {
            get
            {
                return m_Image;
            }
            set
            {
                m_Image = value;

                // Property geändert
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.EventArgs());
            }
        }

        [
            System.ComponentModel.DefaultValue(null),
            System.ComponentModel.Description("Legt die Grafik auf dem Karteireiter fest, wenn die Karteikarte selektiert ist")
        ]
        public System.Drawing.Image ImageSelected
        {
            get
            {
                return m_ImageSelected;
            }
            set
            {
                m_ImageSelected = value;

                // Property geändert
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.EventArgs());
            }
        }

        #endregion

        #region Colors

        /// <summary>
        /// The "Control" default matches the field initializer, so the designer treats an untouched
        /// value as the default and does not serialize it; the same holds for the other three
        /// colors.
        /// </summary>
        [
            System.ComponentModel.DefaultValue(typeof(Color), "Control"),
            System.ComponentModel.Description("Legt die Hintergrundfarbe des Karteireiters fest, wenn die Karteikarte nicht selektiert ist")
        ]
        public System.Drawing.Color BackColor
        {
            get
            {
                return m_BackColor;
            }
            set
            {
                m_BackColor = value;

                // Property geändert
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.EventArgs());
            }
        }

        [
            System.ComponentModel.DefaultValue(typeof(Color), "Control"),
            System.ComponentModel.Description("Legt die Hintergrundfarbe des Karteireiters fest, wenn die Karteikarte selektiert ist\n")
        ]
        public System.Drawing.Color BackColorSelected
        {
            get
            {
                return m_BackColorSelected;
            }
            set
            {
                m_BackColorSelected = value;

                // Property geändert
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.EventArgs());
            }
        }

        [
            System.ComponentModel.DefaultValue(typeof(Color), "ControlText"),
            System.ComponentModel.Description("Legt die Textfarbe im Karteireiter fest, wenn die Karteikarte nicht selektiert ist")
        ]
        public System.Drawing.Color ForeColor
        {
            get
            {
                return m_ForeColor;
            }
            set
            {
                m_ForeColor = value;

                // Property geändert
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.EventArgs());
            }
        }

        [
            System.ComponentModel.DefaultValue(typeof(Color), "ControlText"),
            System.ComponentModel.Description("Legt die Textfarbe im Karteireiter fest, wenn die Karteikarte selektiert ist")
        ]
        public System.Drawing.Color ForeColorSelected
        {
            get
            {
                return m_ForeColorSelected;
            }
            set
            {
                m_ForeColorSelected = value;

                // Property geändert
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.EventArgs());
            }
        }

        #endregion

        #region Size

        /// <summary>
        /// Internal access writes into m_Size directly and raises no PropertyChanged.
        /// </summary>
        internal int Height
        {
            get
            {
                return m_Size.Height;
            }
            set
            {
                m_Size.Height = value;
            }
        }

        internal int Width
        {
            get
            {
                return m_Size.Width;
            }
            set
            {
                m_Size.Width = value;
            }
        }

        [System.ComponentModel.Description("Gibt die Größe des Karteireiters an")]
        public System.Drawing.Size Size
        {
            get
            {
                return m_Size;
            }
            // Replaces the whole size without raising PropertyChanged, unlike most other setters
            // here.
            set
            {
                m_Size = value;
            }
        }

        #endregion

        #region Align

        [System.ComponentModel.Description("Legt fest, wo die über 'Image' festgelegte Grafik auf dem Karteireiter dargestellt werden soll")]
        public MelveLor.Forms.ContentAlign ImageAlign
        {
            get
            {
                return m_ImageAlign;
            }
            set
            {
                m_ImageAlign = value;

                // Property geändert
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// ImageAlign has no DefaultValue attribute; this ShouldSerialize/Reset pair takes its
        /// place with MiddleCenter, the same value as the field initializer.
        /// </summary>
        bool ShouldSerializeImageAlign()
        {
            return (this.ImageAlign != ContentAlign.MiddleCenter);
        }

        void ResetImageAlign()
        {
            this.ImageAlign = ContentAlign.MiddleCenter;
        }

        [System.ComponentModel.Description("Legt fest, wo der Text auf dem Karteireiter dargestellt wird")]
        public MelveLor.Forms.ContentAlign TextAlign
        {
            get
            {
                return m_TextAlign;
            }
            set
            {
                m_TextAlign = value;

                // Property geändert
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Same pattern as for ImageAlign: only a value other than MiddleCenter is written out.
        /// </summary>
        bool ShouldSerializeTextAlign()
        {
            return (this.TextAlign != ContentAlign.MiddleCenter);
        }

        void ResetTextAlign()
        {
            this.TextAlign = ContentAlign.MiddleCenter;
        }

        #endregion

        #region TransparentColor

        /// <summary>
        /// The "Black" default matches m_clrTransparentColor's initializer.
        /// </summary>
        [
            System.ComponentModel.DefaultValue(typeof(Color), "Black"),
            System.ComponentModel.Description("Legt die Farbe fest, die als transparente Farbe in den Grafiken verwendet wird")
        ]
        public System.Drawing.Color TransparentColor
        {
            get
            {
                return m_clrTransparentColor;
            }
            set
            {
                m_clrTransparentColor = value;

                // Property geändert
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.EventArgs());
            }
        }

        #endregion

        #region UseMnemonic

        /// <summary>
        /// Hidden from the property grid, and its setter raises no PropertyChanged.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool UseMnemonic
        {
            get
            {
                return m_bUseMnemonic;
            }
            set
            {
                m_bUseMnemonic = value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with an empty EventArgs, so a handler cannot tell which property changed and has
        /// to read the values it needs again.
        /// </summary>
        public event System.EventHandler PropertyChanged;

        #endregion

        #region Variable Property
        private TabPage _parent;
        private System.Drawing.Font m_Font;
        private System.Drawing.Image m_Image;
        private System.Drawing.Image m_ImageSelected;
        private System.Drawing.Color m_BackColor = System.Drawing.SystemColors.Control;
        private System.Drawing.Color m_BackColorSelected = System.Drawing.SystemColors.Control;
        private System.Drawing.Color m_ForeColor = System.Drawing.SystemColors.ControlText;
        private System.Drawing.Color m_ForeColorSelected = System.Drawing.SystemColors.ControlText;
        /// <summary>
        /// A new tab starts at 80 by 80 until Size, Width or Height is set.
        /// </summary>
        private System.Drawing.Size m_Size = new System.Drawing.Size(80, 80);
        private ContentAlign m_ImageAlign = ContentAlign.MiddleCenter;
        private ContentAlign m_TextAlign = ContentAlign.MiddleCenter;
        private System.Drawing.Color m_clrTransparentColor = System.Drawing.Color.Black;
        private bool m_bUseMnemonic;

        #endregion

        #region Event-handling

        /// <summary>
        /// Re-resolves the font class in the new language; with no FontClass set it changes
        /// nothing.
        /// </summary>
        void Localization_LanguageChange(object sender, LanguageChangeEventArgs e)
        {
            this.UpdateFont();
        }
        #endregion
    }
}
