/*
 * A page element that prints a date and time on a printer form. Its text comes from the
 * DateTimeFormat applied to the current time or, once a process variable is named in VWItem, to
 * that variable's value. OnEndInit and Initialize rebuild that text, and RenderOnPage draws it
 * with the font scaled by ScaleY. A font class from language switching, when set, replaces the
 * control font, and FontChanged keeps _font in step otherwise. AttachItems and DetachItems toggle
 * the variable link, and Dispose unhooks handlers before releasing the format and item.
 */
using System;
using System.Drawing.Printing;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Resources;
using MelveLor.LanguageSwitching;
using MelveLor.Forms.Internals;
using MelveLor.Internals;

using MelveLor.Project;
using MelveLor.Internals.DataAccess;
using MelveLor.DataAccess;

namespace MelveLor.Forms.Printing
{
   /// <summary>
   /// The designer type is loaded by name from a separate design assembly, so this assembly keeps
   /// no compile-time reference to it.
   /// </summary>
   [Designer("MelveLor.Forms.Printing.Design.DateTimeDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
   [Description("Steuerelement zur Ausgabe von Datum und Uhrzeit auf einem Druckerformular")]
    public class DateTime : PageElement, IVariableContainer
    {
        /// <summary>
        /// Ausrichtung des Textes
        /// </summary>
        private ContentAlign _textAlign = ContentAlign.TopLeft;

        /// <summary>
        /// fontclass
        /// </summary>
        private LocalizedFont _localizedFont = new LocalizedFont();

        /// <summary>
        /// Datums-/Zeitformat
        /// </summary>
        private DateTimeFormat _format = new DateTimeFormat();

        /// <summary>
        /// Item
        /// </summary>
        private Item _item = new Item();

        #region Ctor

        /// <summary>
        /// Initialisiert eine neue Instanz der DateTime-Klasse
        /// </summary>
        public DateTime()
        {
            // Format-Property überwachen
            _format.PropertyChanged += new EventHandler(_format_PropertyChanged);

            // Formats the current time at construction, so the element has text before
            // initialization runs.
            base._text = _format.FormatDateTime(System.DateTime.Now);

            // The item is attached right away; AttachItems re-attaches only after a DetachItems
            // call.
            _item.Attach();

            this.FontChanged += new EventHandler(DateTime_FontChanged);
        }

        /// <summary>
        /// With no font class set, the control font is copied into _font for rendering; with a font
        /// class, UpdateFont alone decides _font.
        /// </summary>
        void DateTime_FontChanged(object sender, EventArgs e)
        {
            if( string.IsNullOrEmpty(_localizedFont.FontClass) )
            {
                this._font = this.Font;
            }
        }

        /// <summary>
        /// Wird aufgerufen, wenn sich eine Property der Format-Klasse ändert
        /// </summary>
        void _format_PropertyChanged(object sender, EventArgs e)
        {
            // Only repaints; _text is not re-formatted here and changes only in OnEndInit,
            // Initialize or OnTextChanged.
            this.Invalidate();
        }

        /// <summary>
        /// Ressourcen freigeben
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are removed before their sources are disposed, and the item is detached
                // before it is disposed.
                this.FontChanged -= new EventHandler(DateTime_FontChanged);
                _format.PropertyChanged -= new EventHandler(_format_PropertyChanged);
                _format.Dispose();

                _item.Detach();
                _item.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Wird am Anfang der Initialisierung aufgerufen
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
            // Resolves the font class first, because during loading the FontClass setter skips
            // UpdateFont outside design mode.
            UpdateFont();

            _text = _format.FormatDateTime(System.DateTime.Now);
            // The current time is the default. With a named item, its value is converted with
            // Convert.ToDateTime when attached; when not attached, DateTime.MinValue is formatted.
            if (string.IsNullOrEmpty(_item.Name) == false)
            {
                if (_item.IsAttached)
                {
                    _text = _format.FormatDateTime(Convert.ToDateTime(_item.Value));
                }
                else
                {
                    _text = _format.FormatDateTime(Convert.ToDateTime(System.DateTime.MinValue));
                }
            }

            base.OnEndInit();
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialize()
        {
            // Same text rule as OnEndInit, but without refreshing the font.
            base.Initialize();

            _text = _format.FormatDateTime(System.DateTime.Now);
            if (string.IsNullOrEmpty(_item.Name) == false)
            {
                if (_item.IsAttached)
                {
                    _text = _format.FormatDateTime(Convert.ToDateTime(_item.Value));
                }
                else
                {
                    _text = _format.FormatDateTime(Convert.ToDateTime(System.DateTime.MinValue));
                }
            }
        }

        #endregion //Ctor


        #region Methoden

        /// <summary>
        /// Rendert das Element im Bezug einer Seite
        /// </summary>
        /// <param name="graphics">GDI+-Zeichenfläche</param>
        /// <param name="bounds">Abschneidebereich</param>
        public override void RenderOnPage(Graphics graphics, Rectangle bounds)
        {
            base.RenderOnPage(graphics, bounds);

            // The font size is scaled to the page: a 10 pt font with ScaleY 1.5 renders at 15 pt.
            // This temporary font is disposed right after drawing.
            Font sizedFont = new Font(_font.Name, _font.Size * this.ScaleY, _font.Style);

            CtrlPaint.DrawText(graphics, this._text, sizedFont, _foreColor, bounds, this.TextAlign);

            sizedFont.Dispose();
        }

        /// <summary>
        /// Wird beim Ändern der Text-Property aufgerufen
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            // Copies the Text property into _text, replacing any formatted date until the next
            // OnEndInit or Initialize.
            _text = this.Text;

            Invalidate();
        }

        #endregion //Methoden


        #region Properties

        /// <summary>
        /// Ruft die Ausrichtung des Textes ab oder legt sie fest
        /// </summary>
        [Description("Legt die Position des Textes innerhalb des Steuerelementes fest")]
        [Category("Appearance")]
        [DefaultValue(ContentAlign.TopLeft)]
        public ContentAlign TextAlign
        {
            get
            {
                return _textAlign;
            }
            set
            {
                // Repaints only when the alignment really changes.
                if (value != _textAlign)
                {
                    _textAlign = value;
                    Invalidate();
                }
            }
        }


        /// <summary>
        /// Legt den Bezug auf eine Fontklasse aus der Sprachumschaltung fest
        /// </summary>
        [DefaultValue("")]
        [Description("Legt den Bezug auf eine Fontklasse aus der Sprachumschaltung fest")]
        [Category("Appearance")]
        [Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public string FontClass
        {
            get { return _localizedFont.FontClass; }
            set
            {
                if (value != _localizedFont.FontClass)
                {
                    _localizedFont.FontClass = value;
                    // While loading outside design mode, the font update is left to OnEndInit.
                    if (!_bLoading || ProjectInfo.IsInDesignMode)
                    {
                        UpdateFont();
                    }
                }
            }
        }

        /// <summary>
        /// Legt eine (sprachumschaltbare) Formatierung für die Ausgabe fest
        /// </summary>
        [Description("Legt eine (sprachumschaltbare) Formatierung für die Ausgabe fest")]
        public DateTimeFormat Format
        {
            // Read-only; changes to the format's own properties reach this element through its
            // PropertyChanged handler.
            get
            {
                return _format;
            }
        }

        /// <summary>
        /// Ruft die Anbindung an die Prozess-Variable ab oder legt sie fest
        /// </summary>
        [Description("Anbindung an eine Prozessvariable")]
        [Category("MelveLor")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Item VWItem
        {
            // Only the instance is exposed; the designer serializes its contents, and a non-empty
            // Name makes the text show the variable's value.
            get
            {
                return _item;
            }
        }

        #endregion


        /// <summary>
        /// Does nothing when no font class is set or the class yields no font; otherwise it sets
        /// Font, mirrors it into _font and repaints.
        /// </summary>
        private void UpdateFont()
        {
            if (!string.IsNullOrEmpty(_localizedFont.FontClass))
            {
                Font fnt = _localizedFont.GetFont();
                if( fnt != null )
                {
                    this.Font = fnt;
                    this._font = this.Font;

                   this.Invalidate();
                 }
            }
        }

        protected virtual void OnLocalizedTextChange(Object sender, TextChangeEventArgs e)
        {
        }

        #region IAttachedAutomation Members

        /// <summary>
        /// The IsAttached check makes repeated calls harmless.
        /// </summary>
        public void AttachItems()
        {
            if (!_item.IsAttached)
            {
                _item.Attach();
            }
        }

        /// <summary>
        /// Detaches only if attached, so it can be called more than once.
        /// </summary>
        public void DetachItems()
        {
            if (_item.IsAttached)
            {
                _item.Detach();
            }
        }

        #endregion
    }
}
