/*
 * Prints the value of one bound process variable on a print form, with an optional label region
 * above it or to its left and an optional unit region to its right. Changes from the bound item,
 * from either text region or from their borders trigger Invalidate. A change to a region's size
 * ratio or visibility also re-runs Initialize. Initialize formats the value into a cached string
 * and refreshes the cached label and unit texts. RenderOnPage computes the layout for the given
 * bounds on every call and then draws the label, the unit and the value. Loading detaches the item
 * in OnBeginInit, then OnEndInit resolves the font, reattaches the item and initializes.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

using MelveLor.Internals.DataAccess;
using MelveLor.DataAccess;
using MelveLor.Forms.Internals;
using MelveLor.LanguageSwitching;
using MelveLor.Project;

namespace MelveLor.Forms.Printing {
    [Description("Steuerelement zur Ausgabe eines Prozessvariablenwertes auf einem Druckerformular")]
	[Designer("MelveLor.Forms.Printing.Design.VariableDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	public class Variable : MelveLor.Forms.Printing.PageElement, MelveLor.Forms.IVariableContainer {
		private MelveLor.Forms.Format m_eFormat;
		private VarOutRegionLayouts m_eLayout;
		private bool m_bUseItemUnit;
		private bool m_bUseItemText;
		private ContentAlign m_textAlign = ContentAlign.TopLeft;
		private LocalizedFont m_LocalizedFont = new LocalizedFont();
		private Item _item = new Item();
		private TextRegion m_Unit = new TextRegion();
		private TextRegion m_Label = new TextRegion();
		/// <summary>
		/// Area left for the value text after the label, the unit and the padding are taken out;
		/// ConfigureLayout recomputes it on every render.
		/// </summary>
		private Rectangle m_rcData = new Rectangle(0, 0, 0, 0);
		/// <summary>
		/// Gap in pixels between the value area and its neighbouring regions, split by
		/// ConfigureLayout into a base part and an odd remainder.
		/// </summary>
		private int m_nPadding = 2;
		private string m_strLabelText = "";
		private string m_strUnitText = "";
		/// <summary>
		/// Formatted value cached by Initialize. In design mode RenderOnPage recomputes it on every
		/// render.
		/// </summary>
		private string m_strItemValue = "";

		/// <summary>
		/// Both TextRegion children report their property changes here, which turns them into
		/// repaints or re-initialization of this control. VWItem returns _item, so two handlers on
		/// the same Change event end in Invalidate.
		/// </summary>
		public Variable() {
            _item.Change += new ChangeHandler(OnChange);
            m_Label.PropertyChanged += new TextRegion.PropertyChangedHandler(TextRegionPropertyChanged);
            m_Label.Border.PropertyChanged += new PropertyChangedEventHandler(Border_PropertyChanged);
            m_Unit.PropertyChanged += new TextRegion.PropertyChangedHandler(TextRegionPropertyChanged);
            m_Unit.Border.PropertyChanged += new PropertyChangedEventHandler(Border_PropertyChanged);
            VWItem.Change += new ChangeHandler(VWItem_Change);
        }

        /// <summary>
        /// Unsubscribes before the item is detached and disposed, so no change notification reaches
        /// a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            VWItem.Change -= new ChangeHandler(VWItem_Change);
            _item.Detach();
            _item.Dispose();
            base.Dispose(disposing);
        }

        private void VWItem_Change(object sender, ChangeEventArgs e)
        {
            Invalidate();
        }

		private void Border_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Invalidate();
		}

		/// <summary>
		/// Size ratio and visibility change how space is shared, so these re-run Initialize; every
		/// change still repaints.
		/// </summary>
		private void TextRegionPropertyChanged(object sender, TextRegion.PropertyChangedEventArgs e)
		{
			if (e.Property == TextRegionProperties.SizeRatio
				|| e.Property == TextRegionProperties.Visibility)
			{
				Initialize();
			}
			Invalidate();
		}

		/// <summary>
		/// Detaching during loading keeps the item inactive while its properties are still being
		/// set.
		/// </summary>
		protected override void OnBeginInit()
		{
			base.OnBeginInit();
            _item.Detach();
		}

		/// <summary>
		/// The font is resolved before the item is attached and before base.OnEndInit. Initialize
		/// runs last, when the name, format and item binding are all loaded.
		/// </summary>
		protected override void OnEndInit()
		{
			UpdateFont();
            if (!_item.IsAttached)
            {
                _item.Attach();
            }
			base.OnEndInit();

            Initialize();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Initialize();
		}

        /// <summary>
        /// Refreshes the cached value, label and unit strings and re-resolves the font.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Only in run mode does UseItemUnit copy the item's unit text into the unit region
            // here.
            if (ProjectInfo.IsInRunMode)
            {
                StringBuilder txtBuilder = new StringBuilder(NumToStringConverter.FormatValueString(this.VWItem, this.Format, ProjectInfo.IsInDesignMode));
                m_strItemValue = txtBuilder.ToString();
                if (m_bUseItemUnit)
                {
                    m_Unit.Text.TextGroup = "";
                    m_Unit.Text.Text = VWItem.UnitText;
                }
            }
            else
            {
                // Outside run mode an unbound item shows the control's name as a placeholder; a
                // bound item is formatted with the design-mode flag set to true.
                if (string.IsNullOrEmpty(VWItem.Name))
                {
                    m_strItemValue = this.Name;
                }
                else
                {
                    StringBuilder txtBuilder = new StringBuilder(NumToStringConverter.FormatValueString(this.VWItem, this.Format, true));
                    m_strItemValue = txtBuilder.ToString();
                }
            }
            // Snapshots taken here are what RenderOnPage draws for the label and unit in design
            // mode when UseItemText or UseItemUnit is set.
            m_strLabelText = m_Label.Text.DisplayText;
            m_strUnitText = m_Unit.Text.DisplayText;
            UpdateFont();
        }

		/// <summary>
		/// Splits the bounds, shrunk by one pixel on each side, among the label, value and unit
		/// areas. Example for 102x52 bounds, LabelTop, both ratios 0.5 and padding 2: the inner
		/// rect is (1,1,100,50) and the label gets height 25. The value area starts at y 26 with
		/// height 25, and the unit is 50 wide at x 51. Padding then shrinks the label to 24, moves
		/// the value and unit down to y 27 with height 24, and moves the unit to x 52 with width
		/// 49. The value area ends up 49 wide.
		/// </summary>
		private void ConfigureLayout(Rectangle bounds)
		{
			Rectangle rcClient = bounds;
			rcClient.Inflate(-1,-1);

			Rectangle rcData = rcClient;
			if (m_Label.IsVisible)
			{
				m_Label.ClientRect = rcClient;
				switch (m_eLayout)
				{
					case VarOutRegionLayouts.LabelTop:
						// Ceiling favours the label, so a 51-pixel inner height at ratio 0.5 gives
						// the label 26 and the value 25.
						m_Label.Height = (int)Math.Ceiling(rcClient.Height * m_Label.SizeRatio);

						rcData.Height = rcClient.Height - m_Label.Height;
						rcData.Location = new Point(rcClient.Left, m_Label.ClientRect.Bottom);

						break;
					case VarOutRegionLayouts.LabelLeft:

						// In LabelLeft layout the label keeps the full inner height; the value
						// area begins at the label's right edge.
						int nWidth = (int)Math.Ceiling(rcClient.Width * m_Label.SizeRatio);

						m_Label.Width = nWidth;
						m_Label.Width = nWidth;

						rcData.Location = new Point(m_Label.ClientRect.Right, rcClient.Top);
						rcData.Width = rcClient.Width - nWidth;

						break;
				}
			}
            m_rcData = rcData;
			if (m_Unit.IsVisible)
			{
				// Unit width is a share of the whole inner width, not of what remains after a
				// left-side label, and is taken from the right end of the value area.
				int nUnitWidth = (int)Math.Ceiling(rcClient.Width * m_Unit.SizeRatio);

				m_rcData.Width = rcData.Width - nUnitWidth;

				m_Unit.Location = new Point(m_rcData.Right, m_rcData.Top);
				m_Unit.Width = nUnitWidth;
				m_Unit.Height = rcData.Height;
			}

			// Splits the padding into a base and an odd remainder: padding 3 gives nSpace 1 and
			// nSpaceR 1, and padding 2 gives 1 and 0.
			int nSpace = (int)Math.Floor(m_nPadding / 2.0);
			int nSpaceR = (m_nPadding % 2 > 0 ? 1 : 0);

			if (nSpace > 0 || nSpaceR > 0)
			{
				if (m_Label.IsVisible)
				{
					switch (m_eLayout)
					{
						case VarOutRegionLayouts.LabelTop:
							// The label gives up the full padding, but the value area moves by
							// only nSpace, so nSpaceR pixels of gap remain between them.
							m_Label.Height -= (nSpace + nSpaceR);

							m_rcData.Y += nSpace;
							m_rcData.Height -= nSpace;

							if (m_Unit.IsVisible)
							{
								m_Unit.Y += nSpace;
								m_Unit.Height -= nSpace;
							}

							break;
						case VarOutRegionLayouts.LabelLeft:
							m_Label.Width -= (nSpace + nSpaceR);

							m_rcData.X += nSpace;
							m_rcData.Width -= nSpace;

							break;
					}
				}

				// The unit shifts right by the full padding while the value area shrinks by
				// nSpace, leaving a gap between value and unit.
				if (m_Unit.IsVisible)
				{
					m_Unit.X += nSpace + nSpaceR;
					m_Unit.Width -= (nSpace + nSpaceR);

					m_rcData.Width -= nSpace;
				}
			}
		}

		public override void RenderOnPage(Graphics g, Rectangle bounds)
		{
			base.RenderOnPage(g, bounds);
			ConfigureLayout(bounds);

			if (m_Label.IsVisible)
			{
                // In design mode a label bound to the item text draws the snapshot from
                // Initialize. Otherwise the empty string makes the region draw its own current
                // text.
                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                {
                    string text = m_bUseItemText ? m_strLabelText : "";
                    m_Label.DrawRegion(g, text, true);
                }
                else
                {
                    m_Label.DrawRegion(g, "", true);
                }
			}

			if (m_Unit.IsVisible)
			{
                if (MelveLor.Project.ProjectInfo.IsInDesignMode)
                {
                    string text = m_bUseItemUnit ? m_strUnitText : "";
                    m_Unit.DrawRegion(g, text, true);
                }
                else
                {
                    m_Unit.DrawRegion(g, "", true);
                }
			}

            // In design mode the value is reformatted on every render, so the preview follows item
            // or format changes without a new Initialize.
            if (MelveLor.Project.ProjectInfo.IsInDesignMode)
            {
                if (string.IsNullOrEmpty(VWItem.Name))
                {
                    m_strItemValue = this.Name;
                }
                else
                {
                    StringBuilder txtBuilder = new StringBuilder(NumToStringConverter.FormatValueString(this.VWItem, this.Format, true));
                    m_strItemValue = txtBuilder.ToString();
                }
            }

            // Uses the value area computed by ConfigureLayout, so the value never paints over the
            // label or unit regions.
            CtrlPaint.DrawText(g, m_strItemValue, Font, this._foreColor, m_rcData, TextAlign);
		}

		[Category("Behavior")]
		[Description("Legt fest, ob als Einheitentext der Text der aktiven Einheitenumrechnung angezeigt werden soll")]
		[DefaultValue(false)]
		public bool UseItemUnit
		{
			get
			{
				return m_bUseItemUnit;
			}
			// Turning the option on clears the unit region's text group and copies the item's unit
			// text into it. Turning it off leaves that text in place.
			set
			{
				m_bUseItemUnit = value;
				if (m_bUseItemUnit)
				{
					m_Unit.Text.TextGroup = "";
					m_Unit.Text.Text = VWItem.UnitText;
				}
				Invalidate();
			}
		}

		[Category("Behavior")]
		[Description("Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll")]
		[DefaultValue(false)]
		public bool UseItemText
		{
			get
			{
				return m_bUseItemText;
			}
			// Turning the option on clears the label's text group and copies the item's text into
			// it. Turning it off keeps the copied text.
			set
			{
				this.m_bUseItemText = value;
				if (m_bUseItemText)
				{
					m_Label.Text.TextGroup = "";
					m_Label.Text.Text = this.VWItem.Text;
				}
				Invalidate();
			}
		}

		[Category("Appearance")]
		[DefaultValue(VarOutRegionLayouts.LabelTop)]
		[Description("Legt die Position des Bereiches fest, der die Prozessvariablenbeschreibung enthält")]
		public VarOutRegionLayouts RegionLayout
		{
			get
			{
				return this.m_eLayout;
			}
			// Needs only a repaint, because ConfigureLayout reads the layout on every render.
			set
			{
				m_eLayout = value;
				Invalidate();
			}
		}

		[Description("Legt das Aussehen des Bereiches fest, der den Einheitentext darstellt")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextRegion Unit
		{
			get
			{
				return m_Unit;
			}
		}

		[Description("Legt das Aussehen des Bereiches fest, der die Itembeschreibung darstellt")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextRegion Label
		{
			get
			{
				return m_Label;
			}
		}

		[DefaultValue(ContentAlign.TopLeft)]
		[Description("Legt die Position des Textes innerhalb des Steuerelementes fest")]
		[Category("Appearance")]
		public ContentAlign TextAlign
		{
			get
			{
				return m_textAlign;
			}
			set
			{
				if (value != m_textAlign)
				{
					m_textAlign = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance")]
		[DefaultValue("")]
		[Editor("MelveLor.LanguageSwitching.Design.FontClassEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[Description("Legt den Bezug auf eine Fontklasse aus der Sprachumschaltung fest")]
		public string FontClass
		{
			get
			{
				return m_LocalizedFont.FontClass;
			}
			set
			{
				// During loading only the class name is stored. OnEndInit resolves the font once
				// loading is complete.
				if (value != m_LocalizedFont.FontClass)
				{
					m_LocalizedFont.FontClass = value;
					if (!_bLoading)
					{
						UpdateFont();
					}
				}
			}
		}

		[DefaultValue(MelveLor.Forms.Format.Number)]
		[Category("Appearance")]
		[Description("Legt das Ein-/Ausgabeformat bei numerischen Prozesswerten fest")]
		public virtual MelveLor.Forms.Format Format
		{
			get
			{
				return m_eFormat;
			}
			set
			{
				if (value != m_eFormat)
				{
					m_eFormat = value;
					Invalidate();
				}
			}
		}

		[Category("MelveLor")]
		[Description("Anbindung an eine Prozessvariable")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Item VWItem
		{
			get
			{
				return _item;
			}
		}

		private void OnChange(object sender, ChangeEventArgs e)
		{
			Invalidate();
		}

		/// <summary>
		/// An empty font class leaves the font alone. When the class yields no font, the current
		/// Font is still copied into _font.
		/// </summary>
		private void UpdateFont()
		{
			if (!string.IsNullOrEmpty(m_LocalizedFont.FontClass))
			{
				Font tmp = m_LocalizedFont.GetFont();

				if (tmp != null)
				{
					this.Font = tmp;
					Invalidate();
				}

				_font = this.Font;
			}
		}

        /// <summary>
        /// Attach and detach are guarded by IsAttached, so repeated calls do nothing.
        /// </summary>
        public void AttachItems()
        {
            if (!_item.IsAttached)
            {
                _item.Attach();
            }
        }

        public void DetachItems()
        {
            if (_item.IsAttached)
            {
                _item.Detach();
            }
        }
    }
}
