using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Internals.DataAccess;

namespace MelveLor.DataAccess
{
	/// <summary>
	/// Analog value that is either constant or taken from a process item.
	/// </summary>
	[DefaultProperty("Value")]   
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Editor("MelveLor.DataAccess.Design.AnalogValueEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
	public class AnalogValue  : IAnalogValue
	{
        #region event stuff
        /// <summary>
        /// Backing delegate. Subscribers are added and removed only through the synchronized
        /// accessors of Change.
        /// </summary>
        private event AnalogValueChangeEventHandler m_change;
        /// <summary>
        /// Triggered when value changed.
        /// </summary>
        [Browsable(false)]
        public event AnalogValueChangeEventHandler Change 
		{
			// Synchronized locks on the instance, so concurrent subscriptions cannot lose one
			// another's delegate combinations.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
                m_change += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				m_change -= value;
			}
		}
        /// <summary>
        /// Triggers event handler for changes.
        /// </summary>
        /// <param name="newVal"></param>
        /// <param name="source"></param>
		protected virtual void FireChange(double newVal, ChangeSources source)
		{
			// Copied to a local so that the null check and the invocation use the same delegate,
			// even if a handler unsubscribes in between.
			AnalogValueChangeEventHandler handler = this.m_change;
			if (handler != null) 
				handler(this, new AnalogValueChangeEventArgs(newVal, source, this.RecipeEdit));
		}
        #endregion event stuff

        private AnalogItem m_Item = null;
	    private string m_strItemName = "";
		private double m_dblValue = 0;

		private bool m_bRecipeMember = false;

        /// <summary>
		/// Default constructor.
		/// </summary>
		public AnalogValue() : base()
		{
		}
		/// <summary>
		/// Dispose method of IDisposable interface. <seealso cref="System.IDisposable"/>
		/// </summary>
		public void Dispose()
		{
			// Without an item there is nothing to detach or unsubscribe. This also makes repeated
			// calls harmless.
			if (m_Item == null)
				return;

			// Detach before dropping the item. After m_Item is null, Detach can no longer reach
			// it.
			this.Detach();
			m_Item.Change -= new AnalogChangeHandler(this.OnItemChange);
			m_Item = null;
		}

		#region public attributes

		/// <summary>
		///	Designer property to get/set the analog data. 
		/// </summary>
		/// <remarks>Getter Property is responsible for getting the value by reading substitute.<BR>
		/// Setter Property is responible for setting the value to substitute.<BR></remarks>	
		/// <value>
		/// Gets or Sets the value
		/// </value>
        [Description("Wert der Eingabegrenze")]    
        [DefaultValue(0.0)]
		public double Value
		{
			get 
			{
				return this.m_dblValue;
			}
			set
			{
				m_dblValue = value;

				// When bound, the value goes to the item and no event is raised here.
				// Notifications then come only through OnItemChange.
				if (m_Item != null)
					m_Item.Value = m_dblValue;
				else
					this.FireChange(m_dblValue, ChangeSources.ValueProperty);
			}
        }

		public override string ToString()
		{
			// A bound value shows its item name. An unbound one shows the number, e.g. "0" for a
			// fresh instance.
			if (this.m_strItemName == null || this.m_strItemName.Length == 0)
				return this.m_dblValue.ToString();

			return this.m_strItemName;
		}

		/// <summary>
		///	Designer property to get/set the substitute item name. 
		/// </summary>	
		/// <value>
		/// Gets or Sets the substitute item name
		/// </value>
        [Description("Dynamischer Wert als Eingabegrenze")]    
        [DefaultValue("")]
        public string VWItem
		{
			get 
			{
				return this.m_strItemName;
			}

			set
			{
				m_strItemName = value;

				// Renames an item that already exists, so it follows the new name.
				if (m_Item != null)
					m_Item.Name = m_strItemName;

				// Only a non-empty name attaches. Null or "" leaves the binding as it is.
				if (!String.IsNullOrEmpty(m_strItemName))
					this.Attach();
			}
		}

		/// <summary>
		///	Designer property to get/set the recipe membership state 
		/// </summary>	
		/// <value>
		/// Gets or Sets the state of recipe membership
		/// </value>
        [Description("Bestimmt, ob das Objekt an der Rezeptverwaltung teilnimmt")] 
        [DefaultValue(false)]
        public bool RecipeMember
		{
			get 
			{
				return this.m_bRecipeMember;
			}

			set
			{
				this.m_bRecipeMember = value;
				if (this.m_Item != null)
					this.m_Item.RecipeMember = this.m_bRecipeMember;
			}
		}

        /// <summary>
		///	gets the state of recipe edit.
		/// </summary>	
		/// <value>
		/// Gets state of recipe edit.
		/// </value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RecipeEdit
        {
            get
            {
                // Always false while no item exists.
                return this.m_Item != null ? this.m_Item.RecipeEdit : false;
            }
        }

        /// <summary>
		///	Class cast operator
		/// </summary>	
		/// <value>
		/// Gets double value of <see cref="MelveLor.DataAccess.AnalogValue"/>
		/// </value>
        public static implicit operator double(AnalogValue a)
        {
            // A null AnalogValue throws NullReferenceException here.
            return a.Value;
        }

        #endregion public attributes

        #region substitutes

        /// <summary>
        /// Attaches the object to the data access
        /// </summary>
        public bool Attach()
		{
			// The item is created once. Name and recipe flag are copied on creation, and the
			// handler is subscribed only here, so repeated Attach calls never subscribe twice.
			if (m_Item == null)
			{
				m_Item = new AnalogItem();
				m_Item.Name = m_strItemName;
				m_Item.RecipeMember = this.m_bRecipeMember;
				m_Item.Change += new AnalogChangeHandler(this.OnItemChange);
			}
			
			// Returns the item's own result. An item that is already attached counts as success.
			if (!m_Item.IsAttached)
			    return m_Item.Attach();

            return true;
        }

		/// <summary>
		/// Detaches the object from data access
		/// </summary>
		public void Detach()
		{
			if (m_Item == null)
				return;

			if (m_Item.IsAttached)
				m_Item.Detach();
		}

        /// <summary>
        /// Gets the attachment status
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsAttached
        {
            get
            {
                return this.m_Item != null && this.m_Item.IsAttached;
            }
        }

        #endregion substitutes

        private void OnItemChange(object sender, AnalogChangeEventArgs e)
		{
			// Only at runtime does the local value take the item's value. Otherwise the stored
			// value is kept, but the event still fires with the item's change source.
			if (DAC.SysConti.Runtime)
				m_dblValue = e.Value;

			this.FireChange(this.m_dblValue, e.Source);
        }

    }
}
