/*
 * Resolves the font for an owned visual element from three sources: an explicitly set font, a
 * named font class looked up through the language-switching localization, and a fallback to the
 * parent control's font or the default control font. Setting Font rebuilds an editable
 * InternalFont wrapper and subscribes to it, so edits made through the wrapper flow back into
 * Font. Changing the font class or the active language reapplies the localized font via
 * UpdateFont. Dispose must be called to detach from the localization object's language-change
 * event.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;

using MelveLor.LanguageSwitching;

namespace MelveLor.Forms.Internals
{
	public class FontClassDependentObject : IDisposable
	{

		#region "Events"

		public event EventHandler FontChanged;

		public event EventHandler FontClassChanged;

		#endregion


		#region "Events an Handler"

		protected LocalizedFont _localizedFont = new LocalizedFont();
		protected Localization _localization = new Localization();

		private Font _Font;
		private InternalFont _InternalFont = new InternalFont();

		#endregion


		#region "Constructor"

		public FontClassDependentObject()
		{
			this._localization.LanguageChange += this._localization_LanguageChange;
			_InternalFont.FontChanged += _internalFont_FontChanged;
		}

		~FontClassDependentObject() {
			// The finalizer path passes false, so it releases nothing; event unsubscription
			// happens only through Dispose().
			Dispose(false);
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) {
			if (disposing) {
				if (_localization != null) {
					_localization.LanguageChange -= _localization_LanguageChange;
					_localization.Dispose();
					_localization = null;
				}

				if (_InternalFont != null) {
					_InternalFont.FontChanged -= _internalFont_FontChanged;
					_InternalFont = null;
				}
			}
		}
		#endregion

		#region "Public Properties"

		[Description("Legt die Schriftart für die Datums-/Zeitangabe an der Zeitsachse fest")]
		public Font Font {
			// Falls back in order: explicit font, Parent's font, Control.DefaultFont; since Parent
			// returns null in this class, an unset font yields Control.DefaultFont unless a
			// subclass overrides Parent.
			get {
				if (_Font != null) {
					return _Font;
				} else if (Parent != null) {
					return Parent.Font;
				} else {
					return Control.DefaultFont;
				}
			}
			set {
				_Font = value;
				OnFontChanged();
			}
		}
		private bool ShouldSerializeFont() {
			// The designer writes the font only when it was set explicitly and no font class is
			// assigned, because with a font class it is read again from the localization.
			return _Font != null && string.IsNullOrEmpty(_localizedFont.FontClass);
		}

		private void ResetFont() {
			Font = null;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual InternalFont InternalFont {
			get { return _InternalFont;  }
			// The assigned wrapper is not kept: its font goes through the Font setter, which
			// builds a fresh wrapper in OnFontChanged.
			set {
				Font = value == null ? null : value.GetFont();
			}
		}

		private bool ShouldSerializeInternalFont() {
			return false;
		}

		private void _internalFont_FontChanged(object sender, EventArgs e) {
			Font = _InternalFont.GetFont();
		}

		[Description("Legt den Bezug zu einer Fontklasse aus der Sprachumschaltung fest")]
		[Category("Appearance")]
		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[DefaultValue("")]
		public string FontClass {
			get { return _localizedFont.FontClass; }
			set {
				// Assigning the same value is ignored, so no font update or event fires.
				if (_localizedFont.FontClass != value) {
					_localizedFont.FontClass = value;
					UpdateFont();
					OnFontClassChanged();
				}
			}
		}


		protected void UpdateFont() {
			// With an empty font class, or when the lookup yields null, the current font stays
			// unchanged; clearing the font class does not reset Font.
			if (!string.IsNullOrEmpty(_localizedFont.FontClass)) {
				Font fontLocalized = _localizedFont.GetFont();
				if (fontLocalized != null) {
					Font = fontLocalized;
				}
			}
		}

		private void _localization_LanguageChange(object sender, LanguageChangeEventArgs e) {
			UpdateFont();
		}

		protected virtual void OnFontClassChanged() {
			if (FontClassChanged !=  null) {
				FontClassChanged(this, EventArgs.Empty);
			}
		}


		protected virtual void OnFontChanged() {
			// The old wrapper is detached before it is replaced so that its later changes no
			// longer overwrite Font.
			if (_InternalFont != null) {
				_InternalFont.FontChanged -= _internalFont_FontChanged;
			}
			_InternalFont = _Font == null ? new InternalFont() : new InternalFont(_Font);
			if (_InternalFont != null) {
				_InternalFont.FontChanged += _internalFont_FontChanged;
			}

			if (FontChanged != null) {
				FontChanged(this, EventArgs.Empty);
			}
		}

		protected virtual Control Parent {
			get {
				return null;
			}
		}
		#endregion
	}
}
