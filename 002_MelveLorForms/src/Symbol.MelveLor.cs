/*
 * Connects the Symbol to its two process variables and turns their notifications into repaints and
 * public events. AttachItem subscribes OnChange and OnBitChange on the state item and
 * OnChangeFault on the fault item, then attaches whichever item is not yet attached. DetachItem
 * reverses this, and DisposeItem detaches and then disposes both items. CurrentStateColor derives
 * the fill used by painting from the blink flag, the mode and the two item states.
 */
using System;
using System.Windows.Forms;
using MelveLor.DataAccess;
using MelveLor.Internals.DataAccess;

namespace MelveLor.Forms
{
	public partial class Symbol
	{
		#region Default Event Triggers
		protected virtual void OnChange(object sender, StateChangeEventArgs e)
		{
			// The repaint is requested before the event is raised, and subscribers receive the
			// Symbol as sender rather than the item.
			this.Invalidate();

			if( this.Change != null )
				this.Change(this,e);
		}

		protected virtual void OnBitChange(object sender, BitChangeEventArgs e)
		{
			if( this.BitChange != null )
				BitChange(this,e);
		}

		protected virtual void OnChangeFault(object sender,DigitalChangeEventArgs e)
		{
			// With BlinkOnFault set, blinking runs exactly while the fault state is true.
			if( m_bBlinkOnFault )
				Blink.Enabled = e.State; 
			Invalidate();
			if( this.ChangeFault != null )
				this.ChangeFault(this,e); 
		}

		protected virtual void OnBorderChanged(object sender,EventArgs e)
		{
			// Border and color-collection changes made while m_bLoading is set do not trigger a
			// repaint.
			if( !m_bLoading)
				Invalidate();
		}

		private void OnColorCollectionChanged(object collection,int index)
		{
			if( !m_bLoading )
				Invalidate();
		}
		#endregion

		#region CtrlBase Implementation
		public override void AttachItems() 
		{ 
			base.AttachItems();
			
			if( !VWItem.IsAttached ) 
				AttachItem(); 

			if( !VWItemFault.IsAttached ) 
				AttachItem(); 
		}

		public override void DetachItems() 
		{
			base.DetachItems();
			if( VWItem.IsAttached ) 
				DetachItem();
			
			if( VWItemFault.IsAttached ) 
				DetachItem(); 
		}

		public override System.Type[] GetSupportedEventAgents()
		{
			// Two event agent types are reported: the generic control agent and the state-item
			// agent.
			System.Type[] arr = new System.Type[2];
			arr[0] = typeof(ControlEventAgent);
			arr[1] = typeof(StateItemEventAgent);
			return arr;
		}

		public override string GetDefaultEvent() 
		{ 
			return "Change"; 
		}
		#endregion

		#region Protected
		private void AttachItem()
		{
			if (null != m_Item)
			{
				// Removing each handler before adding it keeps a single subscription even when
				// AttachItem runs more than once. Removing a handler that is not subscribed has no
				// effect.
				m_Item.Change-=new StateChangeHandler(this.OnChange);
				m_Item.BitChange-=new BitChangeHandler(OnBitChange);
				m_Item.Change+=new StateChangeHandler(this.OnChange);
				m_Item.BitChange+=new BitChangeHandler(OnBitChange);

				if( !m_Item.IsAttached )
					m_Item.Attach();
			}

			if (null != m_ItemFault)
			{
				m_ItemFault.Change-=new DigitalChangeHandler(this.OnChangeFault);
				m_ItemFault.Change+=new DigitalChangeHandler(this.OnChangeFault);
			
				if( !m_ItemFault.IsAttached )
					m_ItemFault.Attach();
			}
		}

		private void DisposeItem()
		{
			DetachItem();
			if (null != m_Item)
				m_Item.Dispose();
			if (null != m_ItemFault)
				m_ItemFault.Dispose();
		}
		
		private void DetachItem()
		{
			if (null != m_Item)
			{
				m_Item.Change-=new StateChangeHandler(this.OnChange);
				m_Item.BitChange-=new BitChangeHandler(OnBitChange);
				m_Item.Detach();
			}
			if (null != m_ItemFault)
			{
				m_ItemFault.Change-=new DigitalChangeHandler(OnChangeFault);
				m_ItemFault.Detach();
			}
		}
		#endregion

		#region Internal's

		/// <summary>
		/// Runs OnPaint against caller-supplied PaintEventArgs. Any exception thrown while painting
		/// is swallowed and reported as false.
		/// </summary>
		internal bool FillBitmap(System.Windows.Forms.PaintEventArgs pe)
		{
			bool ret = true;
			try
			{
				this.OnPaint(pe);
			}
			catch
			{
				ret = false;
			}
			return ret;
		}
		#endregion

		#region Protected Props 
		protected virtual System.Drawing.Color CurrentStateColor
		{
			get 
			{
				// While the blink color is in use, it overrides every mode and state.
				if( m_bUseBlinkColor )
					return Blink.BlinkColor;
				
				System.Drawing.Color retval = System.Drawing.Color.White;
				if( m_eMode == SymbolMode.OnOffAndFault )
				{
					// For example, item state 3 with fault false gives ColorOn, and item state 0
					// with fault true gives ColorOffFault.
					if( m_Item.State != 0 )
						retval = m_ItemFault.State ? m_ColorOnFault : m_ColorOn;
					else
						retval = m_ItemFault.State ? m_ColorOffFault : m_ColorOff;
				}
				else
				{
                    // If indexing MultiStateColors with the item state throws, the fill falls back
                    // to White, the same starting value as above.
                    try
                    {
                        retval = this.MultiStateColors[(int)VWItem.State];
                    }
                    catch (Exception)
                    {
                        retval = System.Drawing.Color.White;
                    }
				}

				return retval; 
			}
		}
		#endregion
	}
}
