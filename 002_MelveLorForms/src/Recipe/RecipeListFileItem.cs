/*
 * Represents one recipe file as a row of the recipe list, drawing its cells, sizing its height and
 * ordering it against other rows. Draw and CalcHeight both walk the owning list's columns and turn
 * each column's RecipeListProperty into text through GetPropertyText, so a cell is measured with
 * the same string it is drawn with. CompareTo reads the list's selected column and sort direction
 * at call time, so sorting follows whichever column the list currently has selected. Without a
 * recipe file, only the row background and the minimum height apply.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MelveLor.Forms.Internals;
using MelveLor.Recipe;

namespace MelveLor.Forms.Recipe
{
  internal class RecipeListFileItem : ListViewBaseItem, IComparable
  {
    /// <summary>
    /// Source of every cell's text and sort key; when null, Draw paints only the background and
    /// CalcHeight keeps the minimum height.
    /// </summary>
    RecipeFile m_RecipeFile;
    public RecipeListFileItem(RecipeList listView, RecipeFile recipeFile)
    {
      m_listView = listView;
      m_RecipeFile = recipeFile;

    }
    public RecipeFile RecipeFile{get{return m_RecipeFile;}}
    internal override void Draw(Graphics grf, Font font, bool grid, bool autoHeight, int hScrollValue )
    {
      Rectangle cRect;
      Color foreColor, backColor;

      ListViewColumnCollection columns = m_listView.Columns;
      // Selection is checked before index parity, so a selected row ignores striping; an
      // unselected row with index 3 uses the odd colours.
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
      // The fill starts at x = 1 and is 2 pixels narrower than the row, leaving a 1-pixel margin
      // on each side.
      grf.FillRectangle(backgroundBrush, 1, m_iTop, m_iWidth-2, m_iHeight);
      backgroundBrush.Dispose();

      int column = 0;
      // One StringFormat serves all cells; only its Alignment changes per column.
      StringFormat sf = new StringFormat();
      sf.Alignment = StringAlignment.Center;
      sf.LineAlignment = StringAlignment.Center;

      // Fixed-height rows cut text at whole lines with a word ellipsis. Auto-height rows let text
      // wrap at words and draw past the rectangle, relying on CalcHeight to have made the row tall
      // enough.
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
      if (m_RecipeFile != null)
      {

        foreach (RecipeListColumn ch in columns)
        {
          column++;
          // Hidden columns are skipped entirely, including their grid lines.
          if(ch.Visible)
          {
            sf.Alignment = CtrlPaint.TranslateAlignment(ch.Alignment);
            // The cell rectangle is shifted left by the horizontal scroll value and inset by one
            // pixel; with Left 0, column X 100, width 80 and scroll 30, the cell starts at x 71
            // with width 79.
            cRect = new Rectangle(Left + ch.X + 1-hScrollValue, m_iTop + 1, ch.Width - 1, Height - 1); 
            t= this.GetPropertyText(ch.RecipeListProperty);
            sf.Alignment = CtrlPaint.TranslateAlignment(ch.Alignment);
            cRect = new Rectangle(Left + ch.X + 1-hScrollValue, m_iTop + 1, ch.Width - 1, Height - 1); 
            Brush foreBrush = new SolidBrush(foreColor);
            grf.DrawString(t, font, foreBrush, cRect,sf );
            foreBrush.Dispose();
            if(grid && column <= columns.Count)
            {
              // The vertical grid line sits one pixel inside the column's right edge, shifted by
              // the scroll value.
              int x = m_iLeft+ch.X + ch.Width - hScrollValue - 1;
              grf.DrawLine(Pens.Black, x, m_iTop, x , m_iTop + m_iHeight - 1);
            }
            if(grid)
            {
              // Bottom line of the row, drawn again for every visible column.
              grf.DrawLine(Pens.Black, m_iLeft, m_iTop + m_iHeight - 1,  m_iWidth, m_iTop + m_iHeight - 1);
            }
          }
        }
      }
    }
    /// <summary>
    /// Height is the larger of minHeight and the tallest wrapped cell text plus 3 pixels, with
    /// every column measured, hidden or not. For example, minHeight 18 and a cell measuring 31.6
    /// give 34. Without autoHeight the row is exactly minHeight.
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
        if (m_RecipeFile != null)
        {
          foreach (RecipeListColumn ch in m_listView.Columns)
          {
            sf.Alignment = CtrlPaint.TranslateAlignment(ch.Alignment);
            textHeight = grf.MeasureString(this.GetPropertyText(ch.RecipeListProperty), font, ch.Width - 2, sf );
            h= (int)textHeight.Height + 3;
            if ( h > m_iHeight )
            {
              m_iHeight = h; 
            }
          }
        }
      }
    }
    /// <summary>
    /// Maps a column property to cell text. Item-row properties and None give an empty string, and
    /// change times use the list's DateTimeFormat.
    /// </summary>
    private string GetPropertyText(RecipeListProperties property)
    {
      switch(property)
      {
        case RecipeListProperties.FileChangedAt:
          return m_listView.DateTimeFormat.FormatDateTime(m_RecipeFile.GetTimeOfLastChange());
        case RecipeListProperties.FileChangedBy:
          return m_RecipeFile.WhoSavedRecipe();
        case RecipeListProperties.FileChangesCount:
        {
          int count = m_RecipeFile.Changes.Count;
          return count.ToString();
        }
        case RecipeListProperties.FileDescription:
          return m_RecipeFile.Description;
        case RecipeListProperties.FileName:
          return m_RecipeFile.FileName;
        case RecipeListProperties.FileNotesCount:
          return m_RecipeFile.Notes.Count.ToString();
        default:
          return "";
      }
    }
    #region IComparable

    /// <summary>
    /// A null argument sorts before this item (result 1); any object that is not a file row throws
    /// ArgumentException.
    /// </summary>
    public int CompareTo( object value )
    {
      if ( value == null ) 
      {
        return 1;
      }
      if(!(value is RecipeListFileItem)) 
      {
        throw new ArgumentException("Argument must be RecipeListFileItem");
      }
   
      RecipeListFileItem otherItem = value as RecipeListFileItem;
      
      if(m_listView != null)
      {
        int result = 0;
        RecipeListColumn fs =null;
        // A negative SelectedColum means there is no sort column, so result stays 0 before the
        // direction is applied.
        if(m_listView.SelectedColum >= 0)
          fs = (RecipeListColumn)m_listView.Columns[m_listView.SelectedColum];
     
        if(fs != null)
        {
          switch(fs.RecipeListProperty)
          {
            case RecipeListProperties.FileChangedAt:
              result = m_RecipeFile.GetTimeOfLastChange().CompareTo(otherItem.m_RecipeFile.GetTimeOfLastChange());
              break;
            case RecipeListProperties.FileChangedBy:
              result = string.Compare(m_RecipeFile.WhoSavedRecipe(),otherItem.m_RecipeFile.WhoSavedRecipe());
              break;
            // Counts compare inversely, so with SortDown off the file with more changes sorts
            // first; 5 changes against 2 gives -1.
            case RecipeListProperties.FileChangesCount:
              if(m_RecipeFile.Changes.Count < otherItem.m_RecipeFile.Changes.Count)
                result = 1;
              else if (m_RecipeFile.Changes.Count > otherItem.m_RecipeFile.Changes.Count)
                result = -1;
              else 
                result = 0;
              break;
            case RecipeListProperties.FileDescription:
              result =string.Compare(m_RecipeFile.Description, otherItem.m_RecipeFile.Description);
              break;
            case RecipeListProperties.FileName:
              result =string.Compare(m_RecipeFile.FileName, otherItem.m_RecipeFile.FileName );
              break;
            case RecipeListProperties.FileNotesCount:
              if(m_RecipeFile.Notes.Count < otherItem.m_RecipeFile.Notes.Count)
                result = 1;
              else if (m_RecipeFile.Notes.Count > otherItem.m_RecipeFile.Notes.Count)
                result = -1;
              else 
                result = 0;
              break;
          }
        }


        // SortDown negates every result, including the inverted count cases.
        if(m_listView.SortDown)
          result *= -1;

        return result;
      }
      // Without an owning list, rows are ordered by file name through string.Compare.
      return string.Compare(m_RecipeFile.FileName, otherItem.m_RecipeFile.FileName);

    }
    #endregion
  }
}
