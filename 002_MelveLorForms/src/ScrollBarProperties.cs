/*
 * Exposes a scroll bar's appearance settings as one expandable designer property. Each property
 * forwards to the attached m_ScrollBar, and while none is attached each getter returns the same
 * fixed value as its DefaultValue attribute. Every setter raises ScrollBarPropertyChanged after
 * storing its value. Visibility alone is kept in this object, and it raises the event only on a
 * change. WritePropertiesTo copies, and Equals compares, the same nine values.
 */
#region Using directives
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
#endregion

namespace MelveLor.Forms
{
	/// <summary>
	/// ExpandableObjectConverter lets a property grid expand this object into its sub-properties
	/// instead of editing it as one value.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ScrollBarProperties
	{
		/// <summary>
		/// Set from inside the assembly. Every setter except Visibility's dereferences it without a
		/// check, so it must be attached before any value is assigned.
		/// </summary>
		internal ScrollBar m_ScrollBar;

		/// <summary>
		/// Stored here rather than on the scroll bar, and starts as Both, the value ResetVisibility
		/// restores.
		/// </summary>
		ScrollBarVisibility m_Visibility = ScrollBarVisibility.Both;

		internal event EventHandler ScrollBarPropertyChanged;

		public ScrollBarProperties()
		{
		}

		/// <summary>
		/// Assigns through the target's setters, so the target needs its own scroll bar attached
		/// and raises one change event per value, except for an unchanged Visibility.
		/// </summary>
		internal void WritePropertiesTo(ScrollBarProperties anotherScrollBarProperties)
		{
			anotherScrollBarProperties.BackColor = BackColor;
			anotherScrollBarProperties.BackColorButton = BackColorButton;
			anotherScrollBarProperties.BackColorThumb = BackColorThumb;
			anotherScrollBarProperties.ForeColorButton = ForeColorButton;
			anotherScrollBarProperties.ForeColorButtonDisabled = ForeColorButtonDisabled;
			anotherScrollBarProperties.ShowEndButtons = ShowEndButtons;
			anotherScrollBarProperties.ShowPageButtons = ShowPageButtons;
			anotherScrollBarProperties.Visibility = Visibility;
			anotherScrollBarProperties.Width = Width;
		}

		/// <summary>
		/// Liefert einen für den Konfigurationsserver aufbereiteten Eigenschaft-String
		/// zurück
		/// </summary>
		public override string ToString()
		{
			// Always the same text, whatever the values; a property grid shows it as the collapsed
			// value of the expandable entry.
			return "<Settings>";
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Compares the nine values through the properties, so two detached instances with the same
		/// Visibility are equal, since both report the defaults.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is ScrollBarProperties)
			{
				ScrollBarProperties spb = (ScrollBarProperties)obj;
				if (spb.BackColor.Equals(BackColor))
				{
					if (spb.BackColorButton.Equals(BackColorButton))
					{
						if (spb.BackColorThumb.Equals(BackColorThumb))
						{
							if (spb.ForeColorButton.Equals(ForeColorButton))
							{
								if (spb.ForeColorButtonDisabled.Equals(ForeColorButtonDisabled))
								{
									if (spb.ShowEndButtons.Equals(ShowEndButtons))
									{
										if (spb.ShowPageButtons.Equals(ShowPageButtons))
										{
											if (spb.Visibility.Equals(Visibility))
											{
												if (spb.Width.Equals(Width))
												{
													return true;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The designer treats a value equal to DefaultValue as needing no serialization and shows
		/// it unbolded in the property grid.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(false)]
		[Description("Legt fest, ob die Pfeiltasten sichtbar sein sollen, die über 'LargeChange' gesteuert den Bildlaufbereiches nach oben oder unten steuern\n")]
		public bool ShowPageButtons
		{
			get
			{
				if (this.m_ScrollBar == null)
				{
					return false;
				}
				else
				{
					return this.m_ScrollBar.ShowPageButtons;
				}
			}
			set
			{
				this.m_ScrollBar.ShowPageButtons = value;
				// Veränderungen übergeben
				if (ScrollBarPropertyChanged != null)
				{
					ScrollBarPropertyChanged(this, new EventArgs());
				}
			}
		}

		[Category("Appearance")]
		[DefaultValue(false)]
		[Description("Legt fest, ob die Pfeiltasten sichtbar sein sollen, die zum Anfang, bzw. zum Ende des Bildlaufbereiches steuern")]
		public bool ShowEndButtons
		{
			get
			{
				if (this.m_ScrollBar == null)
				{
					return false;
				}
				else
				{
					return this.m_ScrollBar.ShowEndButtons;
				}
			}
			set
			{
				this.m_ScrollBar.ShowEndButtons = value;

				// Veränderungen übergeben
				if (ScrollBarPropertyChanged != null)
				{
					ScrollBarPropertyChanged(this, new EventArgs());
				}
			}
		}

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "Control")]
		[Description("Legt die Hintergrundfarbe der Pfeiltasten an den Enden der Bildlaufleiste fest")]
		public Color BackColorButton
		{
			get
			{
				if (this.m_ScrollBar == null)
				{
					return SystemColors.Control;
				}
				else
				{
					return this.m_ScrollBar.BackColorButton;
				}
			}
			set
			{
				this.m_ScrollBar.BackColorButton = value;

				// Veränderungen übergeben
				if (ScrollBarPropertyChanged != null)
				{
					ScrollBarPropertyChanged(this, new EventArgs());
				}
			}
		}

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "ControlText")]
		[Description("Legt die Farbe der Pfeilsymbole auf den Pfeiltasten an den Enden der Bildlaufleiste fest")]
		public Color ForeColorButton
		{
			get
			{
				if (this.m_ScrollBar == null)
				{
					return SystemColors.ControlText;
				}
				else
				{
					return this.m_ScrollBar.ForeColorButton;
				}
			}
			set
			{
				this.m_ScrollBar.ForeColorButton = value;

				// Veränderungen übergeben
				if (ScrollBarPropertyChanged != null)
				{
					ScrollBarPropertyChanged(this, new EventArgs());
				}
			}
		}

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "GrayText")]
		[Description("Legt die Farbe der Pfeilsymbole auf den Pfeiltasten an den Enden der Bildlaufleiste fest, wenn die Bildlaufleiste nicht aktiv ist")]
		public Color ForeColorButtonDisabled
		{
			get
			{
				if (this.m_ScrollBar == null)
				{
					return SystemColors.GrayText;
				}
				else
				{
					return this.m_ScrollBar.ForeColorButtonDisabled;
				}
			}
			set
			{
				this.m_ScrollBar.ForeColorButtonDisabled = value;

				// Veränderungen übergeben
				if (ScrollBarPropertyChanged != null)
				{
					ScrollBarPropertyChanged(this, new EventArgs());
				}
			}
		}

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "Control")]
		[Description("Legt die Hintergrundfarbe des Positionierungszeiger (Thumb) an den Enden der Bildlaufleiste fest\n")]
		public Color BackColorThumb
		{
			get
			{
				if (this.m_ScrollBar == null)
				{
					return SystemColors.Control;
				}
				else
				{
					return this.m_ScrollBar.BackColorThumb;
				}
			}
			set
			{
				this.m_ScrollBar.BackColorThumb = value;

				// Veränderungen übergeben
				if (ScrollBarPropertyChanged != null)
				{
					ScrollBarPropertyChanged(this, new EventArgs());
				}
			}
		}

		[Category("Appearance")]
		[DefaultValue(20)]
		[Description("Legt die Breite der Bildlaufleisten fest")]
		public int Width
		{
			get
			{
				if (this.m_ScrollBar == null)
				{
					return 20;
				}
				// Width means thickness: a vertical bar reports its Width and a horizontal one its
				// Height, so a horizontal bar 17 pixels tall gives 17. A detached bar or one of
				// another type gives 20.
				switch (this.m_ScrollBar.Type)
				{
					case ScrollBarTypes.VScrollBar:
						return this.m_ScrollBar.Width;
					case ScrollBarTypes.HScrollBar:
						return this.m_ScrollBar.Height;
					default:
						return 20;
				}
			}
			set
			{
				// For a type other than vertical or horizontal the size is left unchanged, yet the
				// change event is still raised.
				switch (this.m_ScrollBar.Type)
				{
					case ScrollBarTypes.VScrollBar:
						this.m_ScrollBar.Width = value;
						break;
					case ScrollBarTypes.HScrollBar:
						this.m_ScrollBar.Height = value;
						break;
				}

				// Veränderungen übergeben
				if (ScrollBarPropertyChanged != null)
				{
					ScrollBarPropertyChanged(this, new EventArgs());
				}
			}
		}

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "ScrollBar")]
		[Description("Legt die Hintergrundfarbe der Positionierungsleiste fest")]
		public Color BackColor
		{
			get
			{
				if (this.m_ScrollBar == null)
				{
					return SystemColors.ScrollBar;
				}
				else
				{
					return this.m_ScrollBar.BackColor;
				}
			}
			set
			{
				this.m_ScrollBar.BackColor = value;

				// Veränderungen übergeben
				if (ScrollBarPropertyChanged != null)
				{
					ScrollBarPropertyChanged(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// There is no DefaultValue here; ShouldSerializeVisibility and ResetVisibility below take
		/// its place.
		/// </summary>
		[Category("Behavior")]
		[Description("Legt fest, welche Bildlaufleisten im Steuerelement angezeigt werden sollen")]
		public ScrollBarVisibility Visibility
		{
			get
			{
				return this.m_Visibility;
			}
			set
			{
				// Assigning the current value does nothing and raises no event.
				if (this.m_Visibility != value)
				{
					this.m_Visibility = value;
					switch (this.m_Visibility)
					{
						case ScrollBarVisibility.None:
							break;
						case ScrollBarVisibility.Horizontal:
							break;
						case ScrollBarVisibility.Vertical:
							break;
						case ScrollBarVisibility.Both:
							break;
					}
					// Veränderungen übergeben
					if (ScrollBarPropertyChanged != null)
					{
						ScrollBarPropertyChanged(this, new EventArgs());
					}
				}
			}
		}

		/// <summary>
		/// The designer finds this method by name, so Visibility is persisted only when it differs
		/// from Both.
		/// </summary>
		private bool ShouldSerializeVisibility()
		{
			return (m_Visibility != ScrollBarVisibility.Both);
		}

		/// <summary>
		/// Called for the property grid's Reset command; because it goes through the setter, the
		/// change event fires unless the value was already Both.
		/// </summary>
		private void ResetVisibility()
		{
			Visibility = ScrollBarVisibility.Both;
		}
	}
}
