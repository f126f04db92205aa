using System;
using System.Drawing;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using MelveLor.DataAccess;
using MelveLor.Forms.Internals;
using System.Windows.Forms;


namespace MelveLor.Forms
{
  #region class PropertyBindingBase
  /// <summary>
  /// Base class for <see cref="VWItemBinding"/>, <see cref="ColorBinding"/> and <see cref="VWDigitalItemBinding"/>
  /// </summary>
  [Description("")]
  public class PropertyBindingBase : IPropertyBinding, IDisposable
  {
    private string _propertyName = "";
    private object _component;
    private bool _ignorePropertyChange = false;
    private string _lookupName = "";
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyBindingBase"/> class.
    /// </summary>
    public PropertyBindingBase()
    {
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyBindingBase"/> class.
    /// </summary>
    /// <param name="propertyName">Name of a property</param>
    public PropertyBindingBase(string propertyName)
    {
      this._propertyName = propertyName;
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Releases all resources used
    /// </summary>
    public virtual void Dispose()
    {
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Detaches this instance from <see cref="MelveLor.Internals.DataAccess.ItemBase"/>
    /// </summary>
    public virtual void Detach()
    { 
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Attaches this instance to <see cref="MelveLor.Internals.DataAccess.ItemBase"/>
    /// </summary>
    public virtual void Attach()
    { 
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString()
    {
      return this._propertyName;
    }
    //---------------------------------------------------------------
    
    /// <summary>
    /// Event raised when a binding has changed
    /// </summary>
    [Description("")]
    public event PropertyBindingChangedHandler PropertyBindingChanged;
    //---------------------------------------------------------------
    
    /// <summary>
    /// Name of a property
    /// </summary>
    [Description("")]
    public string PropertyName
    {
      get { return this._propertyName; }
      set { this._propertyName = value; }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Value
    /// </summary>
    [Description(""), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual object Value
    {
      get
      {
        return null;
      }
      set
      {
      }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Gets a value indicating whether a binding will be ignored
    /// </summary>
    protected bool IgnorePropertyChange
    {
      get
      {
        return this._ignorePropertyChange;
      }
    }


    /// <summary>
    /// Uninitializes the binding
    /// </summary>
    /// <param name="component"></param>
    public virtual void UnInitialize(object component)
    {
      // Uses the component stored by Initialize, not the argument, so Initialize must have run
      // first. The lookup name may have been shortened to its last segment there.
      PropertyDescriptorCollection properties = InstanceFactory.ResolveProperties(this._component, this._component.GetType());
      PropertyDescriptor descriptor = properties[this._lookupName];
      if(descriptor != null)
      {
        if(descriptor != null)
        {
          // A new delegate over the same method removes the earlier registration, because
          // delegates with the same target and method compare equal.
          descriptor.RemoveValueChanged(this._component, new EventHandler(this.HandlePropertyChanged));
        }
      }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes the binding
    /// </summary>
    /// <param name="component"></param>
    public virtual void Initialize(object component)
    {
      this._component = component;
      this._lookupName = this._propertyName;
      PropertyDescriptorCollection properties = InstanceFactory.ResolveProperties(this._component, this._component.GetType());
      PropertyDescriptor descriptor = properties[this._lookupName];
      if(descriptor == null)
      {
        // A dotted name such as "Panel.BackColor" does not match a descriptor directly. The
        // collection has already passed the owner of the last segment, so only the text after the
        // last dot is looked up, e.g. "BackColor".
        int index = this._propertyName.IndexOf('.');
        if (index >= 0)
        {
          // Only the lookup name takes the short form. ToString, PropertyName and the change event
          // keep the configured name.
          this._lookupName = this._propertyName.Substring(this._propertyName.LastIndexOf('.') + 1);
        }
        descriptor = properties[this._lookupName];
      }

      if (descriptor != null)
      {
        // Registers for value changes of this one property on this one component. Control-side
        // edits then reach HandlePropertyChanged and flow on to the item.
        descriptor.AddValueChanged(this._component, new EventHandler(this.HandlePropertyChanged));
      }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Value of relevant component's property changed
    ///  Represents a method that will handle the ValueChanged event of a component. 
    /// </summary>
    protected virtual void HandlePropertyChanged(object sender, EventArgs e)
    {
      // Pushes the control's current property value into the item through the Value setter. The
      // setter does nothing while IgnorePropertyChange is set.
      this.Value = this.GetPropertyValue();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Value has changed
    /// </summary>
    protected virtual void OnPropertyBindingChanged(object value)
    {
      if(this.PropertyBindingChanged != null)
        this.PropertyBindingChanged(this, new PropertyBindingChangedEventArgs(this._propertyName, value));
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Sets property value
    /// </summary>
    /// <param name="val">Value</param>
    protected void SetPropertyValue(object val)
    {
      object instance = this._component;
      string propertyName = this._lookupName;

      if(instance == null)
        return;
      PropertyDescriptor propDesc = InstanceFactory.ResolveProperties(instance, instance.GetType())[propertyName];

      if(propDesc != null)
      {
        // val is dereferenced here without a check, so callers must pass a non-null value.
        if (propDesc.PropertyType.IsAssignableFrom(val.GetType()))
        {
          // The flag stays raised during SetValue. The resulting ValueChanged callback reaches the
          // Value setter, which skips it, so a value coming from the item is not written back to
          // the item.
          this._ignorePropertyChange = true;
          try
          {
            propDesc.SetValue(instance, val); 
          }
          finally
          {
            this._ignorePropertyChange = false;
          }
        }
        else
        {
          // Conversion is tried in order. First the target type's converter reads from the value's
          // type, then the value's converter writes to the target type, then Convert.ChangeType.
          // The first one that applies wins.
          TypeConverter converter = TypeDescriptor.GetConverter(propDesc.PropertyType);
          object val2 = null;
          if ((converter != null) && converter.CanConvertFrom(val.GetType()))
          {
            val2 = converter.ConvertFrom(val);
          }
          else
          {
            converter = TypeDescriptor.GetConverter(val.GetType());
            if ((converter != null) && converter.CanConvertTo(propDesc.PropertyType))
            {
              val2 = converter.ConvertTo(val, propDesc.PropertyType);
            }
            else
            {
              try
              {
                val2 = Convert.ChangeType(val, propDesc.PropertyType, null);
              }
              catch 
              {
                // Any failure of ChangeType is swallowed. The property is then left unchanged.
                val2 = null;
              }
            }
          }

          // A null result means no conversion succeeded, so nothing is written.
          if (val2 != null)
          {
            this._ignorePropertyChange = true;
            try
            {
              propDesc.SetValue(instance, val2); 
            }
            finally
            {
              this._ignorePropertyChange = false;
            }
          }
        }
      }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Gets property value
    /// </summary>
    /// <returns>Value</returns>
    protected object GetPropertyValue()
    {
      object instance = this._component;
      string propertyName = this._lookupName;
      // Unlike SetPropertyValue, this does not check for a missing component, so it is only valid
      // after Initialize.
      PropertyDescriptor propDesc = InstanceFactory.ResolveProperties(instance, instance.GetType())[propertyName];
      if (propDesc != null)
        return propDesc.GetValue(instance);
      else
        return null;
    }
    //---------------------------------------------------------------
  }
  #endregion //PropertyBindingBase
  //------------------------------------------------------------------
  //------------------------------------------------------------------




  #region ColorBinding
  /// <summary>
  /// PropertyBinding beween a <see cref="MelveLor.DataAccess.StateItem"/> that represents a color and a 
  /// property of a control that must represent a color
  /// </summary>
  [TypeConverter(typeof(ColorBindingConverter))]
  public class ColorBinding : PropertyBindingBase
  {
    /// <summary>
    /// Each binding starts with its own StateItem. The constructor that takes an item replaces it
    /// without disposing this default one.
    /// </summary>
    private StateItem _item = new StateItem();
    private ColorCollection _Colors = new ColorCollection();
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of the <see cref="ColorBinding"/> class.
    /// </summary>
    public ColorBinding(): base()
    {
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of the <see cref="ColorBinding"/> class.
    /// </summary>
    /// <param name="propertyName">Name of the property</param>
    public ColorBinding(string propertyName): base(propertyName)
    {
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of the <see cref="ColorBinding"/> class.
    /// </summary>
    /// <param name="propertyName">Name of the property</param>
    /// <param name="item">A <see cref="MelveLor.DataAccess.StateItem"/></param>
    /// <param name="colors">Colors</param>
    public ColorBinding(string propertyName, StateItem item, ColorCollection colors)
      : base(propertyName)
    {
      this._item=item;
      this._Colors=colors;
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Releases all resources used
    /// </summary>
    public override void Dispose()
    {
      // The same unsubscribe, detach and dispose order is used in every binding. The handler is
      // removed first, so no change event can arrive during teardown.
      this._item.Change -= new StateChangeHandler(this._item_Change);
      this._item.Detach();
      this._item.Dispose();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Uninitializes the binding
    /// </summary>
    /// <param name="component"></param>
    public override void UnInitialize(object component)
    {
      base.UnInitialize(component);
      this._item.Change -= new StateChangeHandler(this._item_Change);
      this._item.Detach();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes the binding
    /// </summary>
    /// <param name="component"></param>
    public override void Initialize(object component)
    {
      base.Initialize(component);
      this._item.Change += new MelveLor.DataAccess.StateChangeHandler(this._item_Change);
      this._item.Attach();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Attaches this instance to item
    /// </summary>
    public override void Attach()
    {
      if (!this._item.IsAttached)
        this._item.Attach();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Detaches this instance from item
    /// </summary>
    public override void Detach()
    {
      if (this._item.IsAttached)
        this._item.Detach();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Value of a MelveLor.DataAccess.StateItem
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public StateItem VWItem
    {
      get { return this._item; }
      set 
      { 
        // The old item is unsubscribed and disposed before being replaced, so a caller must not
        // keep using an item it assigned earlier. Assigning null leaves the binding without an
        // item, and the other members would then fail.
        if(this._item != null)
        {
          this._item.Change -= new MelveLor.DataAccess.StateChangeHandler(this._item_Change);
          this._item.Dispose();
        }

        this._item = value;

        if(this._item != null)
        {
          this._item.Change += new MelveLor.DataAccess.StateChangeHandler(this._item_Change);
          // The new item is attached right away, even when Initialize has not run yet.
          this._item.Attach();
        }
      }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Colors of a MelveLor.DataAccess.StateItem
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ColorCollection Colors
    {
      get { return this._Colors; }
      set { this._Colors = value; }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Value
    /// </summary>
    [Description(""), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override object Value
    {
      get
      {
        // State is used as an index into Colors. A state that is negative or at or beyond Count
        // yields Color.Empty. For example, with 3 colours, state 3 gives Color.Empty and state 2
        // gives Colors[2].
        if (this._item.State >= 0 && this._item.State < this._Colors.Count)
        {
          return this._Colors[(int)this._item.State];
        }
        return Color.Empty;
      }
      set
      {
        if (!this.IgnorePropertyChange)
        {
          // Only an exact Color value is mapped back. Any other type, or a colour not in the list,
          // leaves the state unchanged.
          if(value != null && value.GetType() == typeof(Color))
          {
            Color val = (Color)value;
            // The first matching index wins. If a colour appears twice, the lower state is the one
            // set.
            for(int i = 0; i < this._Colors.Count; i++)
            {
              if(val.Equals(this._Colors[i]))
              {
                this._item.State = i;
                break;
              }
            }
          }
        }
      }
    }
    //---------------------------------------------------------------

    private void _item_Change(object sender, StateChangeEventArgs e)
    {
      // Changes raised by the control side are skipped, so control writes are not echoed back onto
      // the control. Changes from any other source update the property and raise the event.
      if (e.Source != MelveLor.DataAccess.ChangeSources.ValueProperty)
      {
        this.SetPropertyValue(this.Value);
        this.OnPropertyBindingChanged(this.Value);
      }
    }
    //---------------------------------------------------------------
  }
  
  
  internal class ColorBindingConverter : ExpandableObjectConverter
  {
    //---------------------------------------------------------------
    /// <summary>
    /// Determines whether this instance can convert to the specified type.
    /// </summary>
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      if (destinationType == typeof(InstanceDescriptor))
        return true;
      return base.CanConvertTo(context, destinationType); 
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Converts the specified value object to the specified type.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      // Lets the designer serialize a ColorBinding as a call to the (propertyName, StateItem,
      // ColorCollection) constructor. If that constructor is missing, the base conversion is used
      // instead.
      if (destinationType == typeof(InstanceDescriptor) && value is ColorBinding)
      {
        ColorBinding binding = (ColorBinding)value;
        ConstructorInfo ctor = value.GetType().GetConstructor(new Type[] { typeof(string), typeof(StateItem), typeof(ColorCollection) });
        if (ctor != null)
        {
          object[] argValues = new object[] { binding.PropertyName, binding.VWItem, binding.Colors }; 
          return new InstanceDescriptor(ctor, argValues);
        }
      }
      return base.ConvertTo(context, culture, value, destinationType); 
    }
    //---------------------------------------------------------------
  }
  #endregion //ColorBinding
  //------------------------------------------------------------------
  //------------------------------------------------------------------


  #region PropertyBindingChangedEventArgs
  /// <summary>
  /// Provides data for the <see cref="MelveLor.Forms.PropertyBindingBase.PropertyBindingChanged"/> event.
  /// </summary>
  public class PropertyBindingChangedEventArgs
  {
    private object _value;
    private string _property = "";
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyBindingChangedEventArgs"/> class.
    /// </summary>
    /// <param name="property">Name of a property</param>
    /// <param name="value">Value</param>
    public PropertyBindingChangedEventArgs(string property, object value)
    { 
      this._property = property;
      this._value = value; 
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Name of a property
    /// </summary>
    public string Property
    { 
      get 
      { 
        return this._property; 
      } 
      set 
      { 
        this._property = value; 
      } 
    }
    //---------------------------------------------------------------

    /// <summary>
    /// New value
    /// </summary>
    public object Value
    { 
      get 
      { 
        return this._value; 
      } 
      set 
      { 
        this._value = value; 
      }
    }
  }
  #endregion //PropertyBindingChangedEventArgs
  //------------------------------------------------------------------
  //------------------------------------------------------------------


  #region PropertyBindingCollection
  /// <summary>
  /// Collection of <see cref="IPropertyBinding"/> instances.
  /// </summary>
  [TypeConverter(typeof(PropertyBindingCollectionConverter))]
  [System.ComponentModel.Editor("MelveLor.Forms.Design.PropertyBindingCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
  public class PropertyBindingCollection : CollectionBase, IDisposable
  {
    private object _component = null;
    private Hashtable _hashTable = new Hashtable();
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyBindingCollection"/> class.
    /// </summary>
    public PropertyBindingCollection()
    {
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyBindingCollection"/> class.
    /// </summary>
    /// <param name="bindings">Array of <see cref="IPropertyBinding"/> instances.</param>
    public PropertyBindingCollection(IPropertyBinding[] bindings)
    {
      // A null array throws in the foreach inside AddRange.
      this.AddRange(bindings);
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Adds an <see cref="IPropertyBinding"/> instance to the collection.
    /// </summary>
    /// <param name="binding"><see cref="IPropertyBinding"/> instance to add to the collection.</param>
    public virtual void Add(IPropertyBinding binding)
    {
      if (binding != null)
      {
        this.List.Add(binding);
        // The Hashtable is keyed by property name and throws on a duplicate name. In that case the
        // binding has already been added to List, so the list and the map go out of step. A null
        // binding is silently ignored.
        this._hashTable.Add(binding.PropertyName, binding);
      }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Clears the name map after the list has been cleared.
    /// </summary>
    protected override void OnClearComplete()
    {
      this._hashTable.Clear();
      base.OnClearComplete();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Removes the name entry after an item has been removed from the list.
    /// </summary>
    protected override void OnRemoveComplete(int index, object value)
    {
      this._hashTable.Remove(((IPropertyBinding)value).PropertyName);
      base.OnRemoveComplete(index, value);
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Adds the items given by the array to the collection.
    /// </summary>
    /// <param name="bindings">Array of <see cref="IPropertyBinding"/> instances.</param>
    public void AddRange(IPropertyBinding[] bindings)
    {
      foreach (IPropertyBinding binding in bindings)
      {
        this.Add(binding);
      }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Gets an item of the collection by given number
    /// </summary>
    public virtual IPropertyBinding this[int index]
    {
      get { return (IPropertyBinding)this.List[index]; }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Gets an item of the collection by given property name
    /// </summary>
    public virtual IPropertyBinding this[string index]
    {
      // Returns null for an unknown name. The key is the name the binding had when it was added.
      get { return (IPropertyBinding)_hashTable[index]; }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Uninitializes the bindings of the collection
    /// </summary>
    /// <param name="component">Component / control</param>
    public void UnInitialize(object component)
    {
      this._component = component;
      object owner;
      // Bindings are only wired up at run time, so design-time hosting never subscribes to items
      // or control properties.
      if (MelveLor.Project.ProjectInfo.IsInRunMode)
      {
        foreach (IPropertyBinding item in this.List)
        {
          owner = this.GetPropertyOwner(item.PropertyName, this._component);
          item.UnInitialize(owner);
        }
      }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes the bindings of the collection
    /// </summary>
    /// <param name="component">Component / control</param>
    public void Initialize(object component)
    {
      this._component = component;
      object owner;
      if (MelveLor.Project.ProjectInfo.IsInRunMode)
      {
        foreach (IPropertyBinding item in this.List)
        {
          // For dotted names, each binding is initialized against the object that owns the last
          // property segment, not the root control.
          owner = this.GetPropertyOwner(item.PropertyName, this._component);
          item.Initialize(owner);
        }
      }
    }
    //---------------------------------------------------------------

    private object GetPropertyOwner(string property, object root)
    {
      // Walks a dotted path one segment at a time. For example, "A.B.C" on root reads root.A, then
      // .B, and returns that object as the owner of C. A name without a dot returns root itself.
      int index = property.IndexOf('.');
      if (index < 0)
        return root;

      string left = property.Substring(0, index);
      PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(root);
      // An unknown segment gives a null descriptor, and a null intermediate value makes the next
      // lookup throw. Every segment but the last must exist and be non-null.
      PropertyDescriptor pd = pdc[left];
      object left_Rs = pd.GetValue(root);
      return this.GetPropertyOwner(property.Substring(index+1), left_Rs);
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
      string erg = "";
      foreach (IPropertyBinding item in this.List)
      {
        erg += "; " + item.PropertyName;
      }
      // Removes the leading "; " so names come out as "Text; BackColor". An empty collection gives
      // "".
      if (erg.Length > 0)
        erg = erg.Substring(2);
      return erg;
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Releases all resources used
    /// </summary>
    public void Dispose()
    {
      foreach (IPropertyBinding item in this.List)
      {
        item.Dispose();
      }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Converts <see cref="IPropertyBinding"/> items to a new array
    /// </summary>
    public IPropertyBinding[] ToArray()
    {
      // The array is a snapshot, so later changes to the collection do not affect it. It is used
      // by the converter to emit the collection constructor call.
      ArrayList list = new ArrayList(this.List as ICollection);
      return (IPropertyBinding[])list.ToArray(typeof(IPropertyBinding));
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Attaches all items to the <see cref="MelveLor.Internals.DataAccess.ItemBase"/>
    /// </summary>
    public void AttachItems()
    {
      // Attach and Detach on the items are also limited to run mode, matching Initialize.
      if (MelveLor.Project.ProjectInfo.IsInRunMode)
      {
        foreach (IPropertyBinding item in this.List)
        {
          item.Attach();
        }
      }
    }
    //---------------------------------------------------------------
    
    /// <summary>
    /// Detaches all items from the <see cref="MelveLor.Internals.DataAccess.ItemBase"/>
    /// </summary>
    public void DetachItems()
    {
      if (MelveLor.Project.ProjectInfo.IsInRunMode)
      {
        foreach (IPropertyBinding item in this.List)
        {
          item.Detach();
        }
      }
    }
    //---------------------------------------------------------------
  }
  //------------------------------------------------------------------


  internal class PropertyBindingCollectionConverter : TypeConverter
  {
    //---------------------------------------------------------------
    /// <summary>
    /// Determines whether this instance can convert to the specified type.
    /// </summary>
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      if (destinationType == typeof(InstanceDescriptor))
        return true;
      return base.CanConvertTo(context, destinationType);
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Converts the specified value object to the specified type.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(InstanceDescriptor) && value is PropertyBindingCollection)
      {
        PropertyBindingCollection items = (PropertyBindingCollection)value;
        // The designer serializes the collection as the IPropertyBinding[] constructor. Each
        // element is then serialized through its own binding converter.
        ConstructorInfo ctor = value.GetType().GetConstructor(new Type[] { typeof(IPropertyBinding[]) });
        if (ctor != null)
        {
          object[] argValues = new object[] { items.ToArray() };
          return new InstanceDescriptor(ctor, argValues);
        }
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
    //---------------------------------------------------------------
  }
  #endregion //PropertyBindingCollection
  //------------------------------------------------------------------
  //------------------------------------------------------------------




  #region VWDigitalItemBinding
  /// <summary>
  /// PropertyBinding beween a <see cref="MelveLor.DataAccess.DigitalItem"/> and a 
  /// property of a control that must represent a boolean value
  /// </summary>
  [TypeConverter(typeof(VWDigitalItemBindingConverter))]
  public class VWDigitalItemBinding : PropertyBindingBase
  {
    private DigitalItem _item = new DigitalItem();
    private bool _invert = false;
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of the <see cref="VWDigitalItemBinding"/> class.
    /// </summary>
    public VWDigitalItemBinding(): base()
    {
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of the <see cref="VWDigitalItemBinding"/> class.
    /// </summary>
    /// <param name="propertyName">Name of the property</param>
    public VWDigitalItemBinding(string propertyName): base(propertyName)
    {
    }
    //---------------------------------------------------------------


    /// <summary>
    /// Initializes a new instance of the <see cref="VWDigitalItemBinding"/> class.
    /// </summary>
    /// <param name="propertyName">Name of the property</param>
    /// <param name="vwitem">Name of a <see cref="MelveLor.DataAccess.DigitalItem"/></param>
    /// <param name="bitNumber">Bit number</param>
    public VWDigitalItemBinding(string propertyName, string vwitem, int bitNumber): base(propertyName)
    {
      this._item.Name = vwitem;
      this._item.BitNumber = bitNumber;
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of the <see cref="VWDigitalItemBinding"/> class.
    /// </summary>
    /// <param name="propertyName">Name of the property</param>
    /// <param name="vwitem">Name of a <see cref="MelveLor.DataAccess.DigitalItem"/></param>
    /// <param name="bitNumber">Bit number</param>
    /// <param name="invert">if set to <c>true</c>, invert value.</param>
    public VWDigitalItemBinding(string propertyName, string vwitem, int bitNumber, bool invert): base(propertyName)
    {
      this._item.Name = vwitem;
      this._item.BitNumber = bitNumber;
      this._invert = invert;
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Releases all resources used
    /// </summary>
    public override void Dispose()
    {
      // Dispose detaches the item whether or not it is attached, and disposes it. The binding
      // cannot be used again after this.
      this._item.Change -= new DigitalChangeHandler(this._item_Change);
      this._item.Detach();
      this._item.Dispose();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Uninitializes the binding
    /// </summary>
    /// <param name="component"></param>
    public override void UnInitialize(object component)
    {
      base.UnInitialize(component);
      this._item.Change -= new DigitalChangeHandler(this._item_Change);
      this._item.Detach();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes the binding
    /// </summary>
    /// <param name="component"></param>
    public override void Initialize(object component)
    {
      base.Initialize(component);
      this._item.Change += new MelveLor.DataAccess.DigitalChangeHandler(this._item_Change);
      this._item.Attach();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Attaches this instance to item
    /// </summary>
    public override void Attach()
    {
      if (!this._item.IsAttached)
        this._item.Attach();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Detaches this instance from item
    /// </summary>
    public override void Detach()
    {
      if (this._item.IsAttached)
        this._item.Detach();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Name of a MelveLor.DataAccess.DigitalItem
    /// </summary>
    [Description(""), Editor("MelveLor.DataAccess.Design.VWItemNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
    public string VWItem
    {
      get { return this._item.Name; }
      set { this._item.Name = value; }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Number of bit
    /// </summary>
    [Description("")]
    public int BitNumber
    {
      get { return this._item.BitNumber; }
      set { this._item.BitNumber = value; }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// If set to <c>true</c> the value will be inverted
    /// </summary>
    [Description("")]
    public bool Invert
    {
      get { return this._invert; }
      set { this._invert = value; }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Value
    /// </summary>
    [Description(""), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override object Value
    {
      get
      {
        // Returns the item's raw state. Invert is not applied on this path.
        return this._item.State;
      }
      set
      {
        if (!this.IgnorePropertyChange)
        {
          // Null, or a value that cannot be converted, still writes false to the item rather than
          // leaving it alone.
          bool val = false; 
          
          if(value != null)
          {
            Type srcType = value.GetType();
            if (typeof(bool).IsAssignableFrom(srcType))
            {
              // Invert is applied only to real bool inputs. Values converted from other types are
              // written to the item as they are.
              if (this._invert)
                val = !(bool)value;
              else
                val = (bool)value;
            }
            else 
            {
              TypeConverter converter = TypeDescriptor.GetConverter(value.GetType());
              if ((converter != null) && converter.CanConvertTo(typeof(bool)))
              {
                val = (bool)converter.ConvertTo(value, typeof(bool));
              }
            }
          }
          
          this._item.State=val;
        }
      }
    }
    //---------------------------------------------------------------

    private void _item_Change(object sender, DigitalChangeEventArgs e)
    {
      if (e.Source != MelveLor.DataAccess.ChangeSources.ValueProperty)
      {
        // The property receives the inverted state, but the event reports the item's own state,
        // not what the control shows.
        if (this._invert)
          this.SetPropertyValue(!e.State);
        else
          this.SetPropertyValue(e.State);
        this.OnPropertyBindingChanged(e.State);
      }
    }
    //---------------------------------------------------------------
  }


  internal class VWDigitalItemBindingConverter : ExpandableObjectConverter
  {
    //---------------------------------------------------------------
    /// <summary>
    /// Determines whether this instance can convert to the specified type.
    /// </summary>
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      if (destinationType == typeof(InstanceDescriptor))
        return true;
      return base.CanConvertTo(context, destinationType);
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Converts the specified value object to the specified type.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(InstanceDescriptor) && value is VWDigitalItemBinding)
      {
        VWDigitalItemBinding binding = (VWDigitalItemBinding)value;
        // Serializes as the four-argument constructor, so Invert survives designer round trips
        // along with the item name and bit number.
        ConstructorInfo ctor = value.GetType().GetConstructor(new Type[] { typeof(string), typeof(string), typeof(int), typeof(bool) });
        if (ctor != null)
        {
          object[] argValues = new object[] { binding.PropertyName, binding.VWItem, binding.BitNumber, binding.Invert };
          return new InstanceDescriptor(ctor, argValues);
        }
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
    //---------------------------------------------------------------
  }
  #endregion //VWDigitalItemBinding
  //------------------------------------------------------------------
  //------------------------------------------------------------------




  #region VWItemBinding
  /// <summary>
  /// PropertyBinding beween a <see cref="MelveLor.DataAccess.Item"/> and a 
  /// property of a control
  /// </summary>
  [TypeConverter(typeof(VWItemBindingConverter))]
  public class VWItemBinding : PropertyBindingBase
  {
    private Item _item = new Item();
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of the <see cref="VWItemBinding"/> class.
    /// </summary>
    public VWItemBinding(): base()
    {
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of the <see cref="VWItemBinding"/> class.
    /// </summary>
    /// <param name="propertyName">Name of the property</param>
    public VWItemBinding(string propertyName): base(propertyName)
    {
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes a new instance of the <see cref="VWItemBinding"/> class.
    /// </summary>
    /// <param name="propertyName">Name of the property</param>
    /// <param name="vwitem">Name of a <see cref="MelveLor.DataAccess.Item"/></param>
    public VWItemBinding(string propertyName, string vwitem): base(propertyName)
    {
      this._item.Name = vwitem;
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Releases all resources used
    /// </summary>
    public override void Dispose()
    {
      this._item.Change -= new ChangeHandler(this._item_Change);
      this._item.Detach();
      this._item.Dispose();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Uninitializes the binding
    /// </summary>
    /// <param name="component"></param>
    public override void UnInitialize(object component)
    {
      base.UnInitialize(component);
      this._item.Change -= new MelveLor.DataAccess.ChangeHandler(this._item_Change);
      this._item.Detach();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Initializes the binding
    /// </summary>
    /// <param name="component"></param>
    public override void Initialize(object component)
    {
      base.Initialize(component);
      this._item.Change += new MelveLor.DataAccess.ChangeHandler(this._item_Change);
      this._item.Attach();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Attaches this instance to item
    /// </summary>
    public override void Attach()
    {
      if (!this._item.IsAttached)
        this._item.Attach();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Detaches this instance from item
    /// </summary>
    public override void Detach()
    {
      if (this._item.IsAttached)
        this._item.Detach();
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Name of a MelveLor.DataAccess.Item
    /// </summary>
    [Description(""), Editor("MelveLor.DataAccess.Design.VWItemNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
    public string VWItem
    {
      get { return this._item.Name; }
      set { this._item.Name = value; }
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Value
    /// </summary>
    [Description(""), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override object Value
    {
      get
      {
        return this._item.Value;
      }
      set
      {
        // IgnorePropertyChange stops writes caused by SetPropertyValue from looping back into the
        // item.
        if (!this.IgnorePropertyChange)
          this._item.Value = value;
      }
    }
    //---------------------------------------------------------------

    private void _item_Change(object sender, MelveLor.DataAccess.ChangeEventArgs e)
    {
      if (e.Source != MelveLor.DataAccess.ChangeSources.ValueProperty)
      {
        // The item state is handed to SetPropertyValue, which converts it to the property type or
        // leaves the property alone when conversion fails.
        this.SetPropertyValue(e.State);
        this.OnPropertyBindingChanged(e.State);
      }
    }
    //---------------------------------------------------------------
  }


  internal class VWItemBindingConverter : ExpandableObjectConverter
  {
    //---------------------------------------------------------------
    /// <summary>
    /// Determines whether this instance can convert to the specified type.
    /// </summary>
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      if (destinationType == typeof(InstanceDescriptor))
        return true;
      return base.CanConvertTo(context, destinationType);
    }
    //---------------------------------------------------------------

    /// <summary>
    /// Converts the specified value object to the specified type.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(InstanceDescriptor) && value is VWItemBinding)
      {
        VWItemBinding binding = (VWItemBinding)value;
        // Serializes as the (propertyName, itemName) constructor. Only the name is persisted, not
        // the current value.
        ConstructorInfo ctor = value.GetType().GetConstructor(new Type[] { typeof(string), typeof(string) });
        if (ctor != null)
        {
          object[] argValues = new object[] { binding.PropertyName, binding.VWItem };
          return new InstanceDescriptor(ctor, argValues);
        }
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
    //---------------------------------------------------------------
  }
  #endregion //VWItemBinding
  //------------------------------------------------------------------
  //------------------------------------------------------------------
}
