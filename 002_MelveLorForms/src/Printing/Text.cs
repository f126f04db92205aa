/*
 * Prints a text on a form page, choosing between the control's own Text, the language-switched
 * state text and the linked item's text. getText makes that choice and caches it in _text, which
 * is refreshed on construction, initialization, item state changes, UseItemText changes and
 * localized text changes. RenderOnPage draws the cached _text with the cached _font. UpdateFont
 * takes the font from the font class, if one is set, and copies it into _font.
 */
using System;
using System.Drawing;
using MelveLor.LanguageSwitching;
using MelveLor.Forms.Internals;
using System.ComponentModel;
using MelveLor.Project;
using System.Drawing.Design;
using MelveLor.DataAccess;

namespace MelveLor.Forms.Printing
{
	/// <summary>
	/// Summary description for VWPrintText.
	/// </summary>
	[Description("Steuerelement, das einen Text (fest, variablenwertbezogen und/oder sprachumgeschaltet) auf einem Druckerformular darstellt")]
	public class Text : PageElement
	{
		private bool _useItemText = false;

		#region display properties
		private ContentAlign _textAlign = ContentAlign.TopLeft;

		private LocalizedStateText _localizedText = new LocalizedStateText();
		private LocalizedFont _localizedFont = new LocalizedFont();

		private StateItem _Item = new StateItem();
		#endregion display properties

		public Text()
		{
			// Wired before the first getText so that later localized text changes keep Text and
			// _text in step.
			_localizedText.StateTextChange += new StateTextChangeHandler(OnLocalizedStateTextChange);
			_text = getText();
			_Item.Change += new StateChangeHandler(_Item_Change);
			this.TextChanged += new EventHandler(Text_TextChanged);
		}

		private void Text_TextChanged(object sender, EventArgs e)
		{
			// Only pushes Text into the localized text when it differs from DisplayText, so a Text
			// that already equals DisplayText is not written back.
			if (!this.Text.Equals(_localizedText.DisplayText))
			{
				_localizedText.Text = this.Text;
			}
			Invalidate();
		}

		private void _Item_Change(object sender, StateChangeEventArgs e)
		{
			// Loads the localized text for the item's new state before getText runs, so the
			// recomputed text reflects that state.
			_localizedText.LoadStateText(e.State);
			_text = getText();
			Invalidate();
		}

		protected override void Dispose(bool disposing)
		{
			_localizedText.Dispose();
			base.Dispose(disposing);
		}

		private bool ShouldSerializeFont()
		{
			// Font is serialized only when no font class is set.
			if (!String.IsNullOrEmpty(FontClass)) return false;
			return true;
		}

		protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}
		protected override void OnEndInit()
		{
			// FontClass changes made while loading skip UpdateFont, so the font is applied here
			// once loading ends. The item is attached only if it is not already attached.
			UpdateFont();
			if (!_Item.IsAttached) _Item.Attach();
			_text = getText();
			base.OnEndInit();
		}

		public override void Initialize()
		{
			base.Initialize();
			UpdateFont();
			_text = getText();
		}

		public override void RenderOnPage(Graphics graphics, Rectangle bounds)
		{
			// In design mode the text is recomputed on every render; otherwise the cached _text is
			// drawn.
			if (ProjectInfo.IsInDesignMode)
			{
				_text = getText();
			}
			base.RenderOnPage(graphics, bounds);

			CtrlPaint.DrawText(graphics, _text, _font, ForeColor, bounds, TextAlign);
		}



		/// <summary>
		/// Priority: with UseItemText set and an item that has a non-empty name, the item's text
		/// wins; otherwise a non-empty localized DisplayText wins; otherwise Text. For example,
		/// with UseItemText false and DisplayText "Open", the result is "Open" whatever Text holds.
		/// </summary>
		public string getText()
		{
			string text = this.Text;

			if (_useItemText && VWItem.Name != "")
			{
				text = VWItem.Text;
			}
			else
			{
				if (_localizedText.DisplayText.Length > 0)
				{
					text = _localizedText.DisplayText;
				}
			}

			return text;
		}

		#region public attributes

		[Description("Legt die Position des Textes innerhalb des Steuerelementes fest")]
		[Category("Appearance"), DefaultValue(ContentAlign.TopLeft)]
		public ContentAlign TextAlign
		{
			get { return _textAlign; }
			set
			{
				if (value != _textAlign)
				{
					_textAlign = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Legt den auf dem Steuerelement angezeigten sprach-/variablengesteuerten Text fest oder gibt ihn zurück")]
		public LocalizedStateText LocalizedText
		{
			get
			{
				return _localizedText;
			}
		}

		[Description("Legt den Bezug auf eine Fontklasse aus der Sprachumschaltung fest")]
		[Category("Appearance")]
		[DefaultValue("")]
		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public string FontClass
		{
			get { return _localizedFont.FontClass; }

			set
			{
				if (value != _localizedFont.FontClass)
				{
					_localizedFont.FontClass = value;
					if (!_bLoading) UpdateFont();
				}
			}
		}

		/// <summary>
		/// If true only the VWItem string is displayed in the text control
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Legt fest, dass das Steuerelement nur den zur angebundenen Prozessvariablen festgelegten sprachumschaltbaren Text anzeigen soll")]
		public bool UseItemText
		{
			get { return _useItemText; }
			set
			{
				_useItemText = value;
				_text = getText();
				Invalidate();
			}
		}

		/// <summary>
		/// Stored a referenace to the current item an the behavior of the textobject
		/// </summary>
		[Category("MelveLor")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Legt die Prozessvariable fest, deren Wertänderung die Auswahl des anzuzeigenden Textes ändert oder deren sprachumschaltbarer Text im Steuerelement dargestellt werden soll")]
		public StateItem VWItem
		{
			get { return _Item; }
		}
		#endregion public attributes

		#region private methods
		/// <summary>
		/// Update the font of the control
		/// </summary>
		private void UpdateFont()
		{
			//Falls eine Fontklasse gültig ist und von der Sprach- oder Fontumschaltung eine Schriftart geliefert wird
			//wird der Font des Steuerelements neu festgelegt
			if (!String.IsNullOrEmpty(_localizedFont.FontClass))
			{
				// A null font from the font class leaves the current Font in place.
				Font fnt = _localizedFont.GetFont();
				if (fnt != null)
				{
					Font = fnt;
					Invalidate();
				}
			}

			// Runs even without a font class, so _font always matches Font after this call.
			_font = Font;
		}

		#endregion private methods


		#region events
		protected virtual void OnLocalizedStateTextChange(object sender, StateTextChangeEventArgs e)
		{
			// Text is set only when getText gives a different value; _text then copies Text. The
			// font is refreshed only when the change came from an item value change.
			if (!getText().Equals(this.Text)) this.Text = getText();
			_text = this.Text;
			if (e.Cause == StateTextChangedBy.ItemValueChange) UpdateFont();
			Invalidate();
		}


		#endregion events
	}
}	//namespace MelveLor.Forms.Printing
