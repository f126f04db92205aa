/*
 * Declares the Symbol control's state, events and lifecycle. The constructor selects owner-drawn,
 * double-buffered, non-selectable painting, hooks the color-collection and border change events,
 * and creates the single ColorMap entry that DrawImage rewrites. After designer initialization,
 * OnEndInit attaches the process variables once, deferring when the parent form manages
 * activation. Dispose unhooks the border and then detaches and disposes both items.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Imaging;


using MelveLor.Forms.Internals;
using MelveLor.DataAccess;

namespace MelveLor.Forms
{
	/// <summary>
	/// Steuerelement zum Darstellen einer Grafik mit einem Farbumschlag
	/// </summary>
	[DefaultEvent("Change")]
	[Designer("MelveLor.Forms.Design.SymbolDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	[Description("Steuerelement, das eine Grafik mit einem Farbumschlag darstellt")]
	public partial class Symbol : MelveLor.Forms.Internals.ControlBase
	{
		private ControlBorder m_Border = new ControlBorder();
		private StateItem m_Item = new StateItem();
		private DigitalItem m_ItemFault = new DigitalItem();
		
		private ImageSizeModes m_eSizeMode = ImageSizeModes.Normal;
		private Image m_Image;
		private SymbolMode m_eMode = SymbolMode.OnOffAndFault;
		private Color m_ColorReplace = System.Drawing.Color.White;

		private ColorCollection m_StateColors = new ColorCollection();
		private System.Drawing.Imaging.ImageAttributes m_ImageAttributes = new ImageAttributes();
		private System.Drawing.Color m_ColorOn = Color.Lime;
		private System.Drawing.Color m_ColorOff = Color.Gray;
		private Color m_ColorOnFault = Color.Red;
		private Color m_ColorOffFault = Color.Red;
		/// <summary>
		/// This one-entry map is filled in the constructor and overwritten on every paint with the
		/// replace and fill colors.
		/// </summary>
		private System.Drawing.Imaging.ColorMap[] m_ColorMap = new System.Drawing.Imaging.ColorMap[1];

		private bool m_bBlinkOnFault = false;

		#region Events

        /// <summary>
        /// Raised from OnChange after the control has been invalidated.
        /// </summary>
        [Description("Wird ausgelöst, wenn sich der Wert der über 'VWItem' angebundenen Variablen ändert"), Category("MelveLor")]
        public event StateChangeHandler Change;

        [Category("MelveLor"), Description("Wird ausgelöst, wenn sich der Wert der über 'VWItemFault' angebundenen Variablen ändert")]
        public event DigitalChangeHandler ChangeFault;

        [Description("Wird ausgelöst, wenn sich das in 'VWItem' festgelegte Bit der Prozessvariablen ändert"), Category("MelveLor")]
        public event BitChangeHandler BitChange;
		
		#endregion

		public Symbol()
		{
			SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
			SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
			// Resizing repaints the control, which the stretch and center layouts depend on.
			SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
      SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
			
			m_StateColors.CollectionChanged+=new ColorCollectionChangedHandler(this.OnColorCollectionChanged);
			m_Border.ViewChanged+=new System.EventHandler(this.OnBorderChanged);

			// The entry must exist before the table is set and before DrawImage writes its colors
			// into it.
			m_ColorMap[0] = new ColorMap();
			m_ImageAttributes.SetRemapTable(m_ColorMap);
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose (disposing);

			m_Border.ViewChanged-=new EventHandler(OnBorderChanged);
			
			DisposeItem();
		}

		protected override void OnBeginInit()
		{
			base.OnBeginInit (); 
		}

		protected override void OnEndInit()
		{
			// The attach and base end-init steps run only while m_bInitialized is false.
			if( !m_bInitialized )
			{
				AttachItemLogic();
				base.OnEndInit (); 
			}
		}

		private void AttachItemLogic () 
		{
			Form parent = this.FindForm();
			// A form that is not an IVariableActivator, or no form at all, attaches immediately.
			// An activator form attaches here only in ActivateOnLoad mode or if it is already
			// visible.
			if ( parent != null && parent as IVariableActivator != null ) 
			{
				if( ((IVariableActivator)parent).VariableActivationMode == VariableActivationMode.ActivateOnLoad || parent.Visible ) 
				{ 
					AttachItem(); 
				}
			}
			else
			{
				AttachItem();
			}
		}
	}
}
