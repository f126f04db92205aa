/*
 * Moves an image-drawing control across its container in proportion to two analog process values,
 * one for each axis. Each value is clamped to its MinValue/MaxValue range and mapped linearly onto
 * 0 to DistanceX or 0 to DistanceY pixels. That offset is added to an origin point, which is
 * captured in OnEndInit or set with the SetEndPos design helper. Once the X and Y items are
 * attached, their changes call OnChangeX or OnChangeY. These handlers reposition and repaint the
 * control and re-raise ChangeX or ChangeY. At run time, changes to any of the four limits also
 * reposition the control. On forms implementing IVariableActivator, attaching the items is
 * deferred until the form activates them, and Dispose removes the subscriptions before disposing
 * the items and limits.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using MelveLor.DataAccess;
using MelveLor.Internals.DataAccess;
using MelveLor.Forms.Internals;
using MelveLor.Project;

namespace MelveLor.Forms
{
	#region Documentation
	/// <summary>
	/// The MelveLor.Forms.Move class represents a control which 
	/// moves a GUI element on the screen in dependance of process data values.
	/// </summary>
	#endregion Documentation
	
	[
	Description("Steuerelement, das in Abhängigkeit von Prozessvariablenwerten in X- und Y-Richtung verschoben wird"),
	DefaultEvent("ChangeX"),
	Designer("MelveLor.Forms.Design.MoveDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")
	]
	public class Move : ContainerControlBase
	{
		#region Ereignisse
		#region Kommentar
		/// <summary>
		///	Wird ausgelöst, wenn der Wert von 'VWItemX' geändert wird
		/// </summary>
		#endregion Kommentar
		[ Description("Ereignis, das die Änderung des Wertes von  'VWItemX' meldet"), Category("MelveLor"), ]
		public event MelveLor.DataAccess.AnalogChangeHandler ChangeX;
		#region Kommentar
		/// <summary>
		///	Wird ausgelöst, wenn der Wert von 'VWItemY' geändert wird
		/// </summary>
		#endregion Kommentar
		[ Description("Ereignis, das die Änderung des Wertes von  'VWItemY' meldet"), Category("MelveLor"), ]
		public event MelveLor.DataAccess.AnalogChangeHandler ChangeY;
		#endregion Ereignisse

		#region Felddeklarationsbereich
		/// <summary>
		/// Design-time toggle: while it is true the user drags the control to its end position, and
		/// clearing it turns that drag into DistanceX/DistanceY.
		/// </summary>
		private bool m_bSetEndPos = false;
		/// <summary>
		/// Position the control rests at when both values are at their minimum; every computed
		/// offset is added to this point.
		/// </summary>
		private Point m_ptOrg = new Point( 0,0 );
		/// <summary>
		/// Pixel offset from the origin reached when the value is at its maximum; it may be
		/// negative, as SetEndPos produces when the end lies left of or above the origin.
		/// </summary>
		private int m_nDistanceX = 100;
		private int m_nDistanceY = 100;
		/// <summary>
		/// Limits of the process value range: a value at the minimum gives offset 0 and one at the
		/// maximum gives the full distance, while equal limits make that axis not computable.
		/// </summary>
		private MelveLor.DataAccess.AnalogValue m_MaxValueX = new MelveLor.DataAccess.AnalogValue ();
		private MelveLor.DataAccess.AnalogValue m_MaxValueY = new MelveLor.DataAccess.AnalogValue ();
		private MelveLor.DataAccess.AnalogValue m_MinValueX = new MelveLor.DataAccess.AnalogValue ();
		private MelveLor.DataAccess.AnalogValue m_MinValueY = new MelveLor.DataAccess.AnalogValue ();
		/// <summary>
		/// Process variables driving the horizontal and vertical offset; they are created here and
		/// never reassigned, so each lives as long as the control.
		/// </summary>
		private MelveLor.DataAccess.AnalogItem m_ItemX = new MelveLor.DataAccess.AnalogItem ();
		private MelveLor.DataAccess.AnalogItem m_ItemY = new MelveLor.DataAccess.AnalogItem ();
		private ImageSizeModes m_eSizeMode;
		private Image	m_Image = null;
		#endregion Felddeklarationsbereich

		#region Konstruktoren und Destruktoren
		public Move() 
		{
			// Custom, double-buffered painting reduces flicker while the control moves, and
			// ResizeRedraw repaints the whole image after any size change such as FitToImageSize.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true );
		}

		protected override void Dispose( bool disposing )
		{
			// Items are detached before disposal so their Change events no longer call into this
			// control, and the limit handlers are removed for the same reason.
			DisposeItemX();
			DisposeItemY();
			m_MaxValueX.Change -= new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.OnMinMaxValue_Change);
			m_MaxValueY.Change -= new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.OnMinMaxValue_Change);
			m_MinValueX.Change -= new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.OnMinMaxValue_Change);
			m_MinValueY.Change -= new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.OnMinMaxValue_Change);
			m_MaxValueX.Dispose ();
			m_MaxValueY.Dispose ();
			m_MinValueX.Dispose ();
			m_MinValueY.Dispose ();
			base.Dispose( disposing );
		}
		#endregion

		#region Eigenschaften

		/// <summary>
		/// Attaches only what is not attached yet, so a call after AttachItemLogic or after an
		/// earlier call does not attach twice.
		/// </summary>
		public override void AttachItems()
		{
			base.AttachItems ();
			if ( !m_ItemX.IsAttached )
				AttachItemX() ;
			if ( !m_ItemY.IsAttached )
				AttachItemY() ;
			if ( !m_MaxValueX.IsAttached )
				m_MaxValueX.Attach ();
			if ( !m_MaxValueY.IsAttached )
				m_MaxValueY.Attach ();
			if ( !m_MinValueX.IsAttached )
				m_MinValueX.Attach ();
			if ( !m_MinValueY.IsAttached )
				m_MinValueY.Attach ();
		}

		/// <summary>
		/// Detaches the items, which also removes their change handlers, and the four limits, each
		/// only if attached; the limits' OnMinMaxValue_Change subscriptions are not removed here.
		/// </summary>
		public override void DetachItems()
		{
			base.DetachItems ();
			if ( m_ItemY.IsAttached )
				DetachItemY() ;
			if ( m_ItemX.IsAttached )
				DetachItemX() ;
			if ( m_MaxValueX.IsAttached )
				m_MaxValueX.Detach ();
			if ( m_MaxValueY.IsAttached )
				m_MaxValueY.Detach ();
			if ( m_MinValueX.IsAttached )
				m_MinValueX.Detach ();
			if ( m_MinValueY.IsAttached )
				m_MinValueY.Detach ();
		}
		#endregion

		#region Methodenbereich
		protected override void OnBeginInit()
		{
			base.OnBeginInit();
		}

		protected override void OnEndInit()
		{
			// The inherited m_bInitialized flag guards this block, so the origin is captured and
			// the items are attached only while it is false.
			if ( !m_bInitialized )
			{
				// Location here is still the designed position, which becomes the origin for every
				// later offset.
				m_ptOrg = Location;
				AttachItemLogic();
				base.OnEndInit();
				if ( ProjectInfo.IsInRunMode )
				{
					// Removing before adding keeps exactly one subscription per limit even if this
					// block runs again, since removing an absent handler does nothing; limit
					// changes are followed only in run mode.
					m_MaxValueX.Change -= new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.OnMinMaxValue_Change);
					m_MaxValueY.Change -= new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.OnMinMaxValue_Change);
					m_MinValueX.Change -= new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.OnMinMaxValue_Change);
					m_MinValueY.Change -= new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.OnMinMaxValue_Change);
					m_MaxValueX.Change += new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.OnMinMaxValue_Change);
					m_MaxValueY.Change += new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.OnMinMaxValue_Change);
					m_MinValueX.Change += new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.OnMinMaxValue_Change);
					m_MinValueY.Change += new MelveLor.DataAccess.AnalogValueChangeEventHandler(this.OnMinMaxValue_Change);
				}
			}
		}

		/// <summary>
		/// Attaches at once unless the form implements IVariableActivator. In that case it waits
		/// unless the form is visible or activates variables on load. A control with no form yet,
		/// where FindForm returns null, also attaches at once.
		/// </summary>
		private void AttachItemLogic()
		{
			Form form = FindForm();
			if ( form != null && form is IVariableActivator )
			{
				if ( ((IVariableActivator)form).VariableActivationMode == VariableActivationMode.ActivateOnLoad || 
					form.Visible  )
				{
					AttachItemX();
					AttachItemY();
				}
			}
			else
			{
				AttachItemX();
				AttachItemY();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if ( m_Image != null )
			{
				// The image covers the whole client area; how it is scaled or placed is left to
				// CtrlPaint.DrawImage with the current ImageSizeMode.
				Rectangle rect = new Rectangle( 0, 0, Width, Height );
				CtrlPaint.DrawImage( e.Graphics, m_Image, rect, m_eSizeMode );
			}
		}

		#endregion

		#region Steuerelementeigenschaften
		#region Kommentar
		/// <summary>
		///	Holt oder setzt die Ausgangsposition
		/// </summary>
		#endregion Kommentar
		[ Description("Gibt die Ausganagsposition des Steuerelementes im umgebenden Container an"), 
		  Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Point ControlLocation
		{
			get
			{
				return m_ptOrg;
			}
			set
			{
				// A new origin repositions the control at once at run time, while in design mode
				// MoveToValuePosition returns early and only the origin changes.
				m_ptOrg = value;
				MoveToValuePosition( );
				Invalidate();
			}
		}

		#region Kommentar
		/// <summary>
		///	Gets/sets the Image to be displayed.
		/// </summary>
		#endregion Kommentar
		[ Category("Appearance"), 
			DefaultValue( null ),
			Description("Legt die Grafik fest, die auf dem Steuerelement angezeigt werden soll")]
		public Image Image
		{
			get
			{
				return m_Image;
			}
			set
			{
				m_Image = value;
				// In AutoSize mode the control takes the image's size, except while the inherited
				// m_bLoading flag is set.
				if ( ( ImageSizeMode == ImageSizeModes.AutoSize ) && !m_bLoading )
					FitToImageSize ();
				Invalidate();
			}
		}

		#region Kommentar
		/// <summary>
		///	Gets/sets the mode, how to display the image if control size differs from size of image.
		/// </summary>
		#endregion Kommentar
		[ DefaultValue( ImageSizeModes.Normal ), 
			Category("Behavior"),
			Description("Legt fest, wie sich das Steuerelement beim Laden einer Grafik verhält")]
		public ImageSizeModes ImageSizeMode
		{
			set
			{
				m_eSizeMode = value;
				// Switching to AutoSize resizes to the current image at once; the other modes keep
				// the size and only repaint.
				if ( ( m_eSizeMode == ImageSizeModes.AutoSize ) && !m_bLoading )
					FitToImageSize ();
				Invalidate();
			}
			get
			{
				return m_eSizeMode;
			}
		}

		#region Kommentar
		/// <summary>
		///	Holt oder setzt Abstand_X
		/// </summary>
		#endregion Kommentar
		[ DefaultValue( 100 ), Category("Behavior"), 
			Description("Maximale Verschiebung auf dem Bildschirm in X-Richtung")]
		public int DistanceX
		{
			get
			{
				return m_nDistanceX;
			}
			set
			{
				// Only repaints: the new distance takes effect at the next repositioning, for
				// example the next item or limit change.
				m_nDistanceX = value;
				Invalidate();
			}
		}
		#region Kommentar
		/// <summary>
		///	Holt oder setzt Abstand_Y
		/// </summary>
		#endregion Kommentar
		[ DefaultValue( 100 ), Category("Behavior"), 
			Description("Maximale Verschiebung auf dem Bildschirm in Y-Richtung")]
		public int DistanceY
		{
			get
			{
				return m_nDistanceY;
			}
			set
			{
				// As with DistanceX, the control is not moved until the next repositioning.
				m_nDistanceY = value;
				Invalidate();
			}
		}
		#region Kommentar
		/// <summary>
		///	Holt Wert_Max_X
		/// </summary>
		#endregion Kommentar
		[ Category("Behavior"),
			Description("Prozessvariablenwert, bei dem die maximale Verschiebung in X-Richtung angezeigt wird"),
			DesignerSerializationVisibilityAttribute( DesignerSerializationVisibility.Content ),
		]
		public MelveLor.DataAccess.AnalogValue MaxValueX
		{
			get
			{
				return m_MaxValueX;
			}
		}
		#region Kommentar
		/// <summary>
		///	Holt Wert_Max_Y
		/// </summary>
		#endregion Kommentar
		[ Category("Behavior"), 
			Description("Prozessvariablenwert, bei dem die maximale Verschiebung in Y-Richtung angezeigt wird"),
			DesignerSerializationVisibilityAttribute( DesignerSerializationVisibility.Content ),
		]
		public MelveLor.DataAccess.AnalogValue MaxValueY
		{
			get
			{
				return m_MaxValueY;
			}
		}
		#region Kommentar
		/// <summary>
		///	Holt Wert_Min_X
		/// </summary>
		#endregion Kommentar
		[ Category("Behavior"), 
			Description("Prozessvariablenwert, bei dem das Steuerelement an der über 'Location' festgelegten X-Position angezeigt wird"),
			DesignerSerializationVisibilityAttribute( DesignerSerializationVisibility.Content ),
		]
		public MelveLor.DataAccess.AnalogValue MinValueX
		{
			get
			{
				return m_MinValueX;
			}
		}
		#region Kommentar
		/// <summary>
		///	Holt Wert_Min_Y
		/// </summary>
		#endregion Kommentar
		[ Category("Behavior"), 
			Description("Prozessvariablenwert, bei dem das Steuerelement an der über 'Location' festgelegten Y-Position angezeigt wird"),
			DesignerSerializationVisibilityAttribute( DesignerSerializationVisibility.Content ),
		]
		public MelveLor.DataAccess.AnalogValue MinValueY
		{
			get
			{
				return m_MinValueY;
			}
		}
		#region Kommentar
		/// <summary>
		///	Sollen die Endpunkte festgelegt werden?
		/// </summary>
		#endregion Kommentar
		[ Description("Hilfseigenschaft zum Setzen der Bewegungsendpunkte"),
			Category("Design"),
			DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		]
		public bool SetEndPos
		{
			get
			{
				return m_bSetEndPos;
			}
			set
			{
				m_bSetEndPos = value;
				// Acts only when DesignMode is set and m_bLoading is not; otherwise just the flag
				// is stored.
				if ( DesignMode && !m_bLoading )
				{
					// Starting: the current position becomes the origin, and the user then drags
					// the control to where the maximum should place it.
					if ( m_bSetEndPos )
						m_ptOrg = Location;
					else
					{
						// Finishing: the drag becomes the distance, so an origin of (10, 20) and a
						// drop at (110, 70) give DistanceX 100 and DistanceY 50, and the control
						// jumps back to (10, 20).
						m_nDistanceX = Left - m_ptOrg.X;
						m_nDistanceY = Top - m_ptOrg.Y;
						Location = m_ptOrg;
					}
					Invalidate();
				}
			}
		}
		#region Kommentar
		/// <summary>
		///	Holt Wert_X
		/// </summary>
		#endregion Kommentar
		[ Description("Prozessvariable, die die Verschiebung in X-Richtung bewirkt"),
			Category("MelveLor"),
			DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
		]
		public MelveLor.DataAccess.AnalogItem VWItemX
		{
			get
			{
				return m_ItemX;
			}
		}
		#region Kommentar
		/// <summary>
		///	Holt Wert_Y
		/// </summary>
		#endregion Kommentar
		[ Category("MelveLor"), 
			Description("Prozessvariable, die die Verschiebung in Y-Richtung bewirkt"),

			DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
		]
		public MelveLor.DataAccess.AnalogItem VWItemY
		{
			get
			{
				return m_ItemY;
			}
		}
		#endregion Steuerelementeigenschaften

		#region Ereignismethoden
		#region Kommentar
		/// <summary>
		///	Wird von AnalogItem via Delegate aufgerufen, wenn Wert von Item durch Prozess geändert wird.
		///	Verschiebt das Steuerelement entsprechend und löst 'ChangeX' aus.
		/// </summary>
		#endregion Kommentar
		protected virtual void OnChangeX( object sender, MelveLor.DataAccess.AnalogChangeEventArgs e )
		{
			// Recomputes both axes, because MoveToValuePosition always evaluates X and Y together;
			// subscribers of ChangeX receive the item's own event arguments.
			MoveToValuePosition( );
			Invalidate ();
			if ( ChangeX != null )
				ChangeX ( this, e );
		}

		#region Kommentar
		/// <summary>
		///	Wird von AnalogItem via Delegate aufgerufen, wenn Wert von Item durch Prozess geändert wird.
		///	Verschiebt das Steuerelement entsprechend und löst 'ChangeY' aus.
		/// </summary>
		#endregion Kommentar
		protected virtual void OnChangeY( object sender, MelveLor.DataAccess.AnalogChangeEventArgs e )
		{
			// Same as OnChangeX, raising ChangeY instead.
			MoveToValuePosition( );
			Invalidate ();
			if ( ChangeY != null )
				ChangeY ( this, e );
		}

		protected virtual void OnMinMaxValue_Change( object sender, MelveLor.DataAccess.AnalogValueChangeEventArgs e )
		{
			// A limit change shifts where the current values map to, so the control is
			// repositioned; unlike the item handlers, this one does not call Invalidate.
			MoveToValuePosition( );
		}

		#endregion Ereignismethoden

		private void FitToImageSize ()
		{
			// Does nothing without an image; otherwise the new Size triggers a full repaint
			// through ResizeRedraw.
			if( Image != null )
				Size = Image.Size;
		}

		#region Items zuweisen
		#region Kommentar
		/// <summary>
		///	Etabliert die Verbindung zur Prozessvariablen Value_X
		///	Verbindet das Ereignis 'Change' von 'm_ItemX' mit der Event-Handler-Methode
		///	'OnChangeX'. Der Rest ist Raumpflege.
		/// </summary>
		#endregion Kommentar
		private void AttachItemX()
		{
			if ( m_ItemX != null )
			{
				// Removing before adding ensures exactly one OnChangeX subscription however often
				// this runs, since removing a handler that is not subscribed does nothing.
				m_ItemX.Change -= new MelveLor.DataAccess.AnalogChangeHandler(this.OnChangeX);
				m_ItemX.Change += new MelveLor.DataAccess.AnalogChangeHandler(this.OnChangeX);
				if ( !m_ItemX.IsAttached )
					m_ItemX.Attach();
			}
		}

		#region Kommentar
		/// <summary>
		///	Etabliert die Verbindung zur Prozessvariablen Value_Y
		///	Verbindet das Ereignis 'Change' von 'm_ItemY' mit der Event-Handler-Methode
		///	'OnChangeY'. Der Rest ist Raumpflege.
		/// </summary>
		#endregion Kommentar
		private void AttachItemY()
		{
			if ( m_ItemY != null )
			{
				// Same pattern as AttachItemX for the Y item and OnChangeY.
				m_ItemY.Change -= new MelveLor.DataAccess.AnalogChangeHandler(this.OnChangeY);
				m_ItemY.Change += new MelveLor.DataAccess.AnalogChangeHandler(this.OnChangeY);
				if ( !m_ItemY.IsAttached )
					m_ItemY.Attach();
			}
		}

		#endregion Items zuweisen

		#region Items freigeben
		#region Kommentar
		/// <summary>
		///	Trennt die Verbindung zur Prozessvariablen 'm_ItemX'.
		///	Entfernt die Event-Handler-Methode 'OnChangeX'.
		/// </summary>
		#endregion Kommentar
		private void DetachItemX()
		{
			if ( m_ItemX != null )
			{
				// Does not check IsAttached itself: DetachItems checks it first, while
				// DisposeItemX calls this directly.
				m_ItemX.Change -= new MelveLor.DataAccess.AnalogChangeHandler(this.OnChangeX);
				m_ItemX.Detach();
			}
		}

		#region Kommentar
		/// <summary>
		///	Gibt die Ressourcen des 'm_ItemX'-Items frei.
		///	Entfernt die Event-Handler-Methode 'OnChangeX'.
		/// </summary>
		#endregion Kommentar
		private void DisposeItemX()
		{
			if ( m_ItemX != null )
			{
				// Detaching first means the disposed item no longer calls OnChangeX.
				DetachItemX();
				m_ItemX.Dispose();
			}
		}

		#region Kommentar
		/// <summary>
		///	Trennt die Verbindung zur Prozessvariablen 'm_ItemY'.
		///	Entfernt die Event-Handler-Methode 'OnChangeY'.
		/// </summary>
		#endregion Kommentar
		private void DetachItemY()
		{
			if ( m_ItemY != null )
			{
				m_ItemY.Change -= new MelveLor.DataAccess.AnalogChangeHandler(this.OnChangeY);
				m_ItemY.Detach();
			}
		}

		#region Kommentar
		/// <summary>
		///	Gibt die Ressourcen des 'm_ItemY'-Items frei.
		///	Entfernt die Event-Handler-Methode 'OnChangeY'.
		/// </summary>
		#endregion Kommentar
		private void DisposeItemY()
		{
			if ( m_ItemY != null )
			{
				// Detaching first means the disposed item no longer calls OnChangeY.
				DetachItemY();
				m_ItemY.Dispose();
			}
		}
		#endregion Items freigeben

		#region Kommentar
		/// <summary>
		///	Rechnet vom Wert in die X-Pixelkoordinate um und legt diese in nPos ab.
		///	Rückgabewert: false, falls nicht anwendbar.
		/// </summary>
		#endregion Kommentar
		private bool ValueToXPos(ref int nPos)
		{
			// A zero range would map every value to the same point and divide by zero, so the axis
			// is reported as not computable instead.
			double dMaxValue = m_MaxValueX.Value - m_MinValueX.Value;
			if( dMaxValue == 0 )
				return false;
			// The value is clamped to the limits; if MaxValueX is below MinValueX the second clamp
			// always wins, so every value ends at MinValueX and gives offset 0.
			double dItemValue = Convert.ToDouble(m_ItemX.Value);
			if ( dItemValue > m_MaxValueX.Value )
				dItemValue = m_MaxValueX.Value;
			if ( dItemValue < m_MinValueX.Value )
				dItemValue = m_MinValueX.Value;
			// Adding 0.5 before truncation rounds positive offsets to the nearest pixel. For
			// example, limits 0 and 50 with DistanceX 100 and an item value of 20 give 100 / 50 *
			// 20 = 40, then 40.5, stored as 40. An item value of 60 clamps to 50 and gives 100.
			nPos = (int)( .5 + ( ( m_nDistanceX / dMaxValue ) * ( dItemValue - m_MinValueX.Value ) ) );
			return true;
		}

		#region Kommentar
		/// <summary>
		///	Rechnet vom Wert in die Y-Pixelkoordinate um und legt diese in nPos ab.
		///	Rückgabewert: false, falls nicht anwendbar.
		/// </summary>
		#endregion Kommentar
		private bool ValueToYPos(ref int nPos)
		{
			// Same computation for Y, using MinValueY, MaxValueY and DistanceY.
			double dMaxValue =  m_MaxValueY.Value - m_MinValueY.Value;
			if( dMaxValue == 0 )
				return false;
			double dItemValue =  Convert.ToDouble( m_ItemY.Value );
			if ( dItemValue > m_MaxValueY.Value )
				dItemValue = m_MaxValueY.Value;
			if ( dItemValue < m_MinValueY.Value )
				dItemValue = m_MinValueY.Value;
			nPos = (int)( .5 + ( ( m_nDistanceY / dMaxValue ) * ( dItemValue - m_MinValueY.Value ) ) );
			return true;
		}

		#region Kommentar
		/// <summary>
		///	Stellt die Position des Steuerelementes abhängig vom Wert der Prozessvariablen
		///	für X- und Y-Wert ein.
		/// </summary>
		#endregion Kommentar
		private void MoveToValuePosition( )
		{
			// In design mode the control stays where the designer placed it.
			if( DesignMode )
				return;
			int nX = 0, nY = 0;
			bool bX, bY;
			bX = ValueToXPos( ref nX );
			bY = ValueToYPos( ref nY );
			// An axis that cannot be computed keeps offset 0 and rests at the origin while the
			// other axis still moves; only when both ranges are zero is Location left unchanged.
			if( bX || bY )
				Location = new Point( m_ptOrg.X + nX, m_ptOrg.Y + nY );
		}

		/// <summary>
		/// Positions the control for explicit values instead of the items' current ones, with the
		/// same clamping and rounding. Unlike the parameterless overload, a zero range on either
		/// axis makes it return without moving at all.
		/// </summary>
		public void MoveToValuePosition( double valueX, double valueY )
		{
			if( DesignMode )
				return ;
			int nX = 0, nY = 0;
			double dItemValue;
			dItemValue = m_MaxValueY.Value - m_MinValueY.Value;
			if( dItemValue == 0 )
				return ;
			if ( valueY > m_MaxValueY.Value )
				valueY = m_MaxValueY.Value;
			if ( valueY < m_MinValueY.Value )
				valueY = m_MinValueY.Value;
			nY = (int)( .5 + ( ( m_nDistanceY / dItemValue ) * ( valueY - m_MinValueY.Value ) ) );

			dItemValue =  m_MaxValueX.Value - m_MinValueX.Value;
			if( dItemValue == 0 )
				return ;
			if ( valueX > m_MaxValueX.Value )
				valueX = m_MaxValueX.Value;
			if ( valueX < m_MinValueX.Value )
				valueX = m_MinValueX.Value;
			nX = (int)( .5 + ( ( m_nDistanceX / dItemValue ) * ( valueX - m_MinValueX.Value ) ) );

			Location = new Point ( m_ptOrg.X + nX, m_ptOrg.Y + nY );
		
		}
	}
}
