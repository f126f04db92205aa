/*
 * Draws a fill-level bar for one analog process item, with a scale, a text label, colored value
 * ranges from a limit collection and an optional reference point from which the bar grows in
 * either direction. Changes to the item, the min, max and reference values, the scale, the borders
 * or the label store new numbers, usually set m_bRecalculate, and invalidate. OnPaint then lays
 * out the label, scale and bar rectangles, rebuilds the pixel list ptsBarLimits and draws in a
 * fixed order. Item values arrive through OnChange, which keeps the previous value so the next
 * paint can test for limit crossings and raise Limit. The item is attached in OnEndInit or
 * AttachItems and released in DetachItems and Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using MelveLor.Project;

using MelveLor.DataAccess;
using System.Collections;
using MelveLor.LanguageSwitching;
using System.Drawing.Drawing2D;
using MelveLor.Forms.Internals;
using MelveLor.Internals.DataAccess;
using System.Runtime.CompilerServices;

namespace MelveLor.Forms {
	/// <summary>
	/// Steuerelement, das eine Füllstandsanzeige darstellt.
	/// </summary>
	[Designer("MelveLor.Forms.Design.BarDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	[DefaultEvent("Change"), Description("Steuerelement, das eine Füllstandsanzeige darstellt")]
	public class Bar : ControlBase {
		#region Fields
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		private ControlScale m_ControlScale = null;
		private ControlBorder m_Border = new ControlBorder();
		private ControlBorder m_DataBorder = new ControlBorder();
		private LimitCollection m_Limits = new LimitCollection();
		private TextRegion m_Label = new TextRegion();
		/// <summary>
		/// BarLimit entries in value order: the minimum edge, then one entry for each limit that
		/// differs from both min and max, then the maximum edge. CalculateBarLimitList rebuilds the
		/// list on every layout pass. DrawNonRefBar reads it as pairs of neighbouring entries, and
		/// DrawLimits draws a line for each entry marked paintable.
		/// </summary>
		private System.Collections.ArrayList ptsBarLimits;
		private Localization m_Localization = new Localization();

		/// <summary>
		/// Layout rectangles filled by OnPaint and CalculateScaleAndBarRect during a recalculation
		/// pass. Later paints reuse them until m_bRecalculate is set again. They hold the area left
		/// after border, margin and label, the bar, its data border, the label, the scale area and
		/// the copy of the scale area that is handed to the scale.
		/// </summary>
		private Rectangle m_rcBackground = new Rectangle(0, 0, 0, 0);
		private Rectangle m_rcBar = new Rectangle(0, 0, 0, 0);
		private Rectangle m_rcDataBorder = new Rectangle(0, 0, 0, 0);
		private Rectangle m_rcLabel = new Rectangle(0, 0, 0, 0);
		private Rectangle m_recScale = new Rectangle(0, 0, 0, 0);
		private Rectangle m_recRealScale = new Rectangle(0, 0, 0, 0);

		/// <summary>
		/// The m_dbl fields are cached copies of the AnalogValue objects below, refreshed by
		/// Initialize, RecalculateValues and the change handlers. Drawing and position calculations
		/// read only these copies.
		/// </summary>
		private double m_dblMinValue = 0; // letzter MinWert
		/// <summary>
		/// Holds the value from before the latest OnChange; TestLimit compares it with m_dblValue
		/// to find the direction of a limit crossing.
		/// </summary>
		private double m_dblLastValue; // letzter gemessener Wert

		private AnalogValue m_MinValue = new AnalogValue();
		private AnalogValue m_MaxValue = new AnalogValue();
		private AnalogValue m_ReferenzPoint = new AnalogValue();

		/// <summary>
		/// Reused position records for the current value and the reference point. DrawBar refreshes
		/// them before the bar drawing methods read them.
		/// </summary>
		private BarLimit actValuePosition = new BarLimit(0, 0, 0, 0, 0, true);
		private BarLimit referencePosition = new BarLimit(0, 0, 0, 0, 0, false);

		private double m_dblMaxValue = 100; // Gesamtwert des Bargraph
		private double m_dblValue = 100; // aktueller Balkenwert
		private double m_dblReferenzPoint = 50;
		/// <summary>
		/// Filled by RecalculateValues with the minimum and the limit values and read by
		/// GetLastLimit. It has 20 slots, and RecalculateValues writes Limits.Count + 1 of them.
		/// </summary>
		private double[] m_arrBarLimit = new double[20];
		/// <summary>
		/// The limit count, stored as a double and compared directly in the loops of
		/// RecalculateValues, GetLastLimit and FireLimitEvent.
		/// </summary>
		private double m_dblLimits = 4;

		private System.Drawing.Color m_clrRefLineColor = Color.White;
		private System.Drawing.Color m_clrLimitLineColor = Color.Gray;

		private LabelPositions m_enumLabelPosition = LabelPositions.Primary;

		private bool m_bMono = false; // Farbgebung einfarbig
		private bool m_bShowLimits = false; // show Limits with Linie
		private bool m_bDrawGradient = false; // fließender Farbübergang
		private bool m_bUseReference = false; // de-/activate ReferenzPoint
		private bool m_bShowNumericValue = false; // Anzeige des Zahlenwertes

		private int m_sReferenzLineSize = 1;
		private System.Drawing.Color m_clrDataBackColor = SystemColors.Control;

		private bool m_bUseItemText = false; // Slider-Label with Itemtext
		/// <summary>
		/// When true, a mono bar takes its color from GetMonoDrawColor, based on the range the
		/// value has reached. When false, it keeps the color of the first limit.
		/// </summary>
		private bool m_bChangeMono = true;

		/// <summary>
		/// OnPaint redoes the layout only while this flag is true and clears it afterwards, so a
		/// plain repaint reuses the stored rectangles. Any change that moves or resizes a part must
		/// set it before invalidating.
		/// </summary>
		private bool m_bRecalculate = true;
		private bool m_bLimitPending = false; // neuer Wert noch nicht auf Grenzen geprüft

		/// <summary>
		/// When the scale is hidden, CalculateScaleAndBarRect saves the scale's Display setting in
		/// m_internalScaleDisplay and switches it to RulerOnly. When the scale becomes visible
		/// again, the saved setting is put back. m_bLastVisibleState records which visibility the
		/// saved setting belongs to.
		/// </summary>
		private bool m_bLastVisibleState = true;
		private ScaleDisplay m_internalScaleDisplay;

		/// <summary>
		/// m_iMargin shrinks the area inside the outer border on all four sides. m_iPadding
		/// separates the bar from the scale and from the label.
		/// </summary>
		private int m_iPadding = 2;
		private int m_iMargin = 2;

		private AnalogItem m_Item = new AnalogItem();
		private bool _useItemUnit = false;

		#endregion

		#region Events
		/// <summary>
		/// Wird ausgelöst, wenn sich der angebundene Prozessvariablenwert ändert
		/// </summary>
		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn sich der angebundene Prozessvariablenwert ändert")]
		public event AnalogChangeHandler Change;
		/// <summary>
		/// Wird ausgelöst, wenn der maximal anzuzeigende Wert gändert wird
		/// </summary>
		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn sich der maximal anzuzeigende Wert (Eigenschaft 'MaxValue') ändert")]
		public event AnalogValueChangeEventHandler MaxValueChange;
		/// <summary>
		/// Wird ausgelöst, wenn der minimal anzuzeigende Wert gändert wird
		/// </summary>
		[Category("MelveLor")]
		[Description("Wird ausgelöst, wenn sich der minimal anzuzeigende Wert (Eigenschaft 'MinValue') ändert")]
		public event AnalogValueChangeEventHandler MinValueChange;
		/// <summary>
		/// Wird ausgelöst, wenn der Variablenwert einen Wertebereich verlässt oder genau auf der Grenze liegt.
		/// </summary>
		[Category("Behavior"), Description("Wird ausgelöst, wenn der Variablenwert einen Wertebereich verlässt oder genau auf der Grenze liegt.\n")]
		public event LimitEventHandler Limit;
		#endregion

		#region constructor/destructor

		///<summary>
		/// Constructor
		///</summary>
		public Bar() {
			// The scale is created in the constructor because it takes this control as an
			// argument, and a field initializer cannot use this. All subscriptions below depend on
			// it existing first.
			m_ControlScale = new ControlScale(this);
			InitializeComponent();
			// User painting into a double buffer, together with AllPaintingInWmPaint, skips a
			// separate background erase. ResizeRedraw repaints on every size change, and the
			// control cannot take focus.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Selectable, false);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			m_MaxValue.Value = 100;
			m_MinValue.Value = 0;
			// Each handler subscribed here updates cached numbers or flags and then invalidates.
			// Dispose removes these subscriptions again using matching delegates.
			m_MaxValue.Change += new AnalogValueChangeEventHandler(OnChangeEventMax);
			m_MinValue.Change += new AnalogValueChangeEventHandler(OnChangeEventMin);
			m_ReferenzPoint.Change += new AnalogValueChangeEventHandler(m_ReferenzPoint_Change);
			m_ControlScale.ViewChanged += new EventHandler(OnViewChanged);
			m_ControlScale._scaleImpl.LimitsChanged += new System.ComponentModel.PropertyChangedEventHandler(_scaleImpl_LimitsChanged);
			m_ControlScale._scaleImpl.LayoutChanged += new EventHandler(_scaleImpl_LayoutChanged);
			m_ControlScale._scaleImpl.Unit.PropertyChanged += new TextRegion.PropertyChangedHandler(Unit_PropertyChanged);
			m_ControlScale._scaleImpl.Unit.Border.Style = BorderStyle.None;
			m_Limits.CollectionChanged += new LimitCollection.LimitCollectionChangedHandler(LimitsCollectionChanged);
			m_Limits.ViewChanged += new EventHandler(LimitsViewChanged);
			m_Border.ViewChanged += new EventHandler(OnViewChangedBorder);
			m_DataBorder.ViewChanged += new EventHandler(OnViewChangedBorder);
			m_Label.PropertyChanged += new TextRegion.PropertyChangedHandler(Label_PropertyChanged);
			m_Label.ViewChanged += new EventHandler(Label_ViewChanged);
			m_Localization.LanguageChange += new LanguageChangeHandler(OnLanguageChange);

			ptsBarLimits = new System.Collections.ArrayList();
			ptsBarLimits.Clear();

			m_Border._parent = ControlBorder.RaldeRenControlType.Bar;
			m_Label.Border._parent = ControlBorder.RaldeRenControlType.TextRegion;
			ForeColor = System.Drawing.SystemColors.ControlText;
		}

		/// <summary>
		/// Only unit-text properties that change its size or presence (border, external text, font,
		/// size ratio, visibility) force a new layout; other changes just repaint. Nothing happens
		/// before initialization has finished or while loading.
		/// </summary>
		void Unit_PropertyChanged(object sender, TextRegion.PropertyChangedEventArgs e) {
			if (!m_bInitialized || m_bLoading) return;

			if ((e.Property == TextRegionProperties.Border) ||
				(e.Property == TextRegionProperties.ExternalText) ||
				(e.Property == TextRegionProperties.Font) ||
				(e.Property == TextRegionProperties.SizeRatio) ||
				(e.Property == TextRegionProperties.Visibility)) {

				m_bRecalculate = true;
			}
			Invalidate();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Removing a new delegate works because delegates compare equal when they name the
			// same method on the same object. After this block, none of the handlers added in the
			// constructor still points back at this control.
			m_Border.ViewChanged -= new EventHandler(OnViewChangedBorder);
			m_DataBorder.ViewChanged -= new EventHandler(OnViewChangedBorder);
			m_Label.PropertyChanged -= new TextRegion.PropertyChangedHandler(Label_PropertyChanged);
			m_Label.ViewChanged -= new EventHandler(Label_ViewChanged);
			m_ControlScale.ViewChanged -= new EventHandler(OnViewChanged);
			m_ControlScale._scaleImpl.LayoutChanged -= new EventHandler(_scaleImpl_LayoutChanged);
			m_ControlScale._scaleImpl.LimitsChanged -= new System.ComponentModel.PropertyChangedEventHandler(_scaleImpl_LimitsChanged);
			m_ControlScale._scaleImpl.Unit.PropertyChanged -= new TextRegion.PropertyChangedHandler(Unit_PropertyChanged);
			m_Limits.CollectionChanged -= new LimitCollection.LimitCollectionChangedHandler(LimitsCollectionChanged);
			m_Limits.ViewChanged -= new EventHandler(LimitsViewChanged);
			m_Localization.LanguageChange -= new LanguageChangeHandler(OnLanguageChange);
			m_MaxValue.Change -= new AnalogValueChangeEventHandler(OnChangeEventMax);
			m_MinValue.Change -= new AnalogValueChangeEventHandler(OnChangeEventMin);
			m_ReferenzPoint.Change -= new AnalogValueChangeEventHandler(m_ReferenzPoint_Change);

			// The limit collection's handlers are already gone, so change notifications raised
			// while emptying it no longer reach this control.
			while (ptsBarLimits.Count > 0) {
				ptsBarLimits.RemoveAt(0);
			}
			ptsBarLimits.Clear();

			while (m_Limits.Count > 0) {
				m_Limits.RemoveAt(0);
			}
			m_Limits.Clear();

			// DisposeItem detaches the item before disposing it, so no OnChange arrives while the
			// remaining child objects are disposed.
			DisposeItem();
			m_MinValue.Dispose();
			m_MaxValue.Dispose();
			m_ReferenzPoint.Dispose();
			m_Limits.Dispose();
			m_Label.Dispose();
			m_Localization.Dispose();
			m_ControlScale.Dispose();

			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component-Designer-generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			// 
			// Bar
			// 
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Clamps the reference value into the cached range. For example, with min 0 and max 100, a
		/// reference of 150 gives 100 and -5 gives 0. The caller must refresh m_dblMinValue and
		/// m_dblMaxValue first; Initialize and RecalculateValues do so just before calling it.
		/// </summary>
		private double GetReferenzPointValue() {
			if (m_ReferenzPoint.Value < m_dblMinValue) {
				return m_dblMinValue;
			}

			if (m_ReferenzPoint.Value > m_dblMaxValue) {
				return m_dblMaxValue;
			}
			return m_ReferenzPoint.Value;
		}

		/// <summary>
		/// Überschreibt OnBeginInit des Steuerelementes
		/// </summary>
		protected override void OnBeginInit() {
			// Passes the begin of initialization on to the label and the scale before the base
			// class, so they can hold back work until OnEndInit.
			m_Label.OnBeginInit();
			m_ControlScale.BeginInit();
			base.OnBeginInit ();
		}
		/// <summary>
		/// Überschreibt OnEndInit des Steuerelementes
		/// </summary>
		protected override void OnEndInit() {
			// Runs only once. The item is attached first so that Initialize sees whether it is
			// attached when picking the start value. Initialize runs before SetNumericValue
			// because the text is formatted from m_dblValue.
			if (!m_bInitialized) {
				AttachItemLogic();
				Initialize();
				SetNumericValue();
				m_Label.OnEndInit();
				m_ControlScale.EndInit();
			}
			base.OnEndInit ();
		}
		/// <summary>
		/// Attaches at once if there is no form, if the form does not implement IVariableActivator,
		/// if activation on load is requested, or if the form is already visible. Otherwise the
		/// item stays detached until AttachItems is called.
		/// </summary>
		private void AttachItemLogic() {
			Form form = FindForm();
			if (form != null && form is IVariableActivator) {
				IVariableActivator activator = (IVariableActivator)form;
				if (activator.VariableActivationMode == VariableActivationMode.ActivateOnLoad || form.Visible) { // attach logic
					AttachItem();
				}
			} else { // if not IVariableActivator, play safe
				AttachItem();
			}
		}
		/// <summary>
		/// Copies the configured range, reference, limit count and scale display state into the
		/// cached fields and forces a layout on the next paint.
		/// </summary>
		private void Initialize() {
			m_dblMinValue = m_MinValue.Value;
			m_dblMaxValue = m_MaxValue.Value;
			m_dblReferenzPoint = GetReferenzPointValue();
			m_dblLimits = m_Limits.Count;
			m_internalScaleDisplay = m_ControlScale.Display;
			m_bLastVisibleState = m_ControlScale.Visible;
			m_bRecalculate = true;

			// A detached item delivers no value, so the bar starts empty at the minimum. In the
			// designer it is shown full at the maximum instead, to preview the colors.
			if (!m_Item.IsAttached) {
				m_dblValue = m_dblMinValue;
			}
			if (this.DesignMode) {
				m_dblValue = m_MaxValue.Value;
			}
			// The scale gets the item's data type and decimal places for its labels. It gets a
			// unit class only when the item info has one and unit conversion is enabled; otherwise
			// the unit class is cleared.
			m_ControlScale._scaleImpl.ItemDataType = m_Item.DataType;
			m_ControlScale._scaleImpl.ItemDecPoint = m_Item.DecPoint;
			ItemInfo info = new ItemInfo(m_Item.Name);
			if(info!=null) {
				if(info.UnitClass!=null && VWItem.UnitConversion) {
					m_ControlScale._scaleImpl.UnitClass = info.UnitClass;
				} else {
					m_ControlScale._scaleImpl.UnitClass = null;
				}
				info.Dispose();
			}
			if (m_bUseItemText) { // Slider Label
				m_Label.ExternalText = m_Item.Text;
			}

			// With UseItemUnit the scale's unit text follows the item's unit text; clearing
			// ExternalText returns the unit to its own configured text.
			if (_useItemUnit) {
				m_ControlScale._scaleImpl.Unit.ExternalText = m_Item.UnitText;
			} else {
				m_ControlScale._scaleImpl.Unit.ExternalText = null;
			}
		}
		
		/// <summary>
		/// Überschreibt OnPaint um das Steuerelement zu zeichnen
		/// </summary>
		/// <param name="pe">PaintventArgs des Paint-Events</param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe) {
			// DrawBorder draws the outer border and shrinks rect by reference to the area inside
			// it. Only that inner area is filled with BackColor and then reduced by the margin.
			Graphics g = null;
				g = pe.Graphics;

			Rectangle rect = new Rectangle(0, 0, Width, Height);
			m_Border.DrawBorder(g, ref rect);
			g.FillRectangle(new SolidBrush(BackColor), rect);

			rect.Inflate(-m_iMargin, -m_iMargin);

			// Layout pass: all rectangles are computed here from the current size and settings,
			// then stored in fields for the drawing code below.
			if (m_bRecalculate) {
				// The scale became visible again since the last layout, so the Display setting
				// saved while it was hidden is restored.
				if (m_bLastVisibleState != m_ControlScale.Visible && m_ControlScale.Visible) {
					m_bLastVisibleState = m_ControlScale.Visible;
					m_ControlScale.Display = m_internalScaleDisplay;
				}

				// The label takes a band of SizeRatio times the remaining height. For example, a
				// ratio of 0.2 and a height of 100 give a 20 pixel band. A horizontal bar with its
				// scale on the secondary side gets the band at the bottom; every other case gets
				// it at the top.
				if (m_Label.IsVisible || m_bUseItemText) {
					m_rcLabel = rect;
					m_rcLabel.Height = (int)(m_Label.SizeRatio * rect.Height);
					if (this.Scale.Position == ScalePositions.Secondary &&
						((this.Direction == Direction.Right) || (this.Direction == Direction.Left))) {
						rect.Height -= m_rcLabel.Height;
						m_rcLabel.Y += rect.Height;
					} else {
						rect.Y += m_rcLabel.Height;
						rect.Height -= m_rcLabel.Height;
					}
				} else {
					m_rcLabel.Height = m_rcLabel.Width = m_rcLabel.X = m_rcLabel.Y = 0;
				}
				// The padding between label and bar is applied only when the label has text, on
				// the side where the label sits.
				if (m_iPadding > 0 && m_Label.Text.Text != "") {
					if (LabelPosition == LabelPositions.Primary) {
						rect.Y += m_iPadding;
						rect.Height -= m_iPadding;
					} else {
						rect.Height -= m_iPadding;
						m_rcLabel.Y += m_iPadding;
					}
				}

				// RecalculateValues must run before CalculateBar, which relies on the freshly
				// copied min and max when it positions the limits. While the form is loading, the
				// paint stops after the layout and draws nothing.
				m_rcBackground = rect;
				RecalculateValues();
				CalculateBar(g);
				m_Label.ClientRect = m_rcLabel;
				m_bRecalculate = false;
				if (m_bLoading) {
					return;
				}
			}
			
			// Parts are drawn in order: scale, label, data border with its fill, bar, limit and
			// reference lines, numeric text. Each later part paints over the earlier ones. Any
			// exception ends the paint silently, leaving what has been drawn so far.
			try {
				DrawScale(g);
				if (m_Label.IsVisible) {
					m_Label.Draw(g);
				}
				// A data border is drawn and then filled inside with DataBackColor. DrawBar fills
				// that area itself only when there is no data border.
				if (m_DataBorder.Style != BorderStyle.None) {
					Rectangle rcDataBorder = m_rcDataBorder;
					if (m_ControlScale.Visible) {
						if (m_ControlScale.Display != ScaleDisplay.RulerOnly 
							|| m_ControlScale.Display != ScaleDisplay.RulerOnlyScaleInvisible) {
							rcDataBorder.Height -= 1;
						}
					}
					m_DataBorder.DrawBorder(g, ref rcDataBorder);
					g.FillRectangle(new SolidBrush(this.DataBackColor), rcDataBorder);
				}
				// The bar drawing reads Limits[0].Color, so the bar is drawn only when at least
				// one limit exists.
				if (m_Limits.Count > 0) {
					DrawBar(g);
				}
				DrawLimits(g);
				DrawNumericValue(g);
				// The limit event is raised from painting, after m_dblLastValue was updated in
				// OnChange. It is tested once per new value, so repaints without a new value do
				// not repeat the last result.
				if (m_bLimitPending) {
					m_bLimitPending = false;
					FireLimitEvent();
				}
			}
			catch { }
		}

		/// <summary>
		/// The reference line is drawn whenever UseReference is set, even when ShowLimits is off.
		/// Limit lines are drawn only for entries marked paintable, which CalculateBarLimitList
		/// sets for limits inside the range.
		/// </summary>
		private void DrawLimits(Graphics g) {
			if (m_bUseReference) {
				DrawReferenzLine(g);
			}
			if (!m_bShowLimits) return;

			//Draw Limit Colored Lines
			Pen pen = new Pen(m_clrLimitLineColor);
			foreach (BarLimit var in ptsBarLimits) {
				if (var.bPaintAble) {
					switch (m_ControlScale._scaleImpl.Direction) {								// Linien
						case Direction.Up: //	| |      |   |
						case Direction.Down: //	| |      |   |
							g.DrawLine(pen, var.posX1, var.posY1, var.posX2 - 1, var.posY2);
							break;
						case Direction.Right: //	____      ----
							g.DrawLine(pen, var.posX1, var.posY1, var.posX2, var.posY2);
							break;
						case Direction.Left: //	----      _____
							g.DrawLine(pen, var.posX1, var.posY1, var.posX2, var.posY2);
							break;
					}
				}
			}
		}
		/// <summary>
		/// The scale must get the stored rectangle before every draw, because the same scale object
		/// also receives rectangles during layout.
		/// </summary>
		private void DrawScale(Graphics g) {
			m_ControlScale._scaleImpl.OuterRect = m_recRealScale;
			m_ControlScale._scaleImpl.Draw(g);
		}
		/// <summary>
		/// The value position is clamped to the range. For example, with max 100, a value of 120 is
		/// placed at 100 and one of -3 at the minimum. Inside the range, scValue keeps the value
		/// rounded to 6 decimals, while the position uses the exact value. The reference position
		/// is refreshed only in reference mode.
		/// </summary>
		private void DrawBar(Graphics g) {
			if (m_DataBorder.Style == BorderStyle.None) {
				g.FillRectangle(new SolidBrush(this.DataBackColor), m_rcDataBorder);
			}
			if (m_dblValue > m_dblMaxValue) {
				actValuePosition.scValue = m_dblMaxValue;
				CalculateValuePosition(m_dblMaxValue, ref actValuePosition);
			} else {
				if (m_dblValue < m_dblMinValue) {
					actValuePosition.scValue = m_dblMinValue;
					CalculateValuePosition(m_dblMinValue, ref actValuePosition);
				} else {
					actValuePosition.scValue = Math.Round(m_dblValue, 6);
					CalculateValuePosition(m_dblValue, ref actValuePosition);
				}
			}
			if (!m_bUseReference) {
				DrawNonRefBar(g);
			} else {
				referencePosition.scValue = m_dblReferenzPoint;
				CalculateValuePosition(m_dblReferenzPoint, ref referencePosition);
				DrawRefBar(g);
			}
		}

		/// <summary>
		/// Returns the value unchanged unless the item has unit conversion; in that case the item
		/// converts it.
		/// </summary>
		private void m_ItemCalculateValue(double normalizedValue, out double calculatedValue) {
			calculatedValue = normalizedValue;
			if(m_Item.UnitConversion) {
				m_Item.CalculateValue(normalizedValue, out calculatedValue);
			}
		}

		/// <summary>
		/// Numeric types with decimal places are formatted from the cached bar value after any unit
		/// conversion. String types, and values without decimal places, are formatted from the
		/// item's State. The result is stored for ValueText and drawn later by DrawNumericValue.
		/// </summary>
		private void SetNumericValue() {
			string numericString;
			if (m_Item.DataType != DataTypes.VT_BSTR && m_Item.CalculatedDecPoint > 0) {
				double dVal;
				m_ItemCalculateValue(m_dblValue, out dVal);
				numericString = MelveLor.Forms.Internals.NumToStringConverter.FormatValueString(dVal, VWItem.DataType, VWItem.CalculatedDecPoint, this.Format);
			} else {
				numericString = MelveLor.Forms.Internals.NumToStringConverter.FormatValueString(VWItem.State, VWItem.DataType, VWItem.CalculatedDecPoint, this.Format);
			}
			_valueText = numericString;
		}
		/// <summary>
		/// The text is centered in the data border area when there is a data border, otherwise in
		/// the bar rectangle.
		/// </summary>
		private void DrawNumericValue(Graphics g) {
			if (m_bShowNumericValue) {
				string numericString = this.ValueText;
				if (m_DataBorder.Style != BorderStyle.None) {
					CtrlPaint.DrawText(g, numericString, Font, ForeColor, m_rcDataBorder, HorizontalAlignment.Center);
				} else {
					CtrlPaint.DrawText(g, numericString, Font, ForeColor, m_rcBar, HorizontalAlignment.Center);
				}
			}
		}
		/// <summary>
		/// Refreshes the cached range, reference and limit count from their objects, then fills
		/// m_arrBarLimit with the minimum and the limit values in collection order for
		/// GetLastLimit.
		/// </summary>
		private void RecalculateValues() {
			m_dblLimits = m_Limits.Count;
			m_dblMaxValue = m_MaxValue.Value;
			m_dblMinValue = m_MinValue.Value;
			m_dblReferenzPoint = GetReferenzPointValue();
			for (int i = 0; i <= m_dblLimits; i++) {
				m_arrBarLimit[i] = 0;
			}
			m_arrBarLimit[0] = m_dblMinValue;
			m_arrBarLimit[(int)m_dblLimits] = m_dblMaxValue;
			for (int i = 0; i < m_dblLimits; i++) {
				m_arrBarLimit[i + 1] = m_Limits[i].Value;
			}
		}

		private Format _format = Format.Number;

		/// <summary>
		/// Returns the value text of this instance.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Gibt zur Laufzeit den Inhalt der numerischen Prozesswertdarstellung zurück")]
		public string ValueText {
			get {
				return _valueText;
			}
		}
		/// <summary>
		/// Gets or sets the format of the value text of this instance.
		/// </summary>
		[Category("Appearance")]
		[Description("Legt das Format für die numerische Prozesswertdarstellung im Steuerelement fest")]
		public Format Format {
			get {
				return _format;
			}
			set {
				if (_format != value) {
					_format = value;
					SetNumericValue();
					Invalidate();
				}
			}
		}
		/// <summary>
		/// The designer finds ShouldSerializeFormat and ResetFormat by name; Format is written only
		/// when it differs from Number.
		/// </summary>
		private bool ShouldSerializeFormat() {
			return _format != Format.Number;
		}
		private void ResetFormat() {
			Format = Forms.Format.Number;
		}

		#region Properties

		/// <summary>
		/// Text last produced by SetNumericValue; empty until the first formatting.
		/// </summary>
		private string _valueText = "";
		/// <summary>
		/// Gets the item of this instance.
		/// </summary>
		[Category("MelveLor"), Description("Legt den Prozesswert fest, dessen Wert als Füllstandsanzeige dargestellt werden soll")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AnalogItem VWItem {
			get {
				return m_Item;
			}
		}
		/// <summary>
		/// Returns the m_dblValue of this instance.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private double Value {
			get {
				return m_dblValue;
			}
		}
		/// <summary>
		/// Gets the m_MinValue of this instance.
		/// </summary>
		[Category("Behavior"), Description("Legt den Wert fest, bei dem die Füllstandsanzeige den minimalen Wert anzeigt")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AnalogValue MinValue {
			get {
				return m_MinValue;
			}
		}
		/// <summary>
		/// Gets or sets the m_MaxValue of this instance.
		/// </summary>
		[Category("Behavior"), Description("Legt den Wert fest, bei dem die Füllstandsanzeige den maximalen Wert anzeigt")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AnalogValue MaxValue {
			get {
				return m_MaxValue;
			}
		}
		/// <summary>
		/// Gets the m_Limits of this instance.
		/// </summary>
		[Category("Behavior"), Description("Legt die Wertebereiche für die farbliche Darstellung fest")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LimitCollection Limits {
			get {
				return m_Limits;
			}
		}

		/// <summary>
		/// Gets or sets the m_clrLimitLineColor of this instance.
		/// </summary>
		[Category("Appearance")]
		[Description("Legt fest, in welcher Farbe die Linien für die Grenzwerte dargestellt werden")]
		[DefaultValue(typeof(Color), "Gray")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public Color LimitLineColor {
			get {
				return m_clrLimitLineColor;
			}
			set {
				m_clrLimitLineColor = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Gets or sets the m_bUseItemText of this instance.
		/// </summary>
		[Category("Behavior")]
		[Description("Legt fest, ob der in der Prozessvariablendefinition festgelegte Text anstelle des im Steuerelement festgelegten Textes verwendet werden soll")]
		[DefaultValue(false)]
		public bool UseItemText {
			get {
				return m_bUseItemText;
			}
			// Switching item text on or off changes the label's text source and therefore its
			// size, so a new layout is requested.
			set {
				m_bUseItemText = value;
				m_bRecalculate = true;
				if (m_bUseItemText) { // Slider Label
					m_Label.ExternalText = VWItem.Text;
				} else {
					m_Label.ExternalText = null;
				}
				Invalidate();
			}
		}
		/// <summary>
		/// Gets or sets the m_clrDataBackColor of this instance.
		/// </summary>
		[Category("Appearance")]
		[Description("Legt die Hintergrundfarbe der Füllstandsanzeige fest")]
		[Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		[DefaultValue(typeof(Color), "Control")]
		public Color DataBackColor {
			get {
				return m_clrDataBackColor;
			}
			set {
				m_clrDataBackColor = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Gets or sets the m_bShowNumericValue of this instance.
		/// </summary>
		[Category("Appearance"), Description("Legt fest, ob der Wert der angebundenen Prozessvariable zusätzlich numerisch angezeigt werden soll")]
		[DefaultValue(false)]
		public bool ShowNumericValue {
			get {
				return m_bShowNumericValue;
			}
			set {
				m_bShowNumericValue = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Gets or sets the m_enumLabelPosition of this instance.
		/// </summary>
		[Category("Appearance"), Description("Legt die Position der Textausgabe im Steuerelement fest")]
		[DefaultValue(LabelPositions.Primary)]
		public LabelPositions LabelPosition {
			get {
				return m_enumLabelPosition;
			}
			// The label position changes the layout only when the label has text, since an empty
			// label takes no padding or secondary placement.
			set {
				m_enumLabelPosition = value;
				if (m_Label.Text.Text != "") {
					m_bRecalculate = true;
				}
				Invalidate();
			}
		}
		/// <summary>
		/// Returns the b_Mono of this instance.
		/// </summary>
		[Category("Appearance"), Description("Legt fest, ob die Füllstandsanzeige ein- oder mehrfarbig dargestellt wird")]
		[DefaultValue(false)]
		public bool Mono {
			get {
				return m_bMono;
			}
			set {
				m_bMono = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Gets or sets the Balkenrichtung of this instance.
		/// </summary>
		[Category("Behavior"), Description("Legt die Ausrichtung der Füllstandsanzeige fest")]
		[DefaultValue(Direction.Up)]
		public Direction Direction {
			get {
				return m_ControlScale._scaleImpl.Direction;
			}
			// The direction is stored on the scale implementation and read from there by all
			// drawing code; a change needs a full layout.
			set {
				if (m_ControlScale._scaleImpl.Direction != value) {
					m_ControlScale._scaleImpl.Direction = value;
					m_bRecalculate = true;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Returns the b_ChangeMono of this instance.
		/// </summary>
		[Category("Behavior"), Description("Legt fest, ob die als einfarbig eingestellte Füllstandsanzeige ihre Farbe beim Erreichen einer Grenze wechselt\n"), DefaultValue(true)]
		public bool ChangeMono {
			get {
				return m_bChangeMono;
			}
			set {
				m_bChangeMono = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Gets or sets the m_bShowLimits of this instance.
		/// </summary>
		[Category("Appearance"), Description("Legt fest, ob die über 'Limits' eingestellten Grenzwerte in der Füllstandsanzeige durch eine Linie markiert werden"), DefaultValue(false)]
		public bool ShowLimits {
			get {
				return m_bShowLimits;
			}
			set {
				m_bShowLimits = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Returns the m_bDrawGradient of this instance.
		/// </summary>
		[Category("Appearance"), Description("Legt fest, ob ein fließender Farbverlauf zwischen den einzelnen Wertebereichen dargestellt werden soll"), DefaultValue(false)]
		public bool DisplayGradient {
			get {
				return m_bDrawGradient;
			}
			set {
				m_bDrawGradient = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Gets or sets the m_iPadding of this instance. (für Grenzen der Referenzanzeige)
		/// </summary>
		[Category("Appearance"), Description("Legt den Abstand zwischen Füllstandsanzeige und Skala fest")]
		[DefaultValue(2)]
		public int Padding {
			// Used both between bar and scale in CalculateScaleAndBarRect and between label and
			// bar in OnPaint, so a change needs a new layout.
			get {
				return m_iPadding;
			}
			set {
				m_iPadding = value;
				m_bRecalculate = true;
				Invalidate();
			}
		}
		/// <summary>
		/// Returns the m_iMargin of this instance. (für Grenzen des Steuerelementes)
		/// </summary>
		[Category("Appearance"), DefaultValue(2), Description("Abstand zwischen den Steuerelementeabmessungen und den Anzeigeelementen")]
		public int InnerMargin {
			get {
				return m_iMargin;
			}
			set {
				m_iMargin = value;
				m_bRecalculate = true;
				Invalidate();
			}
		}
		/// <summary>
		/// Returns the referenceValue of this instance.
		/// </summary>
		[Category("Behavior"), Description("Legt den Referenzwert fest, von dem aus die Füllstandsanzeige dargestellt wird")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AnalogValue ReferenceValue {
			get {
				return m_ReferenzPoint;
			}
		}
		/// <summary>
		/// Returns the bUseReference of this instance.
		/// </summary>
		[Category("Behavior"), DefaultValue(false), Description("Legt fest, ob die Darstellung der Füllstandsanzeige in zwei Richtungen (vom Referenzwert ausgehend) angezeigt wird")]
		public bool UseReference {
			get {
				return m_bUseReference;
			}
			// No layout is needed here; DrawBar recomputes the reference position on each paint
			// while reference mode is on.
			set {
				m_bUseReference = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Returns the sReferenzLineSize of this instance.
		/// </summary>
		[Category("Appearance"), Description("Legt die Breite der Referenzlinie fest"), DefaultValue(1)]
		public int ReferenceLineWidth {
			get {
				return m_sReferenzLineSize;
			}
			set {
				m_sReferenzLineSize = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Gets or sets the m_clrRefLineColor of this instance.
		/// </summary>
		[Category("Appearance"), Description("Legt die Farbe der Referenzlinie fest"),
		DefaultValue(typeof(Color), "White"), Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
		public Color ReferenceLineColor {
			get {
				return m_clrRefLineColor;
			}
			set {
				m_clrRefLineColor = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Returns the ControlScale of this instance.
		/// </summary>
		[Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Legt die Darstellung der Skala im Steuerelement fest")]
		public ControlScale Scale {
			get {
				return m_ControlScale;
			}
		}
		/// <summary>
		/// Gets or sets the ScalePosition of this instance.
		/// </summary>
		[Category("Appearance"), Description("Legt die Position der Skala im Steuerelement fest"), DefaultValue(ScalePositions.Primary)]
		public ScalePositions ScalePosition {
			get {
				return m_ControlScale._scaleImpl.Position;
			}
			// Moving the scale to the other side swaps the bar and scale rectangles, so the layout
			// is redone.
			set {
				if (m_ControlScale._scaleImpl.Position != value) {
					m_ControlScale._scaleImpl.Position = value;
					m_bRecalculate = true;
					Invalidate();
				}
			}
		}

		#region Draw callback
		/// <summary>
		/// ViewChanged des Steuerelementes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnViewChanged(object sender, EventArgs e) {
			m_bRecalculate = true;
			Invalidate();
		}
		/// <summary>
		/// Returns the Label of this instance.
		/// </summary>
		[Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Ermöglicht die Darstellung eines festen Textes oder eines Textes aus der Sprachumschaltung im Steuerelement")]
		public TextRegion Label {
			get {
				return m_Label;
			}
		}
		/// <summary>
		/// Returns the UseItemUnit of this instance.
		/// </summary>
		[Category("Appearance"), DefaultValue(false), Description("Legt fest, ob als Einheitentext der Text der aktiven Einheitenumrechnung angezeigt werden soll")]
		public bool UseItemUnit {
			get {
				return _useItemUnit;
			}
			// Only a real change updates the unit text and forces a layout, because the unit text
			// takes space in the scale.
			set {
				if (_useItemUnit != value) {
					_useItemUnit = value;
					if (_useItemUnit) {
						m_ControlScale._scaleImpl.Unit.ExternalText = m_Item.UnitText;
					} else {
						m_ControlScale._scaleImpl.Unit.ExternalText = null;
					}
					m_bRecalculate = true;
					Invalidate();
				}
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Removing the handler before adding it keeps exactly one subscription when this runs more
		/// than once. Removing a handler that is not subscribed has no effect.
		/// </summary>
		private void AttachItem() {
			if (m_Item == null) return;
			m_Item.Change -= new AnalogChangeHandler(OnChange);
			m_Item.Change += new AnalogChangeHandler(OnChange);
			if (!m_Item.IsAttached) {
				m_Item.Attach();
			}
		}
		/// <summary>
		/// Unsubscribes before detaching, so no OnChange arrives while the item detaches.
		/// </summary>
		private void DetachItem() {
			if (m_Item == null) return;
			m_Item.Change -= new AnalogChangeHandler(OnChange);
            m_Item.Detach();
		}
		private void DisposeItem() {
			if (m_Item == null) return;
			DetachItem();
			m_Item.Dispose();
		}

		/// <summary>
		/// ValueChanged des Variablenwertes der Balkengrafiken.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnChange(object sender, AnalogChangeEventArgs e) {
			// The old value is saved before it is overwritten, and the pending flag makes the next
			// OnPaint test this one change against the limits.
			m_dblLastValue = m_dblValue;
			m_bLimitPending = true;

			// In the designer the bar shows the maximum, regardless of the delivered value.
			if (ProjectInfo.IsInDesignMode) {
				m_dblValue = m_dblMaxValue;
				m_ControlScale._scaleImpl.ItemDecPoint = m_Item.DecPoint;
			} else {
				//Einheitenumrechnung wird über VWItem.State() gemacht.
				m_dblValue = Convert.ToDouble(e.Value);
			}

			// A configuration change can alter the item's text, data type, decimal places or unit
			// class. The scale settings are updated inside one BeginInit/EndInit pair, and a new
			// layout is requested.
			if (e.Source == ChangeSources.Configuration) {
				if (m_bUseItemText) {
					m_Label.ExternalText = m_Item.Text;
				} else {
					m_Label.ExternalText = null;
				}

				m_ControlScale._scaleImpl.BeginInit();
				m_ControlScale._scaleImpl.ItemDataType = m_Item.DataType;
				m_ControlScale._scaleImpl.ItemDecPoint = m_Item.DecPoint;
				m_bRecalculate = true;
				if(m_Item.UnitConversion) {
					ItemInfo info = new ItemInfo(m_Item.Name);
					m_ControlScale._scaleImpl.UnitClass = info.UnitClass;
					info.Dispose();
				} else {
					m_ControlScale._scaleImpl.UnitClass = null;
				}
				m_ControlScale._scaleImpl.EndInit();
			}

			if (_useItemUnit) {
				m_ControlScale._scaleImpl.Unit.ExternalText = m_Item.UnitText;
			} else {
				m_ControlScale._scaleImpl.Unit.ExternalText = null;
			}

			// The numeric text is formatted again and the control repainted before listeners of
			// Change are told; they get the same event arguments.
			SetNumericValue();

			Invalidate();
			if (Change != null) {
				Change(this, e);
			}
		}
		/// <summary>
		/// ChangeEvent für minimalen Wert des Balkens
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnChangeEventMin(object sender, AnalogValueChangeEventArgs e) {
			// The cached minimum is set before the scale call, so a failure inside the scale is
			// swallowed while the cache stays updated.
			try {
				m_dblMinValue = e.Value;
				m_ControlScale._scaleImpl.MinValue = e.Value;
			}
			catch {}

			// Designer preview: the bar shows whichever of min and max is larger, so it appears
			// full even while the range is being edited.
			if (DesignMode) {
				if (m_dblMaxValue > m_dblMinValue) 
					m_dblValue = m_dblMaxValue;
				else m_dblValue = m_dblMinValue;
			}
			m_bRecalculate = true;
			Invalidate();
			if (MinValueChange != null) {
				MinValueChange(this, e);
			}
		}
		/// <summary>
		/// ChangeEvent für maximalen Wert des Balkens
		/// </summary>
		/// <param name="sender">Sender der Veränderung (maximaler anzuzeigende Wert)</param>
		/// <param name="e">Paramater des VeränderungsEventHandlers</param>
		protected virtual void OnChangeEventMax(object sender, AnalogValueChangeEventArgs e) {
			// Same steps as for the minimum, but MaxValueChange is raised before the control is
			// invalidated.
			try {
				m_dblMaxValue = e.Value;
				m_ControlScale._scaleImpl.MaxValue = e.Value;
			}
			catch {}

			m_bRecalculate = true;
			if (DesignMode) {
				if (m_dblMaxValue > m_dblMinValue) 
					m_dblValue = m_dblMaxValue;
				else m_dblValue = m_dblMinValue;
			}
			if (MaxValueChange != null) {
				MaxValueChange(this, e);
			}
			Invalidate();
		}
		/// <summary>
		/// The clamped reference is recomputed right away, so the drawing never sees a reference
		/// outside the range.
		/// </summary>
		private void m_ReferenzPoint_Change(object sender, AnalogValueChangeEventArgs e) {
			m_dblReferenzPoint = GetReferenzPointValue();
			m_bRecalculate = true;
			Invalidate();
		}

		/// <summary>
		/// Returns the m_Border of this instance.
		/// </summary>
		[Category("Appearance"), Description("Umrandung des Steuerelementes")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ControlBorder Border {
			get {
				return m_Border;
			}
		}
		/// <summary>
		/// Compares five properties with those of a freshly constructed ControlBorder; the designer
		/// writes the border only when any of them differs.
		/// </summary>
		private bool ShouldSerializeBorder() {
			ControlBorder defaultBorder = new ControlBorder();
			if (m_Border.Color1 == defaultBorder.Color1 &&
				m_Border.Color2 == defaultBorder.Color2 &&
				m_Border.Color3 == defaultBorder.Color3 &&
				m_Border.Style == defaultBorder.Style &&
				m_Border.Width == defaultBorder.Width) {
				return false;
			}
			return true;
		}
		/// <summary>
		/// Returns the m_DataBorder of this instance.
		/// </summary>
		[Category("Appearance"), Description("Legt die Umrandung der Variablenwertanzeige fest")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ControlBorder DataBorder {
			get {
				return m_DataBorder;
			}
		}
		/// <summary>
		/// Same rule as ShouldSerializeBorder, applied to the data border.
		/// </summary>
		private bool ShouldSerializeDataBorder() {
			ControlBorder defaultBorder = new ControlBorder();
			if (m_DataBorder.Color1 == defaultBorder.Color1 &&
				m_DataBorder.Color2 == defaultBorder.Color2 &&
				m_DataBorder.Color3 == defaultBorder.Color3 &&
				m_DataBorder.Style == defaultBorder.Style &&
				m_DataBorder.Width == defaultBorder.Width) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// ViewChanged der Umrandung.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnViewChangedBorder(object sender, EventArgs e) {
			// While loading, only the flag is set; the layout follows on the first paint after
			// loading.
			m_bRecalculate = true;
			if (!m_bLoading) {
				Invalidate();
			}
		}

		/// <summary>
		/// LayoutChanged für die Skala.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _scaleImpl_LayoutChanged(object sender, EventArgs e) {
			m_bRecalculate = true;
			Invalidate();
		}
		private void _scaleImpl_LimitsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			m_bRecalculate = true;
			Invalidate();
		}


		/// <summary>
		/// CollectionChanged für die Grenzen.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="index"></param>
		private void LimitsCollectionChanged(object sender, int index) {
			m_bRecalculate = true;
			Invalidate();
		}
		/// <summary>
		/// ViewChanged der Grenzen.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LimitsViewChanged(object sender, EventArgs e) {
			m_bRecalculate = true;
			Invalidate();
		}
		/// <summary>
		/// ViewChanged für das Label.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Label_ViewChanged(object sender, EventArgs e) {
			m_bRecalculate = true;
			// Copying the label text into Text raises OnTextChanged, which leaves the label alone
			// because its text is not empty.
			Text = m_Label.Text.Text;
			Invalidate();
		}
		/// <summary>
		/// OnLanguageChange des Steuerelementes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnLanguageChange(object sender, LanguageChangeEventArgs e) {
			// A language change can change the item's text and unit text, so both are read again
			// and the layout redone.
			if (m_bUseItemText) { // Slider Label
				m_Label.ExternalText = m_Item.Text;
			}
			if (_useItemUnit) {
				m_ControlScale._scaleImpl.Unit.ExternalText = m_Item.UnitText;
			} else {
				m_ControlScale._scaleImpl.Unit.ExternalText = null;
			}

			m_bRecalculate = true;
			Invalidate();
		}
		/// <summary>
		/// PropertiesChanged für das Label.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Label_PropertyChanged(object sender, TextRegion.PropertyChangedEventArgs e) {
			// Acts only when item text is in use and the label shows something other than the
			// item's text. Removing and adding the same handler leaves one subscription.
			if (m_bUseItemText && m_Label.Text.Text != VWItem.Text) {
				m_Label.PropertyChanged -= new TextRegion.PropertyChangedHandler(Label_PropertyChanged);
				m_Label.PropertyChanged += new TextRegion.PropertyChangedHandler(Label_PropertyChanged);
				m_bRecalculate = true;
				Invalidate();
			}
		}

		/// <summary>
		/// Überschreibt OnTextChanged.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnTextChanged(EventArgs e) {
			// The control's Text is used as the label text only while the label has none of its
			// own, so a text set on the label is not overwritten.
			if (m_Label.Text.Text == "") {
				m_Label.Text.Text = this.Text;
				Invalidate();
			}
			base.OnTextChanged(e);
		}
		/// <summary>
		/// Überschreibt OnResize.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e) {
			m_bRecalculate = true;
			Invalidate();
			base.OnResize(e);
		}
		#endregion

		#region Logic Methods

		/// <summary>
		/// Liefert die unterstützten Attachment-EventAgents des Elements
		/// </summary>
		/// <returns>Die unterstützten Typen der EventAgents</returns>
		public override System.Type[] GetSupportedEventAgents() {
			return new Type[] { typeof(ControlEventAgent)
, typeof(AnalogItemEventAgent)
 };
		}

		public override string GetDefaultEvent() {
			return "Change";
		}

		/// <summary>
		/// Überschreibt die AttachItems-Methode.
		/// </summary>
		public override void AttachItems() {
			// Attaches this control's item if needed and then the items used by the limit
			// collection.
			base.AttachItems();

			if (!m_Item.IsAttached) {
				AttachItem();
			}
			Limits.AttachItems();
		}
		/// <summary>
		/// Überschreibt die DetachItems-Methode.
		/// </summary>
		public override void DetachItems() {
			base.DetachItems();
			if (m_Item.IsAttached) {
				DetachItem();
			}
			Limits.DetachItems();
		}
		#endregion

		#region draw callbacks
		/// <summary>
		/// Fills one bar segment, either flat in the first color or with a gradient between the two
		/// colors whose angle follows the direction. The rectangle is grown by one pixel while the
		/// brush is built, so the gradient spans one pixel past each edge, and shrunk back before
		/// filling. A failure while building or filling the gradient is swallowed and the segment
		/// stays unfilled.
		/// </summary>
		private void DrawRegion(Graphics g, Color colorForeground, Color colorForegroundLast, int iPosX, int iPosY, int iFillWidth, int iFillHeigth) {
			SolidBrush brush = new SolidBrush(colorForeground);
			SolidBrush lastBrush = new SolidBrush(colorForegroundLast);
			Rectangle barRect = new Rectangle(iPosX, iPosY, iFillWidth, iFillHeigth);
			if (m_bDrawGradient) {
				try {
					barRect.Inflate(1, 1);
					LinearGradientBrush gradientBrush = new LinearGradientBrush(barRect, colorForeground, colorForegroundLast, 0f, false);
					switch (Direction) {
						case Direction.Up:
							gradientBrush = new LinearGradientBrush(barRect, colorForeground, colorForegroundLast, 90.0f, true);
							break;
						case Direction.Down:
							gradientBrush = new LinearGradientBrush(barRect, colorForeground, colorForegroundLast, 270.0f, true);
							break;
						case Direction.Left:
							gradientBrush = new LinearGradientBrush(barRect, colorForeground, colorForegroundLast, 0.0f, false);
							break;
						case Direction.Right:
							gradientBrush = new LinearGradientBrush(barRect, colorForegroundLast, colorForeground, 0.0f, false);
							break;
						default:
							break;
					}
					barRect.Inflate(-1, -1);
					g.FillRectangle(gradientBrush, barRect);
					gradientBrush.Dispose();
				} catch {}
			} else {
				g.FillRectangle(brush, barRect);
			}
			brush.Dispose();
			lastBrush.Dispose();
		}

		/// <summary>
		/// Picks the mono color from the range the value has reached. index is GetLastLimit() + 1.
		/// For example, with three limits and GetLastLimit() returning 1, index is 2, the color is
		/// Limits[1].Color and the second color is Limits[2].Color.
		/// </summary>
		private void GetMonoDrawColor(ref Color clrForeground, ref Color clrForeground2, double scValue) {
			clrForeground = Limits[0].Color;
			clrForeground2 = m_clrRefLineColor;
			int iCount = 0;
			iCount = GetLastLimit() + 1;

			int index = iCount;
			if (index < 0) {
				index = 0;
			}
			if (index >= m_Limits.Count) {
				index = m_Limits.Count;
			}
			clrForeground = m_Limits[index - 1].Color;

			if (index == 0) {
				clrForeground2 = m_clrRefLineColor;
			} else {
				clrForeground2 = m_Limits[index].Color;
			}
		}
		/// <summary>
		/// Takes the color of the first limit whose value equals scValue or lies above the maximum.
		/// The second color is the previous limit's color, or the reference line color for the
		/// first limit. Example: limits 30 red and 70 yellow with scValue 70 give yellow, with red
		/// as the second color.
		/// </summary>
		private void GetDrawColor(ref Color clrForeground, ref Color clrForeground2, double scValue) {
			for (int i = 0; i < m_Limits.Count; i++) {
				if (scValue == m_Limits[i].Value || m_Limits[i].Value > m_dblMaxValue) {
					clrForeground = m_Limits[i].Color;
					if (i == 0) {
						clrForeground2 = m_clrRefLineColor;
						break;
					}
					if (i == m_Limits.Count) {
						clrForeground2 = m_Limits[i].Color;
						break;
					}
					clrForeground2 = m_Limits[i - 1].Color;
					break;
				}
			}
		}
		/// <summary>
		/// Draws the bar from the minimum toward the value. In multi-color mode each segment
		/// between neighbouring ptsBarLimits entries is filled in its limit's color until the
		/// segment holding the value is reached. The final partial segment then runs from that
		/// segment's start to the value position. In mono mode one region is filled from the
		/// minimum edge.
		/// </summary>
		private void DrawNonRefBar(Graphics g) {
			Color clrForeground = Limits[0].Color;
			Color clrForeground2 = m_clrRefLineColor;

			if (m_dblValue < m_dblMinValue) {
				return;
			}
			if (m_bChangeMono) {
				GetMonoDrawColor(ref clrForeground, ref clrForeground2, actValuePosition.scValue);
			}

			int iPosX = 0, iPosY = 0;
			int iFillWidth = 0, iFillHeight = 0;

			// The fill starts at the entry for the minimum, which AddMinValueLimit places first.
			foreach (BarLimit var in ptsBarLimits) {
				if (var.scValue == m_dblMinValue) {
					iPosX = var.posX1;
					iPosY = var.posY1;
					break;
				}
			}

			switch (m_ControlScale._scaleImpl.Direction) {
				case Direction.Up:
					if (!m_bMono) {
						int last = ptsBarLimits.Count;
						BarLimit act = new BarLimit();
						BarLimit old = new BarLimit();
						// Entries beyond the maximum are moved to the maximum edge, so no segment
						// is drawn outside the range. act and old are references into
						// ptsBarLimits, so this also changes the list entry.
						for (int i = 0; i < last - 1; i++) {
							old = (BarLimit)ptsBarLimits[i];
							act = (BarLimit)ptsBarLimits[i + 1];
							if (act.scValue > m_dblMaxValue) {
								act.scValue = m_dblMaxValue;
								CalculateValuePosition(m_dblMaxValue, ref act);
							}
							GetDrawColor(ref clrForeground, ref clrForeground2, act.scValue);
							// The loop stops at the segment that contains the value; the partial
							// fill after the loop starts from old.
							if (act.scValue >= m_dblValue && old.scValue <= m_dblValue && !m_bUseReference) {
								break;
							}
							// With Up, y falls as the value rises, so the segment height is the
							// old y minus the new y.
							DrawRegion(g, clrForeground, clrForeground2, old.posX1, act.posY1, old.posX2 - old.posX1, old.posY1 - act.posY1);
						}
						iPosX = old.posX1;
						iPosY = old.posY1;
					}
					// Above the maximum, the loop has already painted every segment, so no partial
					// fill is needed.
					if (Math.Round(m_dblValue, 6) > m_dblMaxValue && !m_bMono) {
						return;
					}
					iFillWidth = actValuePosition.posX2 - iPosX;
					iFillHeight = actValuePosition.posY1;
					DrawRegion(g, clrForeground, clrForeground2, iPosX, iFillHeight, iFillWidth, iPosY - iFillHeight);
					break;
				case Direction.Down:
					if (!m_bMono) {
						int last = ptsBarLimits.Count;
						BarLimit act = new BarLimit();
						BarLimit old = new BarLimit();
						for (int i = 0; i < last - 1; i++) {
							old = (BarLimit)ptsBarLimits[i];
							act = (BarLimit)ptsBarLimits[i + 1];
							if (act.scValue > m_dblMaxValue) {
								act.scValue = m_dblMaxValue;
								CalculateValuePosition(m_dblMaxValue, ref act);
							}
							GetDrawColor(ref clrForeground, ref clrForeground2, act.scValue);
							// Unlike the other directions, a value exactly at the next entry does
							// not stop here, so that whole segment is drawn by the loop.
							if (act.scValue > m_dblValue && old.scValue <= m_dblValue && !m_bUseReference) {
								break;
							}
							DrawRegion(g, clrForeground, clrForeground2, old.posX1, old.posY1, old.posX2 - old.posX1, act.posY1 - old.posY1);
						}
						iPosX = old.posX1;
						iPosY = old.posY1;
					}
					if (m_dblValue >= m_dblMaxValue && !m_bMono) {
						return;
					}
					// At or below the minimum there is no partial fill in this direction.
					if (m_dblValue <= m_dblMinValue) {
						return;
					}
					iFillWidth = actValuePosition.posX2 - iPosX;
					iFillHeight = actValuePosition.posY1 - iPosY;
					DrawRegion(g, clrForeground, clrForeground2, iPosX, iPosY, iFillWidth, iFillHeight);
					break;
				case Direction.Right:
					if (!m_bMono) {
						int last = ptsBarLimits.Count;
						BarLimit act = new BarLimit();
						BarLimit old = new BarLimit();
						for (int i = 0; i < last - 1; i++) {
							old = (BarLimit)ptsBarLimits[i];
							act = (BarLimit)ptsBarLimits[i + 1];
							if (act.scValue > m_dblMaxValue) {
								act.scValue = m_dblMaxValue;
								CalculateValuePosition(m_dblMaxValue, ref act);
							}
							GetDrawColor(ref clrForeground, ref clrForeground2, act.scValue);
							if (act.scValue >= m_dblValue && old.scValue <= m_dblValue && !m_bUseReference) {
								break;
							}
							// Horizontal segments take their width from the x positions of the two
							// entries.
							DrawRegion(g, clrForeground, clrForeground2, old.posX1, act.posY1, act.posX1 - old.posX1, act.posY2 - old.posY1);
						}
						iPosX = old.posX1;
						iPosY = old.posY1;
					}
					if (m_dblValue > m_dblMaxValue && !m_bMono) {
						return;
					}
					iFillWidth = actValuePosition.posX2 - iPosX;
					iFillHeight = actValuePosition.posY2 - iPosY;
					DrawRegion(g, clrForeground, clrForeground2, iPosX, iPosY, iFillWidth, iFillHeight);
					break;
				case Direction.Left:
					if (!m_bMono) {
						int last = ptsBarLimits.Count;
						BarLimit act = new BarLimit();
						BarLimit old = new BarLimit();
						for (int i = 0; i < last - 1; i++) {
							old = (BarLimit)ptsBarLimits[i];
							act = (BarLimit)ptsBarLimits[i + 1];
							if (act.scValue > m_dblMaxValue) {
								act.scValue = m_dblMaxValue;
								CalculateValuePosition(m_dblMaxValue, ref act);
							}
							GetDrawColor(ref clrForeground, ref clrForeground2, act.scValue);
							if (act.scValue >= m_dblValue && old.scValue <= m_dblValue && !m_bUseReference) {
								break;
							}
							// With Left, values grow toward smaller x, so each segment starts at
							// the newer entry's x.
							DrawRegion(g, clrForeground, clrForeground2, act.posX1, act.posY1, old.posX1 - act.posX1, act.posY2 - act.posY1);
						}
						iPosX = old.posX1;
						iPosY = old.posY1;
					}
					if (m_dblValue > m_dblMaxValue && !m_bMono) {
						return;
					}
					// The partial fill starts at the value position and runs right to the start of
					// the last segment.
					iFillWidth = iPosX - actValuePosition.posX2;
					iFillHeight = actValuePosition.posY2 - iPosY;
					DrawRegion(g, clrForeground, clrForeground2, actValuePosition.posX2, iPosY, iFillWidth, iFillHeight);
					break;
			}
		}
		/// <summary>
		/// Reference mode: multi-color bars use the two-pass method, mono bars fill one span
		/// between reference and value.
		/// </summary>
		private void DrawRefBar(Graphics g) {
			if (!m_bMono) {
				DrawMultiRefBar(g);
				return;
			}
			DrawMonoRefBar(g);
		}
		private void DrawMultiRefBar(Graphics g) {
			if (m_dblValue == m_dblReferenzPoint) return;

			double dblNormalValue = m_dblValue;
			// The multi-colour reference bar is drawn in two passes. The full range is painted as
			// if the value were at maximum, then the parts outside the span between the reference
			// and the value are painted over with DataBackColor. The real value is kept in
			// dblNormalValue and written back in the finally block, also when drawing fails.
			m_dblValue = m_dblMaxValue;
			try {
			DrawNonRefBar(g);

			BarLimit referencePoint = referencePosition, MaxPos = new BarLimit(), BaseBarPos = new BarLimit(), ActValuePos = new BarLimit();
			SolidBrush lastBrush = new SolidBrush(DataBackColor);
			// Above the reference, the blanking covers the minimum up to the reference and the
			// value up to the maximum. Below it, the roles swap: it covers the reference up to the
			// maximum and the minimum up to the value. In both cases only the span between
			// reference and value keeps its colors.
			if (dblNormalValue > m_dblReferenzPoint) {
				MaxPos.scValue = m_dblMinValue;
				CalculateValuePosition(m_dblMinValue, ref MaxPos);
				BaseBarPos.scValue = m_dblMaxValue;
				CalculateValuePosition(m_dblMaxValue, ref BaseBarPos);
				ActValuePos.scValue = dblNormalValue;
				CalculateValuePosition(dblNormalValue, ref ActValuePos);
			} else {
				MaxPos.scValue = m_dblMaxValue;
				CalculateValuePosition(m_dblMaxValue, ref MaxPos);
				BaseBarPos.scValue = m_dblMinValue;
				CalculateValuePosition(m_dblMinValue, ref BaseBarPos);
				ActValuePos.scValue = dblNormalValue;
				CalculateValuePosition(dblNormalValue, ref ActValuePos);
			}

			Rectangle actPosition = new Rectangle(0, 0, 0, 0), basePosition = new Rectangle(0, 0, 0, 0);

			switch (m_ControlScale._scaleImpl.Direction) {
				case Direction.Up:
					if (dblNormalValue > m_dblReferenzPoint) {
						actPosition = new Rectangle(MaxPos.posX1, referencePoint.posY1, MaxPos.posX2 - MaxPos.posX1, MaxPos.posY1 - referencePoint.posY1);
						basePosition = new Rectangle(BaseBarPos.posX1, BaseBarPos.posY1, BaseBarPos.posX2 - BaseBarPos.posX1, ActValuePos.posY1 - BaseBarPos.posY1);
					} else {
						actPosition = new Rectangle(referencePoint.posX1, MaxPos.posY1, referencePoint.posX2 - referencePoint.posX1, referencePoint.posY1 - MaxPos.posY1);
						basePosition = new Rectangle(ActValuePos.posX1, ActValuePos.posY1, ActValuePos.posX2 - ActValuePos.posX1, BaseBarPos.posY1 - ActValuePos.posY1);
					}
					break;
				case Direction.Down:
					if (dblNormalValue < m_dblReferenzPoint) {
						actPosition = new Rectangle(MaxPos.posX1, referencePoint.posY1, MaxPos.posX2 - MaxPos.posX1, MaxPos.posY1 - referencePoint.posY1);
						basePosition = new Rectangle(BaseBarPos.posX1, BaseBarPos.posY1, BaseBarPos.posX2 - BaseBarPos.posX1, ActValuePos.posY1 - BaseBarPos.posY1);
					} else {
						actPosition = new Rectangle(referencePoint.posX1, MaxPos.posY1, referencePoint.posX2 - referencePoint.posX1, referencePoint.posY1 - MaxPos.posY1);
						basePosition = new Rectangle(ActValuePos.posX1, ActValuePos.posY1, ActValuePos.posX2 - ActValuePos.posX1, BaseBarPos.posY1 - ActValuePos.posY1);
					}
					break;
				case Direction.Right:
					if (dblNormalValue > m_dblReferenzPoint) {
						actPosition = new Rectangle(MaxPos.posX1, MaxPos.posY1, referencePoint.posX1 - MaxPos.posX1, MaxPos.posY2 - MaxPos.posY1);
						basePosition = new Rectangle(ActValuePos.posX1, ActValuePos.posY1, BaseBarPos.posX1 - ActValuePos.posX1, ActValuePos.posY2 - ActValuePos.posY1);
					} else {
						actPosition = new Rectangle(referencePoint.posX1, MaxPos.posY1, MaxPos.posX1 - referencePoint.posX1, MaxPos.posY2 - referencePoint.posY1);
						basePosition = new Rectangle(BaseBarPos.posX1, BaseBarPos.posY1, ActValuePos.posX1 - BaseBarPos.posX1, BaseBarPos.posY2 - BaseBarPos.posY1);
					}
					break;
				case Direction.Left:
					if (dblNormalValue < m_dblReferenzPoint) {
						actPosition = new Rectangle(MaxPos.posX1, MaxPos.posY1, referencePoint.posX1 - MaxPos.posX1, MaxPos.posY2 - MaxPos.posY1);
						basePosition = new Rectangle(ActValuePos.posX1, ActValuePos.posY1, BaseBarPos.posX1 - ActValuePos.posX1, ActValuePos.posY2 - ActValuePos.posY1);
					} else {
						actPosition = new Rectangle(referencePoint.posX1, MaxPos.posY1, MaxPos.posX1 - referencePoint.posX1, MaxPos.posY2 - referencePoint.posY1);
						basePosition = new Rectangle(BaseBarPos.posX1, BaseBarPos.posY1, ActValuePos.posX1 - BaseBarPos.posX1, BaseBarPos.posY2 - BaseBarPos.posY1);
					}
					break;
			}
			// Both blanking rectangles are painted in DataBackColor over the full-range bar drawn
			// above.
			g.FillRectangle(lastBrush, actPosition);
			g.FillRectangle(lastBrush, basePosition);

			lastBrush.Dispose();
			} finally {
				m_dblValue = dblNormalValue;
			}
		}
		/// <summary>
		/// Fills one color from the reference position to the clamped value position. Example with
		/// Up: reference at y 60 and value at y 30 fill from y 30 with height 30; a value below the
		/// reference fills from y 60 downward. Nothing is drawn when the value equals the
		/// reference.
		/// </summary>
		private void DrawMonoRefBar(Graphics g) {
			Color clrForeground = Limits[0].Color, clrForeground2 = m_clrRefLineColor;
			if (m_dblValue == m_dblReferenzPoint) {
				return;
			}
			if (m_bChangeMono) {
				GetMonoDrawColor(ref clrForeground, ref clrForeground2, m_dblValue);
			}
			if (m_dblValue < m_dblMinValue) {
				actValuePosition.scValue = m_dblMinValue;
				CalculateValuePosition(m_dblMinValue, ref actValuePosition);
			}
			if (m_dblValue > m_dblMaxValue) {
				actValuePosition.scValue = m_dblMaxValue;
				CalculateValuePosition(m_dblMaxValue, ref actValuePosition);
			}

			int iPosX = 0, iPosY = 0;
			int iFillWidth = 0, iFillHeight = 0;

			switch (m_ControlScale._scaleImpl.Direction) {
				case Direction.Up:
					iFillWidth = actValuePosition.posX2 - actValuePosition.posX1;
					if (actValuePosition.scValue > referencePosition.scValue) {
						iPosX = actValuePosition.posX1;
						iPosY = actValuePosition.posY1;
						iFillHeight = referencePosition.posY1 - actValuePosition.posY1;
					} else {
						iPosX = referencePosition.posX1;
						iPosY = referencePosition.posY1;
						iFillHeight = actValuePosition.posY1 - referencePosition.posY1;
					}
					DrawRegion(g, clrForeground, clrForeground2, iPosX, iPosY, iFillWidth, iFillHeight);
					break;
				case Direction.Down:
					iFillWidth = actValuePosition.posX2 - actValuePosition.posX1;
					if (actValuePosition.scValue < referencePosition.scValue) {
						iPosX = actValuePosition.posX1;
						iPosY = actValuePosition.posY1;
						iFillHeight = Math.Abs(actValuePosition.posY1 - referencePosition.posY1);
						iPosY = referencePosition.posY1 - iFillHeight;
					} else {
						iPosX = referencePosition.posX1;
						iPosY = referencePosition.posY1;
						iFillHeight = Math.Abs(actValuePosition.posY1 - referencePosition.posY1);
					}
					DrawRegion(g, clrForeground, clrForeground2, iPosX, iPosY, iFillWidth, iFillHeight);
					break;
				case Direction.Right:
					iFillHeight = actValuePosition.posY2 - actValuePosition.posY1;
					if (actValuePosition.scValue > referencePosition.scValue) {
						iPosX = referencePosition.posX1;
						iPosY = referencePosition.posY1;
						iFillWidth = actValuePosition.posX1 - referencePosition.posX1;
					} else {
						iPosX = actValuePosition.posX1;
						iPosY = actValuePosition.posY1;
						iFillWidth = referencePosition.posX1 - actValuePosition.posX1;
					}
					DrawRegion(g, clrForeground, clrForeground2, iPosX, iPosY, iFillWidth, iFillHeight);
					break;
				case Direction.Left:
					iFillHeight = actValuePosition.posY2 - actValuePosition.posY1;
					if (actValuePosition.scValue < referencePosition.scValue) {
						iPosX = referencePosition.posX1;
						iPosY = referencePosition.posY1;
						iFillWidth = actValuePosition.posX1 - referencePosition.posX1;
					} else {
						iPosX = actValuePosition.posX1;
						iPosY = actValuePosition.posY1;
						iFillWidth = referencePosition.posX1 - actValuePosition.posX1;
					}
					DrawRegion(g, clrForeground, clrForeground2, iPosX, iPosY, iFillWidth, iFillHeight);
					break;
			}
		}
		/// <summary>
		/// A width below 1 draws nothing; otherwise one line is drawn across the bar at the
		/// reference position.
		/// </summary>
		private void DrawReferenzLine(Graphics g) {
			if (m_sReferenzLineSize < 1) return;

			Pen pen = null;
			pen = new Pen(m_clrRefLineColor, m_sReferenzLineSize);
			g.DrawLine(pen, referencePosition.posX1, referencePosition.posY1, referencePosition.posX2, referencePosition.posY2);
			pen.Dispose();
		}
		#endregion

		#region LimitEvent
		/// <summary>
		/// Löst das Limit-Ereignis des Balkens aus.
		/// </summary>
		/// <param name="e">Ereignisparameter mit weiteren Informationen</param>
		protected virtual void OnLimit(LimitEventArgs e) {
			if (Limit != null) Limit(this, e);
		}
		/// <summary>
		/// Prüft, ob der Balken sich im Limit-Bereich befindet und löst ggf den Ereignishandler aus.
		/// </summary>
		private void FireLimitEvent() {
			// Walks the limits and remembers the index of the last one crossed or exactly hit,
			// stopping early once the value lies below the next limit. Example: limits 20, 50, 80,
			// old value 10, new value 60. i=0 crosses 20 upward, i=1 crosses 50, so Limit is
			// raised with direction 1 and limit 50.
			if (m_dblLimits <= 0) return;

			int iLimitTest = 0;
			int arrayIndex = 0;
			for (int i = 0; i < m_dblLimits - 1; i++) {
				iLimitTest = TestLimit(m_dblValue, m_dblLastValue, m_Limits[i].Value);
				if (iLimitTest != 0 || m_dblValue == m_Limits[i].Value) {
					arrayIndex = i;
					if (i < m_dblLimits - 2 && m_dblValue < m_Limits[i + 1].Value) break;
				}
			}
			if (iLimitTest != 0 || m_dblValue == m_Limits[arrayIndex].Value) {
				OnLimit(new LimitEventArgs(m_dblValue, iLimitTest, m_Limits[arrayIndex].Value));
			}
		}
		/// <summary>
		/// Prüft ob der Wert eine "Grenze" über oder unter schreitet.
		/// </summary>
		/// <param name="actualVal">Der aktuelle Wert der Variable</param>
		/// <param name="oldValue">Der alte Wert der Variable</param>
		/// <param name="limit">Der zu prüfende Grenzwert</param>
		/// <returns>1 falls der Wert über die Grenze hinausgeht, -1 falls der Wert unter die Grenze fällt ansonsten 0</returns>
		private int TestLimit(double actualVal, double oldValue, double limit) {
			// Returns 1 for a rise past the limit and -1 for a fall below it. Example: old 45, new
			// 55, limit 50 gives 1. A value landing exactly on the limit gives 0; FireLimitEvent
			// checks equality separately.
			if (actualVal > limit && oldValue <= limit) return 1;
			if (actualVal < limit && oldValue >= limit) return -1;
			return 0;
		}
		#endregion

		/// <summary>
		/// Lays out the rectangles, runs the scale's init pair after its OuterRect was set, and
		/// builds the limit list only when the scale does not report equal min and max.
		/// </summary>
		private void CalculateBar(Graphics g) {
			CalculateScaleAndBarRect(g);

			m_ControlScale._scaleImpl.BeginInit();
			m_ControlScale._scaleImpl.EndInit();
			if (!m_ControlScale._scaleImpl.MinEqualsMaxError) {
				CalculateBarLimitList();
			}
		}

		/// <summary>
		/// Berechnet Pixelzahl aus Grenzwert (für zeichnen der Linien)
		/// </summary>
		/// <param name="svalue">Wert</param>
		/// <returns>Pixelzahl</returns>
		public int ValueToPixel(double svalue) {
			// Converts a value into a y coordinate: the scale's offset for the value plus the top
			// of its value rectangle.
			int posPos = -1;

			posPos = m_ControlScale._scaleImpl.ValueToPosition(svalue) + m_ControlScale._scaleImpl.ValueRect.Y;
			return posPos;
		}
		/// <summary>
		/// Fills the line across the bar for a value. Values at or below the minimum snap to the
		/// minimum edge, values at or above the maximum snap to the maximum edge, and others are
		/// placed by the scale's ValueToPosition. Which edge is the minimum depends on the
		/// direction. With Up, the minimum is the bottom of the value rectangle.
		/// </summary>
		private void CalculateValuePosition(double val, ref BarLimit barLimit) {
			if (val <= m_dblMinValue) { // Wert kleiner als Minimum
				switch (Direction) {
					case Direction.Down:
						barLimit.posX1 = m_rcBar.X;
						barLimit.posX2 = m_rcBar.X + m_rcBar.Width;
						barLimit.posY1 = m_ControlScale._scaleImpl.ValueRect.Y;
						barLimit.posY2 = m_ControlScale._scaleImpl.ValueRect.Y;
						break;
					case Direction.Up:
						barLimit.posX1 = m_rcBar.X;
						barLimit.posX2 = m_rcBar.X + m_rcBar.Width;
						barLimit.posY1 = m_ControlScale._scaleImpl.ValueRect.Y + m_ControlScale._scaleImpl.ValueRect.Height;
						barLimit.posY2 = m_ControlScale._scaleImpl.ValueRect.Y + m_ControlScale._scaleImpl.ValueRect.Height;
						// Without a visible scale, the minimum edge is pushed further by the data
						// border and outer border widths.
						if (!m_ControlScale.Visible) {
							barLimit.posY1 += m_DataBorder.CalculatedWidth + m_Border.CalculatedWidth;
							barLimit.posY2 += m_DataBorder.CalculatedWidth + m_Border.CalculatedWidth;
						}
						break;
					case Direction.Right:
						barLimit.posX1 = m_ControlScale._scaleImpl.ValueRect.X;
						barLimit.posX2 = m_ControlScale._scaleImpl.ValueRect.X;
						barLimit.posY1 = m_rcBar.Y;
						barLimit.posY2 = m_rcBar.Height + m_rcBar.Y;
						break;
					case Direction.Left:
						barLimit.posX1 = m_ControlScale._scaleImpl.ValueRect.X + m_ControlScale._scaleImpl.ValueRect.Width;
						barLimit.posX2 = m_ControlScale._scaleImpl.ValueRect.X + m_ControlScale._scaleImpl.ValueRect.Width;
						barLimit.posY1 = m_rcBar.Y;
						barLimit.posY2 = m_rcBar.Height + m_rcBar.Y;
						if (!m_ControlScale.Visible) {
							barLimit.posX1 += m_DataBorder.CalculatedWidth + m_Border.CalculatedWidth;
							barLimit.posX2 += m_DataBorder.CalculatedWidth + m_Border.CalculatedWidth;
						}
						break;
				}
			} else {
				if (val >= m_dblMaxValue) { // value bigger as Maximum
					switch (Direction) {
						case Direction.Down:
							barLimit.posX1 = m_rcBar.X;
							barLimit.posX2 = m_rcBar.X + m_rcBar.Width;
							barLimit.posY1 = m_ControlScale._scaleImpl.ValueRect.Y + m_ControlScale._scaleImpl.ValueRect.Height;
							barLimit.posY2 = m_ControlScale._scaleImpl.ValueRect.Y + m_ControlScale._scaleImpl.ValueRect.Height;
							break;
						case Direction.Up:
							barLimit.posX1 = m_rcBar.X;
							barLimit.posX2 = m_rcBar.X + m_rcBar.Width;
							barLimit.posY1 = m_ControlScale._scaleImpl.ValueRect.Y;
							barLimit.posY2 = m_ControlScale._scaleImpl.ValueRect.Y;
							if (!m_ControlScale.Visible) {
								barLimit.posY1 = m_DataBorder.CalculatedWidth + m_Border.CalculatedWidth;
								barLimit.posY2 = m_DataBorder.CalculatedWidth + m_Border.CalculatedWidth;
							}
							break;
						case Direction.Right:
							barLimit.posX1 = m_ControlScale._scaleImpl.ValueRect.Width + m_ControlScale._scaleImpl.ValueRect.X;
							barLimit.posX2 = m_ControlScale._scaleImpl.ValueRect.Width + m_ControlScale._scaleImpl.ValueRect.X;
							barLimit.posY1 = m_rcBar.Y;
							barLimit.posY2 = m_rcBar.Height + m_rcBar.Y;
							break;
						case Direction.Left:
							barLimit.posX1 = m_ControlScale._scaleImpl.ValueRect.X;
							barLimit.posX2 = m_ControlScale._scaleImpl.ValueRect.X;
							if (!m_ControlScale.Visible) {
								barLimit.posX1 = m_DataBorder.CalculatedWidth + m_Border.CalculatedWidth;
								barLimit.posX2 = m_DataBorder.CalculatedWidth + m_Border.CalculatedWidth;
							}
							barLimit.posY1 = m_rcBar.Y;
							barLimit.posY2 = m_rcBar.Height + m_rcBar.Y;
							break;
					}
				} else {
					// Inside the range the line lies at the scale offset from the value
					// rectangle's top or left and spans the bar's full width or height.
					switch (m_ControlScale._scaleImpl.Direction) {
						case Direction.Up: case Direction.Down:
							barLimit.posY1 = m_ControlScale._scaleImpl.ValueRect.Top + m_ControlScale._scaleImpl.ValueToPosition(val);
							barLimit.posY2 = barLimit.posY1;
							barLimit.posX1 = m_rcBar.Left;
							barLimit.posX2 = m_rcBar.Right;
							break;
						case Direction.Right: case Direction.Left:
							barLimit.posX1 = m_ControlScale._scaleImpl.ValueRect.Left + m_ControlScale._scaleImpl.ValueToPosition(val);
							barLimit.posX2 = barLimit.posX1;
							barLimit.posY1 = m_rcBar.Top;
							barLimit.posY2 = m_rcBar.Bottom;
							break;
					}
				}
			}
		}
		/// <summary>
		/// Adds one limit line at the scale position of the value. With Left, the line is moved one
		/// pixel left.
		/// </summary>
		private void CalculateBarLimit(double svalue, bool bPaintAble) {
			int posPos = 0;
			int posX1 = posPos, posX2 = posPos, posY1 = posPos, posY2 = posPos;

			switch (m_ControlScale._scaleImpl.Direction) {
				case Direction.Up: case Direction.Down:
					posPos = m_ControlScale._scaleImpl.ValueRect.Top + m_ControlScale._scaleImpl.ValueToPosition(svalue);
					posY1 = posPos;
					posY2 = posPos;
					posX1 = m_rcBar.Left;
					posX2 = m_rcBar.Right;
					break;
				case Direction.Right: case Direction.Left:
					posPos = m_ControlScale._scaleImpl.ValueRect.Left + m_ControlScale._scaleImpl.ValueToPosition(svalue);
					posX1 = posPos;
					if(m_ControlScale._scaleImpl.Direction == Direction.Left)
						posX1--;
					posX2 = posX1;
					posY1 = m_rcBar.Top;
					posY2 = m_rcBar.Bottom;
					break;
			}
			ptsBarLimits.Add(new BarLimit(svalue, posX1, posY1, posX2, posY2, bPaintAble));
		}
		/// <summary>
		/// The minimum edge is never drawn as a limit line; its side depends on the direction, for
		/// example the bottom for Up and the left for Right.
		/// </summary>
		private void AddMinValueLimit() {
			double svalue = m_MinValue.Value;
			switch (Direction) {
				case Direction.Down:
					ptsBarLimits.Add(new BarLimit(svalue, m_rcBar.X, m_ControlScale._scaleImpl.ValueRect.Y, m_rcBar.X + m_rcBar.Width, m_ControlScale._scaleImpl.ValueRect.Y, false));
					break;
				case Direction.Up:
					ptsBarLimits.Add(new BarLimit(svalue, m_rcBar.X, m_ControlScale._scaleImpl.ValueRect.Y + m_ControlScale._scaleImpl.ValueRect.Height, m_rcBar.X + m_rcBar.Width, m_ControlScale._scaleImpl.ValueRect.Y + m_ControlScale._scaleImpl.ValueRect.Height, false));
					break;
				case Direction.Right:
					ptsBarLimits.Add(new BarLimit(svalue, m_ControlScale._scaleImpl.ValueRect.X, m_rcBar.Y, m_ControlScale._scaleImpl.ValueRect.X, m_rcBar.Height + m_rcBar.Y, false));
					break;
				case Direction.Left:
					ptsBarLimits.Add(new BarLimit(svalue, m_ControlScale._scaleImpl.ValueRect.Width + m_ControlScale._scaleImpl.ValueRect.X - 1, m_rcBar.Y, m_ControlScale._scaleImpl.ValueRect.Width + m_ControlScale._scaleImpl.ValueRect.X - 1, m_rcBar.Height + m_rcBar.Y, false));
					break;
			}
		}
		/// <summary>
		/// Mirror of AddMinValueLimit for the maximum edge. For Right it sits one pixel inside the
		/// right end of the value rectangle.
		/// </summary>
		private void AddMaxValueLimit() {
			double svalue = m_MaxValue.Value;
			switch (Direction) {
				case Direction.Up:
					ptsBarLimits.Add(new BarLimit(svalue, m_rcBar.X, m_ControlScale._scaleImpl.ValueRect.Y, m_rcBar.X + m_rcBar.Width, m_ControlScale._scaleImpl.ValueRect.Y, false));
					break;
				case Direction.Down:
					ptsBarLimits.Add(new BarLimit(svalue, m_rcBar.X, m_ControlScale._scaleImpl.ValueRect.Y + m_ControlScale._scaleImpl.ValueRect.Height, m_rcBar.X + m_rcBar.Width, m_ControlScale._scaleImpl.ValueRect.Y + m_ControlScale._scaleImpl.ValueRect.Height, false));
					break;
				case Direction.Left:
					ptsBarLimits.Add(new BarLimit(svalue, m_ControlScale._scaleImpl.ValueRect.X, m_rcBar.Y, m_ControlScale._scaleImpl.ValueRect.X, m_rcBar.Height + m_rcBar.Y, false));
					break;
				case Direction.Right:
					ptsBarLimits.Add(new BarLimit(svalue, m_ControlScale._scaleImpl.ValueRect.Width + m_ControlScale._scaleImpl.ValueRect.X - 1, m_rcBar.Y, m_ControlScale._scaleImpl.ValueRect.Width + m_ControlScale._scaleImpl.ValueRect.X - 1, m_rcBar.Height + m_rcBar.Y, false));
					break;
			}
		}
		/// <summary>
		/// Rebuilds the list in order: minimum edge, the limits, maximum edge. Limits below the
		/// range are placed at the minimum and limits above it at their own value, both not
		/// paintable. Limits inside the range are paintable.
		/// </summary>
		private void CalculateBarLimitList() {
			ptsBarLimits.Clear();
			AddMinValueLimit();

			foreach (LimitItem var in m_Limits) {
				// Limits equal to min or max are skipped, since those edges are already in the
				// list.
				if (var.Value != m_MaxValue.Value && var.Value != m_MinValue.Value) {
					if (var.Value < m_dblMinValue) { // Grenzwert unterhalb minimum
						CalculateBarLimit(m_dblMinValue, false);
					} else if (var.Value > m_dblMaxValue) { // Grenzwert größer als maximum
						CalculateBarLimit(var.Value, false);
					} else {
						CalculateBarLimit(var.Value, true);
					}
				}
			}
			AddMaxValueLimit();
		}
		/// <summary>
		/// Moves the label to the secondary side. Vertical bars get it below the scale, with bar
		/// and scale shifted up by its height. Horizontal bars get it on the side away from the
		/// scale.
		/// </summary>
		private void ReSetLabelPosition() {
			m_bRecalculate = true;
			switch (Direction) {
				case Direction.Up: case Direction.Down:
					m_recScale.Y -= m_rcLabel.Height;
					m_rcBar.Y -= m_rcLabel.Height;
					m_rcLabel.Y += m_recScale.Height;
					break;
				case Direction.Right: case Direction.Left:
					if (this.Scale.Position == ScalePositions.Secondary) {
						m_rcLabel.Y = m_rcBar.Y;
						m_recScale.Y += m_rcLabel.Height;
						m_rcBar.Y += m_rcLabel.Height;
					} else {
						m_recScale.Y = m_rcLabel.Y;
						m_rcBar.Y -= m_rcLabel.Height;
						m_rcLabel.Y += m_recScale.Height + m_rcBar.Height;
					}
					break;
			}
		}
		/// <summary>
		/// Returns the highest slot of m_arrBarLimit that the value exceeds by at least 0.001 after
		/// rounding the slot to 6 decimals. Example: slots 0 and 50 with value 50.0005 return 0,
		/// while value 50.002 returns 1.
		/// </summary>
		private int GetLastLimit() {
			int retValue = 0;
			for (int i = 0; i < m_dblLimits + 1; i++) {
				if (m_dblValue >= Math.Round(m_arrBarLimit[i], 6) + 0.001) {
					retValue = i;
				}
			}
			return retValue;
		}

		/// <summary>
		/// Splits the background into bar and scale and then applies the data border. Vertical
		/// example with the scale on the primary side: width 100, padding 2 and SizeRatio 0.3 give
		/// a 30 pixel scale. The bar starts 32 pixels in and is 68 wide.
		/// </summary>
		private void CalculateScaleAndBarRect(Graphics g) {
			if (m_bLastVisibleState != m_ControlScale.Visible && m_ControlScale.Visible) {
				m_ControlScale.Display = m_internalScaleDisplay;
			}

			int tmpScaleSize = 0;
			m_recScale = m_rcBackground;
			m_rcBar = m_rcBackground;
			if (m_ControlScale.Visible) {
				switch (m_ControlScale._scaleImpl.Direction) {
					case Direction.Up: case Direction.Down:
						m_rcBar.Inflate(-m_iPadding, 0);
						m_rcBar.Width += m_iPadding;
						if (m_ControlScale.Visible) {
							tmpScaleSize = (int)(m_rcBackground.Width * m_ControlScale.SizeRatio);
						} else {
							tmpScaleSize = 0;
						}
						if (this.Scale.Position == ScalePositions.Primary) {
							m_recScale.Width = tmpScaleSize;
							m_rcBar.X += m_recScale.Width;
							m_rcBar.Width -= m_recScale.Width;
						} else {
							m_rcBar.Width -= tmpScaleSize;
							m_recScale.X += m_rcBar.Width + m_iPadding;
							m_recScale.Width = tmpScaleSize + m_iPadding;
							m_rcBar.Width -= m_iPadding;
						}
						break;
					case Direction.Right: case Direction.Left:
						m_rcBar.Inflate(0, -m_iPadding);
						m_rcBar.Height += m_iPadding;
						if (m_ControlScale.Visible) {
							tmpScaleSize = (int)(m_rcBackground.Height * m_ControlScale.SizeRatio);
						} else {
							tmpScaleSize = 0;
						}
						if (this.Scale.Position == ScalePositions.Primary) {
							m_recScale.Height = tmpScaleSize;
							m_rcBar.Y += m_recScale.Height;
							m_rcBar.Height -= m_recScale.Height;
						} else {
							m_rcBar.Height -= tmpScaleSize;
							m_recScale.Y += m_rcBar.Height + 2 * m_iPadding;
							m_recScale.Height = tmpScaleSize;
						}
						break;
				}
			}

			// When the scale is hidden, its Display setting is saved and set to RulerOnly, so it
			// draws no labels. It is restored at the next layout after the scale is shown again.
			if (!m_ControlScale.Visible && m_bLastVisibleState != m_ControlScale.Visible) {
				m_internalScaleDisplay = m_ControlScale.Display;
				m_bLastVisibleState = m_ControlScale.Visible;
				m_ControlScale.Display = ScaleDisplay.RulerOnly;
			}

			if (m_enumLabelPosition == LabelPositions.Secondary && m_Label.Text.Text != "") {
				ReSetLabelPosition();
			}

			// With a data border, the bar shrinks by the border width on each side, and the scale
			// shrinks the same amount along the value axis so its values line up with the bar.
			if (m_DataBorder.Style != BorderStyle.None) {
				m_rcDataBorder = m_rcBar;
				m_rcBar.Inflate(-m_DataBorder.CalculatedWidth, -m_DataBorder.CalculatedWidth);
				switch (m_ControlScale._scaleImpl.Direction) {
					case Direction.Up:
					case Direction.Down:
						m_recScale.Inflate(0, -m_DataBorder.CalculatedWidth);
						break;
					case Direction.Right:
					case Direction.Left:
						m_recScale.Inflate(-m_DataBorder.CalculatedWidth, 0);
						break;
				}
			}

			// Along the value axis, the data border follows the scale's value rectangle, widened
			// by the border width on both ends.
			m_recRealScale = m_recScale;
			m_ControlScale._scaleImpl.OuterRect = m_recRealScale;
			switch (m_ControlScale._scaleImpl.Direction) {
				case Direction.Up: case Direction.Down:
					m_rcDataBorder.Height = m_ControlScale._scaleImpl.ValueRect.Height + (2 * m_DataBorder.CalculatedWidth);
					m_rcDataBorder.Y = m_ControlScale._scaleImpl.ValueRect.Y - m_DataBorder.CalculatedWidth;
					break;
				case Direction.Right: case Direction.Left:
					m_rcDataBorder.Width = m_ControlScale._scaleImpl.ValueRect.Width + (2 * m_DataBorder.CalculatedWidth);
					m_rcDataBorder.X = m_ControlScale._scaleImpl.ValueRect.X - m_DataBorder.CalculatedWidth;
					break;
			}
		}

		#region class BarLimit
		/// <summary>
		/// A value on the scale together with the pixel line that marks it across the bar, and
		/// whether DrawLimits should draw that line. The parameterless constructor marks the line
		/// paintable; the field default is overwritten by both constructors.
		/// </summary>
		private class BarLimit {
			public BarLimit(double svalue, int X1, int Y1, int X2, int Y2, bool bPaint) {
				scValue = svalue;
				posX1 = X1;
				posY1 = Y1;
				posX2 = X2;
				posY2 = Y2;
				bPaintAble = bPaint;
			}
			public BarLimit() {
				scValue = 0;
				posX1 = 0;
				posY1 = 0;
				posX2 = 0;
				posY2 = 0;
				bPaintAble = true;
			}
			/// <summary>
			/// Variable, in der der ScaleWert des jeweiligen Limits enthalten ist
			/// </summary>
			public double scValue = 0;
			/// <summary>
			/// Startposition des Limits (X-Wert)
			/// </summary>
			public int posX1 = 0;
			/// <summary>
			/// Startposition des Limits (Y-Wert)
			/// </summary>
			public int posY1 = 0;
			/// <summary>
			/// Endposition des Limits (X-Wert)
			/// </summary>
			public int posX2 = 0;
			/// <summary>
			/// Endposition des Limits (Y-Wert)
			/// </summary>
			public int posY2 = 0;
			/// <summary>
			/// Variable, in der gespeichert, ob die Linie des Limits gezeichnet werden muß
			/// </summary>
			public bool bPaintAble = false;
		}
		#endregion
	}
}
