/*
 * Represents one recipe item as a row of the recipe list. The row holds the item's alias, its
 * metadata and a current value, and it draws, measures and compares itself the way file rows do.
 * Cell text comes from GetPropertyText, which for the value, default, minimum and maximum columns
 * may go through an Item created lazily by GetRecipeItemValue. That method attaches the Item to
 * its source and hooks Item_Change, which then keeps m_ItemValue current and repaints the list.
 * DetachItems, DisposeItems, AttachItemBlock and DetachItemBlock let the owner end or pause that
 * link.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MelveLor.Forms.Internals;
using MelveLor.DataAccess;
using MelveLor.Internals.DataAccess;
using MelveLor.Recipe;



namespace MelveLor.Forms.Recipe
{
  internal class RecipeListItemItem : ListViewBaseItem, IComparable
  {
    string m_ItemAlias="";
    ItemInfo m_ItemInfo;
    /// <summary>
    /// Value shown in the ItemValue column. The constructor, the Value setter and Item_Change set
    /// it, and drawing with unit conversion overwrites it from the Item.
    /// </summary>
    object m_ItemValue;
    /// <summary>
    /// Read once from the item metadata in the constructor; when null, the default-value column
    /// stays empty.
    /// </summary>
    object m_ItemDefaultValue;  
    /// <summary>
    /// Only GetRecipeItemValue creates this, so it stays null until a cell or caller needs the live
    /// value.
    /// </summary>
    Item _recipeItem;
    /// <summary>
    /// The metadata and the default value are fetched once here, not on each draw.
    /// </summary>
    public RecipeListItemItem(RecipeList listView, string itemAlias, object itemValue)
    {
      m_listView = listView;
      m_ItemAlias = itemAlias;
      m_ItemInfo = ItemInfo.GetItemInfo(itemAlias);
      m_ItemValue = itemValue;
      m_ItemDefaultValue = m_ItemInfo.GetProperty("DefaultValue");
    }

    public ItemInfo ItemInfo{get{return m_ItemInfo;}}

    public string Alias{get{return m_ItemAlias;}}
    public object Value
    {
      get{return m_ItemValue;}
      set{m_ItemValue = value;}
    }
    internal override void Draw(Graphics grf, Font font, bool grid, bool autoHeight, int hScrollValue )
    {
      Rectangle cRect;
      Color foreColor, backColor;

      ListViewColumnCollection columns = m_listView.Columns;
      if (m_bSelected)
      {
        foreColor = m_listView.ForeColorSelected;
        backColor = m_listView.BackColorSelected;
      }
      else if (Index%2==0)       // even
      {
        backColor = m_listView.BackColorItemEven;
        foreColor = m_listView.ForeColorItemEven;
      }
      else
      {
        backColor = m_listView.BackColorItemOdd;
        foreColor=m_listView.ForeColorItemOdd;
      }
      // first, clear the entire item
      Brush backgroundBrush = new SolidBrush(backColor);
      grf.FillRectangle(backgroundBrush, 1, m_iTop, m_iWidth-2, m_iHeight);
      backgroundBrush.Dispose();

      int column = 0;
      StringFormat sf = new StringFormat();
      sf.Alignment = StringAlignment.Center;
      sf.LineAlignment = StringAlignment.Center;

      if (!autoHeight)
      {
        sf.FormatFlags = StringFormatFlags.LineLimit;
        sf.Trimming = StringTrimming.EllipsisWord;
      }
      else
      {
        sf.FormatFlags = StringFormatFlags.NoClip;
        sf.Trimming = StringTrimming.Word;
      }

      string t="";

      // Unlike file rows, every column is drawn here, whether visible or not.
      foreach (RecipeListColumn ch in columns)
      {
        column++;
        sf.Alignment = CtrlPaint.TranslateAlignment(ch.Alignment);
        cRect = new Rectangle(Left + ch.X + 1-hScrollValue, m_iTop + 1, ch.Width - 1, Height - 1); 
        t= this.GetPropertyText(ch.RecipeListProperty, ch.UnitConverison);
        sf.Alignment = CtrlPaint.TranslateAlignment(ch.Alignment);
        cRect = new Rectangle(Left + ch.X + 1-hScrollValue, m_iTop + 1, ch.Width - 1, Height - 1); 

        //BOOL designed to be a checkbox
        if (m_ItemInfo.DataType==DataTypes.VT_BOOL  &&  ch.RecipeListProperty == RecipeListProperties.ItemValue)
          DrawCheckBox(grf, ch, cRect, foreColor, backColor);
        else
        {
          // Text path for every cell except a boolean item's value column, which gets a checkbox
          // instead.
          Brush foreBrush = new SolidBrush(foreColor);
          grf.DrawString(t, font, foreBrush, cRect,sf );
          foreBrush.Dispose();
        }

        if(grid && column <= columns.Count)
        {
          int x = m_iLeft+ch.X + ch.Width - hScrollValue - 1;
          grf.DrawLine(Pens.Black, x, m_iTop, x , m_iTop + m_iHeight - 1);
        }
        if(grid)
        {
          grf.DrawLine(Pens.Black, m_iLeft, m_iTop + m_iHeight - 1,  m_iWidth, m_iTop + m_iHeight - 1);
        }
      }
    }

    /// <summary>
    /// The box is a square whose side is the smaller of row height and column width, minus 4;
    /// height 20 and width 100 give a 16×16 box. It starts at the cell's left edge and moves only
    /// when there is enough spare width for the chosen alignment.
    /// </summary>
    private void DrawCheckBox(Graphics grf, RecipeListColumn ch, Rectangle cRect, Color foreColor, Color backColor)
    {
      // A null value converts to false.
      bool checkState = Convert.ToBoolean((object) m_ItemValue);

      // adjust height/width of checkbox
      if(Height <= ch.Width)
      {
        cRect.Width  = Height - 4;
        cRect.Height = Height - 4;
      }
      else
      {
        cRect.Width  = ch.Width - 4;
        cRect.Height = ch.Width - 4;
      }

      // adjust horizontal placement
      switch(ch.Alignment)
      {
        case HorizontalAlignment.Center :
          // Centring example: width 100 and box 16 move the box right by 42.
          if(ch.Width - cRect.Width > 3) 
            cRect.X += (ch.Width - cRect.Width)/2;
          break;
        case HorizontalAlignment.Right :
          // Right-aligned example: width 100 and box 16 move it by 82, leaving 2 pixels to the
          // edge.
          if(ch.Width - cRect.Width > 4)
            cRect.X += ch.Width - cRect.Width - 2;
          break;
        default:
          break;
      }


      // these two calculations bending Height/Width require the checkboxes to be square

      // now do the drawing
      if (!((RecipeList)m_listView).ReadOnly)
      {
        // Editable lists paint the box on the row background; read-only lists use the system
        // control colour.
        CtrlPaint.DrawCheckBox(grf, cRect, backColor, foreColor, checkState, ButtonStyle.Standard, CheckBoxStyles.Check);
      }        
      else
        CtrlPaint.DrawCheckBox(grf, cRect, SystemColors.Control , foreColor, checkState, ButtonStyle.Standard, CheckBoxStyles.Check);
    }

    /// <summary>
    /// Same sizing rule as file rows: the tallest wrapped cell plus 3, but at least minHeight.
    /// Measuring the text can already create and attach the Item through GetPropertyText.
    /// </summary>
    internal override void CalcHeight( Graphics grf, Font font, int minHeight,bool autoHeight  )
    {
      m_iHeight = minHeight;
      int h;
      SizeF textHeight = new SizeF(0, 0);
      if (autoHeight)
      {
        StringFormat sf = new StringFormat();
        sf.Trimming = StringTrimming.Word;
        foreach (RecipeListColumn ch in m_listView.Columns)
        {
          sf.Alignment = CtrlPaint.TranslateAlignment(ch.Alignment);
          textHeight = grf.MeasureString(this.GetPropertyText(ch.RecipeListProperty, ch.UnitConverison), font, ch.Width - 2, sf );
          h= (int)textHeight.Height + 3;
          if ( h > m_iHeight )
          {
            m_iHeight = h; 
          }
        }
      }
    }
    /// <summary>
    /// For default, maximum and minimum values, conversion off gives the raw ToString. Conversion
    /// on passes the value through the Item's CalculateValue and formats it with the item's decimal
    /// places. A null source value gives an empty cell.
    /// </summary>
    private string GetPropertyText(RecipeListProperties property, bool unitConversion)
    {
      switch(property)
      {
        case RecipeListProperties.ItemAlias:
          return m_ItemAlias;
        case RecipeListProperties.ItemDefaultValue:
          {
            object value;
            if (m_ItemDefaultValue != null)
            {
              if (unitConversion)
              {
                value = 0;
                // Requires _recipeItem, which only GetRecipeItemValue creates, so it is called here
                // first.
                this.GetRecipeItemValue(m_ItemAlias);
                _recipeItem.CalculateValue(m_ItemDefaultValue, out value);
                return NumToStringConverter.FormatValueString(value, m_ItemInfo.DataType, m_ItemInfo.UnitDecPoint, Format.Number);
              }
              else
              {
                return m_ItemDefaultValue.ToString();
              }
            }
            else
              return "";
          }
        case RecipeListProperties.ItemMaxValue:
          {
            object value;
            // Same pattern as the default value, applied to the metadata maximum.
            if (m_ItemInfo.MaxValue != null)
            {
              if (unitConversion)
              {
                value = 0;
                this.GetRecipeItemValue(m_ItemAlias);
                _recipeItem.CalculateValue(m_ItemInfo.MaxValue, out value);
                return NumToStringConverter.FormatValueString(value, m_ItemInfo.DataType, m_ItemInfo.UnitDecPoint, Format.Number);
              }
              else
              {
                return m_ItemInfo.MaxValue.ToString();
              }
            }
            else
              return "";
          }
        case RecipeListProperties.ItemMinValue:
          {
            object value;
            if (m_ItemInfo.MinValue != null)
            {
              if (unitConversion)
              {
                value = 0;
                this.GetRecipeItemValue(m_ItemAlias);
                _recipeItem.CalculateValue(m_ItemInfo.MinValue, out value);
                return NumToStringConverter.FormatValueString(value, m_ItemInfo.DataType, m_ItemInfo.UnitDecPoint, Format.Number);
              }
              else
              {
                return m_ItemInfo.MinValue.ToString();
              }
            }
            else
              return "";
          }

        case RecipeListProperties.ItemText:
          return m_ItemInfo.LocalizedName;
        case RecipeListProperties.ItemUnit:
          if (m_ItemInfo.UnitText != null)
            return m_ItemInfo.UnitText;
          else
            return "";
        case RecipeListProperties.ItemValue:
          {
            // GetRecipeItemValue runs before the null check, so showing the value column creates
            // and attaches the Item even when m_ItemValue is null or conversion is off.
            string value = this.GetRecipeItemValue(m_ItemAlias);
            if (m_ItemValue == null)
              value = "";
            else
            {
              if(unitConversion)
              {
                if (_recipeItem != null)
                  m_ItemValue = this._recipeItem.EditableState;
                // With conversion on, the value is first refreshed from the Item, then given a
                // fixed decimal count; UnitDecPoint 2 builds "{0:F2}", so 3.14159 shows as 3.14.
                string sFormat = "{0:F" + m_ItemInfo.UnitDecPoint + "}";
                value = string.Format(sFormat, m_ItemValue);
              }
              else
                value = NumToStringConverter.FormatValueString(value, m_ItemInfo.DataType, m_ItemInfo.UnitDecPoint, Format.Number);
              // For date items, either result is replaced by DateTime's default ToString of
              // m_ItemValue.
              if (m_ItemInfo.DataType == DataTypes.VT_DATE)
                value = Convert.ToDateTime(m_ItemValue).ToString();
            }
            return value;
          }
        default:
          return "";
      }
    }
    #region IComparable

    /// <summary>
    /// Only the alias column (compared by ItemInfo.Name) and the text column give an order. Any
    /// other selected column makes all rows compare equal, and SortDown negates the result as for
    /// file rows.
    /// </summary>
    public int CompareTo( object value )
    {
      if ( value == null ) 
      {
        return 1;
      }
      if(!(value is RecipeListItemItem)) 
      {
        throw new ArgumentException("Argument must be RecipeListItemItem");
      }
   
      RecipeListItemItem otherItem = value as RecipeListItemItem;
      if(m_listView != null)
      {
        int result = 0;
        RecipeListColumn fs =null;
        if(m_listView.SelectedColum >= 0)
          fs = (RecipeListColumn)m_listView.Columns[m_listView.SelectedColum];
     
        if(fs != null)
        {
          switch(fs.RecipeListProperty)
          {
            case RecipeListProperties.ItemAlias:
              result =string.Compare(this.ItemInfo.Name, otherItem.ItemInfo.Name );
              break;
            case RecipeListProperties.ItemText:
              result =string.Compare(this.ItemInfo.LocalizedName, otherItem.ItemInfo.LocalizedName);
              break;
            default:
              result = 0;
              break;
          }
        }


        if(m_listView.SortDown)
          result *= -1;

        return result;
      }
      return string.Compare(this.ItemInfo.Name, otherItem.ItemInfo.Name);

    }
    #endregion
    /// <summary>
    /// itemName matters only on the first call, where it names the new Item; later calls reuse that
    /// Item. If Attach fails, Change is not hooked and the next call tries again. The result is the
    /// Item's EditableState as text.
    /// </summary>
    internal string GetRecipeItemValue(string itemName)
    {
      if (_recipeItem == null)
      {
        _recipeItem = new Item();
        _recipeItem.Name = itemName;
        _recipeItem.RecipeMember = true;
        _recipeItem.UnitConversion = true;
      }
      if (!_recipeItem.IsAttached)
      {
        if(_recipeItem.Attach())
          _recipeItem.Change += new ChangeHandler(Item_Change);
      }
      if (_recipeItem != null)
        return _recipeItem.EditableState.ToString();
      else
        return "";
    }
    /// <summary>
    /// Change is unhooked before detaching so the row stops repainting the list; the Item object is
    /// kept.
    /// </summary>
    internal void DetachItems()
    {
      if (_recipeItem != null)
      {
        this._recipeItem.Change -= new ChangeHandler(Item_Change);
        _recipeItem.Detach();
      }
    }
    internal void DisposeItems()
    {
      if (_recipeItem != null)
      {
        DetachItems();
        _recipeItem.Dispose();
      }
    }
    /// <summary>
    /// Runs when the attached Item reports a change: it copies EditableState into the row and
    /// invalidates the whole list so it repaints.
    /// </summary>
    void Item_Change(object sender, ChangeEventArgs e)
    {
      m_ItemValue = this._recipeItem.EditableState;
      this.m_listView.Invalidate();
    }
    /// <summary>
    /// Re-attaches without hooking Change again; a handler hooked by GetRecipeItemValue stays
    /// subscribed across DetachItemBlock and AttachItemBlock.
    /// </summary>
    internal void AttachItemBlock()
    {
      if (_recipeItem != null && !_recipeItem.IsAttached)
      {
        _recipeItem.Attach();
      }

    }
    internal void DetachItemBlock()
    {
      if (_recipeItem != null && _recipeItem.IsAttached)
      {
        _recipeItem.Detach();
      }
    }
  }
}
