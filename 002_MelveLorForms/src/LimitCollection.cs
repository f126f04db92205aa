/*
 * Defines colored limit values and a collection of them for a control that colors value ranges.
 * LimitItem is an AnalogValue plus a Color; it raises ViewChanged when its color or its data value
 * changes. LimitItemConverter lets the designer write each item as a call to its four-argument
 * constructor. LimitCollection subscribes to each item's ViewChanged when the item is inserted or
 * set, and relays it as its own ViewChanged. It unsubscribes and disposes items when they are
 * removed or replaced. CalculateUnitConvertedValue fills each item's internalValue, optionally
 * through an AnalogItem's unit conversion.
 */
using System;
using System.Collections;
using MelveLor.DataAccess;
using MelveLor.Internals.DataAccess;
using MelveLor;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace MelveLor.Forms
{
    #region LimitItemConverter

    internal class LimitItemConverter : ExpandableObjectConverter
    {        
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor)) return true;
            return base.CanConvertTo (context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is LimitItem)
            {
                LimitItem li = (LimitItem)value;
                // Looks up the (double, Color, bool, string) constructor. The argument array below
                // must keep that order: Value, Color, RecipeMember, VWItem. If no such constructor
                // is found, base conversion is used.
                System.Reflection.ConstructorInfo ci = typeof(LimitItem).GetConstructor(new Type[] {typeof(double),typeof(Color),typeof(bool),typeof(string)});
                if (ci != null)
                    return new InstanceDescriptor(ci,new object[] {li.Value,
                                                                      li.Color,
                                                                      li.RecipeMember,
                                                                      li.VWItem});
            }
            return base.ConvertTo (context, culture, value, destinationType);
        }
    }

    #endregion


	[TypeConverter(typeof(LimitItemConverter))]
    public class LimitItem : AnalogValue
    {
        #region declarations

        private Color m_Color;
        /// <summary>
        /// A field and not a property, because CalculateUnitConvertedValue passes it as an out
        /// argument.
        /// </summary>
        internal double internalValue;
        #endregion

        #region constructor

        public LimitItem()
        {
            // Only the color gets a default here; Value, VWItem and RecipeMember keep the base
            // defaults.
            m_Color = Color.White;
        }

        public LimitItem(double val, Color clr, bool recipeMember, string vwItem)
        {
            base.Value = val;
            internalValue = val;
            m_Color = clr;
            base.VWItem = vwItem;
            base.RecipeMember = recipeMember;
        }

        #endregion

        #region public accessors

        /// <summary>
        /// Farbe, die in diesem Bereich verwendet werden soll
        /// </summary>
        [Description("Definiert die Farbe für den Wertebereich")]
        [Editor("MelveLor.Forms.Design.ColorEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public Color Color
        {
            get { return m_Color; }
            set
            {
                m_Color = value;
                // Color changes raise ViewChanged so the owning view can redraw.
                FireViewChanged();
            }
        }

        /// <summary>
        /// Re-declared only to attach the item-name editor; it forwards to the base property
        /// unchanged.
        /// </summary>
        [Editor("MelveLor.DataAccess.Design.VWItemNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
        public new string VWItem
        {
            get { return base.VWItem; }
            set { base.VWItem = value; }
        }
        #endregion

        #region methods

        public override string ToString()
        {
            // For Value 12.5 and Color.Red this gives "Limit = 12.5, Color [Red]", with the number
            // formatted by the current culture.
            return "Limit = " + base.Value.ToString() + ", " + Color.ToString();
        }

        #endregion

        #region Events

        public event System.EventHandler ViewChanged;
        #endregion

        #region internal
        internal void ItemDetach()
        {
            // Checks IsAttached so repeated calls do not detach twice.
            if (base.IsAttached)
                base.Detach();
        }

        internal void ItemAttach()
        {
            if (!base.IsAttached)
                base.Attach();
        }

        
        #endregion
        
        #region overridden events

        protected override void FireChange(double newVal, MelveLor.DataAccess.ChangeSources source)
        {
            // Raises ViewChanged before the base change notification.
            FireViewChanged(); //have the control redraw

            base.FireChange(newVal, source);
        }
        #endregion

        private void FireViewChanged()
        {
            if (ViewChanged != null)
                ViewChanged(this, new System.EventArgs());
        }
    }

    /// <summary>
    /// Definiert eine Sammlung von Limits mit deren Wertebereichstrennung und zugeordneten Farbe
    /// </summary>
    [Editor("MelveLor.Forms.Design.LimitCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
    public class LimitCollection : System.Collections.CollectionBase
    {
        #region declarations

        /// <summary>
        /// Delegate used for signalling a change in the collection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="index"></param>
        public delegate void LimitCollectionChangedHandler(Object sender, int index);

        public event LimitCollectionChangedHandler CollectionChanged;
        #endregion

        #region constructor
        public LimitCollection() : base()
        {
        }
        #endregion

        public virtual void Add(LimitItem limit)
        {
            // Goes through List so that OnInsertComplete subscribes to the item and raises
            // CollectionChanged.
            List.Add(limit);
        }

        public void AddRange(LimitItem[] limits)
        {
            foreach (LimitItem limit in limits)
                this.Add(limit);
        }

        public virtual void Remove(LimitItem limit)
        {
            // With only one item left, Remove does nothing, so the collection keeps at least one
            // limit.
            if (this.List.Count > 1) //right - cannot remove the low-most limit !!
                List.Remove(limit);
        }

        public virtual LimitItem this[int index]
        {
            get
            {
                // An index at or past the end returns the last item. Example: with 3 items, index
                // 5 returns item 2.
                if (index >= this.List.Count)
                    return (LimitItem)this.List[this.List.Count - 1];
                else
                    return (LimitItem)this.List[index];
            }
            set
            {
                // Goes through List so that OnSetComplete swaps subscriptions and disposes the
                // replaced item.
                List[index] = value;
            }
        }

        public virtual void Dispose()
        {
            // Disposes the items but leaves them in the list and still subscribed.
            foreach (LimitItem item in List)
                item.Dispose();
        }

        #region Collection events

        protected override void OnInsertComplete(int index, Object value)
        {
            ((LimitItem)value).ViewChanged += new EventHandler(Limit_ViewChanged);

            if (CollectionChanged != null)
                CollectionChanged(this, index);
        }

        protected override void OnRemoveComplete(int index, Object value)
        {
            ((LimitItem)value).ViewChanged -= new EventHandler(Limit_ViewChanged);
            ((LimitItem)value).Dispose();

            if (CollectionChanged != null)
                CollectionChanged(this, index);
        }

        protected override void OnSetComplete(int index, Object oldValue, Object newValue)
        {
            ((LimitItem)oldValue).ViewChanged -= new EventHandler(Limit_ViewChanged);
            ((LimitItem)oldValue).Dispose();
            ((LimitItem)newValue).ViewChanged += new EventHandler(Limit_ViewChanged);

            if (CollectionChanged != null)
                CollectionChanged(this, index);
        }
            #endregion

        /// <summary>
        /// Raised with the collection as sender whenever any contained item raises ViewChanged.
        /// </summary>
        public event System.EventHandler ViewChanged;

        #region internal

        internal void DetachItems()
        {
            foreach (LimitItem item in List)
                item.ItemDetach();
        }

        internal void AttachItems()
        {
            foreach (LimitItem item in List)
                item.ItemAttach();
        }

        internal void CalculateUnitConvertedValue(AnalogItem item, bool useUnitConversion)
        {
            double double_Value;
            foreach (LimitItem limit in List)
            {
                if (useUnitConversion)
                {
                    // CalculateValue writes the converted value straight into the limit's
                    // internalValue.
                    item.CalculateValue(limit.Value, out limit.internalValue);
                    // Integer data types with decimal places are scaled down by 10 to the power of
                    // the decimal point. Example: 1234 with CalculatedDecPoint 2 becomes 12.34.
                    // VT_R4 and VT_R8 values are kept as converted.
                    if (item.CalculatedDecPoint > 0 && ((ItemBase)item).DataType != DataTypes.VT_R4 && ((ItemBase)item).DataType != DataTypes.VT_R8)
                    {
                        double_Value = limit.internalValue;
                        double_Value *= Math.Pow(10.0, -item.CalculatedDecPoint);
                        limit.internalValue = double_Value;
                    }
                }
                else
                {
                    // Without unit conversion the stored Value is used unchanged.
                    limit.internalValue = limit.Value;
                }
            }
        }

        #endregion
        #region events

        private void Limit_ViewChanged(System.Object sender, System.EventArgs e)
        {
            // Relays item changes with the collection, not the item, as sender.
            if (ViewChanged != null)
                ViewChanged(this, new System.EventArgs());
        }
        #endregion
    }
}
