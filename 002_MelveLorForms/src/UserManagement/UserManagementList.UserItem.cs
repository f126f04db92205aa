/*
 * Represents one user row in a user management list. The constructor copies the user's values into
 * fields, so the row shows a snapshot that later changes to the user do not reach. CalcHeight
 * stores the row height in m_iHeight, and Draw uses that height to paint the background and one
 * text cell per column. GetPropertyText turns each column into text. CompareTo orders rows by the
 * list's selected column and sort direction, and it reads colors, date format and sort state from
 * the owning list view.
 */
using System;
using MelveLor.Forms.Internals;

namespace MelveLor.Forms.UserManagement
{
	/// <summary>
	/// Userelement des Benutzerelementes.
	/// </summary>
	public class UserManagementListUserItem : ListViewBaseItem, IComparable
	{
		private string _Code= "";
		private string _Comment= "";
		private DateTime _DeactivationTime;
		private string _FullName= "";
		private string _GroupName="";
		private string _Group= "";
		private string _InitialPassword= "";
		private string _Name= "";
		private int _RemainingLogOns;
		private int _RenewPassword;
		private MelveLor.UserManagement.UserStates _State= MelveLor.UserManagement.UserStates.Unknown;
	
		/// <summary>
		/// legt ein Element vom Typ Benutzer an.
		/// </summary>
		public UserManagementListUserItem(UserManagementList listView, MelveLor.UserManagement.User user) 
		{
			// user and user.Group must be non-null, or a NullReferenceException stops
			// construction; GroupName keeps the group's Name while Group keeps its Text, and only
			// the Text is shown and sorted on.
			m_listView= listView;
			_Code= user.Code;
			_Comment= user.Comment;
			_DeactivationTime= user.DeactivationTime;
			_FullName= user.FullName;
			_GroupName= user.Group.Name;
			_Group= user.Group.Text;
			_InitialPassword= user.InitialPassword;
			_Name= user.Name;
			_RemainingLogOns= user.RemainingLogOns;
			_RenewPassword= user.RenewPassword;
			_State= user.State;
		}
		/// <summary>
		/// Code des Benutzers
		/// </summary>
		public string Code 
		{
			get {	return _Code;	}
		}
		/// <summary>
		/// Kommentar.
		/// </summary>
		public string Comment 
		{
			get {	return _Comment;	}
		}
		/// <summary>
		/// Deaktivierungszeitpunkt
		/// </summary>
		public DateTime DeactivationTime 
		{
			get {	return _DeactivationTime;	}
		}
		/// <summary>
		/// vollständiger Name
		/// </summary>
		public string FullName 
		{
			get {	return _FullName;	}
		}
		/// <summary>
		/// Gruppe des Benutzers.
		/// </summary>
		public string GroupName 
		{
			get {	return _GroupName;	}
		}
		/// <summary>
		/// Gruppentext
		/// </summary>
		public string Group 
		{
			get {	return _Group;	}
		}
		/// <summary>
		/// erstes Passwort des Benutzers.
		/// </summary>
		public string InitialPassword 
		{
			get {	return _InitialPassword;	}
		}
		/// <summary>
		/// Benutzername
		/// </summary>
		public string Name 
		{
			get {	return _Name;	}
		}
		/// <summary>
		/// verbleibende Anmeldeversuche
		/// </summary>
		public int RemainingLogOns 
		{
			get {	return _RemainingLogOns;	}
		}
		/// <summary>
		/// Passworterneuerung
		/// </summary>
		public int RenewPassword 
		{
			get {	return _RenewPassword;	}
		}
		/// <summary>
		/// Status des Benutzers
		/// </summary>
		public MelveLor.UserManagement.UserStates State 
		{
			get {	return _State;	}
		}

		/// <summary>
		/// Paints the row at m_iTop; hScrollValue shifts every cell left by the horizontal scroll
		/// offset, and grid adds column separators and a bottom line.
		/// </summary>
		internal override void Draw(System.Drawing.Graphics grf, System.Drawing.Font font, bool grid, bool autoHeight, int hScrollValue) 
		{
			System.Drawing.Rectangle r;
			System.Drawing.Color BackColor, ForeColor;
			ListViewColumnCollection cols= m_listView.Columns;

			// Selection colors take precedence over the alternating colors; rows with Index 0, 2,
			// 4 get the even colors.
			if(m_bSelected) 
			{
				ForeColor= m_listView.ForeColorSelected;
				BackColor= m_listView.BackColorSelected;
			} 
			else 
			{
				if(this.Index % 2 == 0) 
				{
					BackColor= m_listView.BackColorItemEven;
					ForeColor= m_listView.ForeColorItemEven; 
				} 
				else 
				{
					BackColor= m_listView.BackColorItemOdd;
					ForeColor= m_listView.ForeColorItemOdd; 
				}
			}

			// Fills the row inset by one pixel on each side, from x = 1 to m_iWidth - 1.
			System.Drawing.Brush brush= new System.Drawing.SolidBrush(BackColor);
			grf.FillRectangle(brush, 1, m_iTop, m_iWidth-2 , m_iHeight);
			brush.Dispose();

			int col= 0;

			System.Drawing.StringFormat sf= new System.Drawing.StringFormat();
			sf.Alignment= System.Drawing.StringAlignment.Center;
			sf.LineAlignment= System.Drawing.StringAlignment.Center;

			// With a fixed row height only whole lines are drawn and overflowing text ends in an
			// ellipsis at a word; with autoHeight the row was sized by CalcHeight, so text wraps
			// at words without clipping.
			if(!autoHeight) 
			{
				sf.FormatFlags= System.Drawing.StringFormatFlags.LineLimit; 
				sf.Trimming= System.Drawing.StringTrimming.EllipsisWord;
			} 
			else 
			{
				sf.FormatFlags= System.Drawing.StringFormatFlags.NoClip;
				sf.Trimming= System.Drawing.StringTrimming.Word;
			}

			string text= "";

			foreach(UserManagementListColumn colItem in cols) 
			{
				col++;
				sf.Alignment= MelveLor.Forms.Internals.CtrlPaint.TranslateAlignment(colItem.Alignment);

				// Cell rectangle inset one pixel from the column's left edge and the row top; for
				// example m_iLeft 0, X 100 and scroll 20 give x = 81.
				r = new System.Drawing.Rectangle( m_iLeft + colItem.X + 1 -hScrollValue, m_iTop +1, colItem.Width-1, this.Height -1);

				// Columns that are not UsersViewColumn carry no user property and are drawn with
				// empty text.
				if(colItem is UsersViewColumn) 
				{
					text= GetPropertyText(((UsersViewColumn) colItem).UserManagementListProperty);
				} 
				else 
				{
					text= "";
				}

				sf.Alignment= MelveLor.Forms.Internals.CtrlPaint.TranslateAlignment(colItem.Alignment);
				r = new System.Drawing.Rectangle( m_iLeft + colItem.X + 1 - hScrollValue, m_iTop + 1, colItem.Width -1, this.Height - 1);

				brush= new System.Drawing.SolidBrush(ForeColor);
				grf.DrawString(text, font, brush, r, sf);
				brush.Dispose();

				// Vertical separator on the column's last pixel: m_iLeft 0, X 100, Width 80 and
				// scroll 20 give x = 159.
				if(grid && col <= cols.Count) 
				{
					int i= m_iLeft + colItem.X + colItem.Width - hScrollValue - 1;
					grf.DrawLine(System.Drawing.Pens.Black, i, m_iTop, i, m_iTop + m_iHeight -1);
				}
				if(grid) 
				{
					grf.DrawLine(System.Drawing.Pens.Black, m_iLeft, m_iTop + m_iHeight -1, m_iWidth, m_iTop + m_iHeight -1);
				}
			}
		}

		/// <summary>
		/// Starts from minHeight and, with autoHeight, raises the height to the tallest wrapped
		/// cell text plus 3 pixels, so the result is never below minHeight.
		/// </summary>
		internal override void CalcHeight(System.Drawing.Graphics grf, System.Drawing.Font font, int minHeight, bool autoHeight) 
		{
			m_iHeight= minHeight;
			int i;
			System.Drawing.SizeF strSize= new System.Drawing.SizeF(0,0);

			if(autoHeight) 
			{
				System.Drawing.StringFormat sf= new System.Drawing.StringFormat();
				sf.Trimming= System.Drawing.StringTrimming.Word;
				string text;
				string dt= m_listView.DateTimeFormat.LocalizedDateTimeFormat;

				foreach(UserManagementListColumn colItem in m_listView.Columns) 
				{
					sf.Alignment= MelveLor.Forms.Internals.CtrlPaint.TranslateAlignment(colItem.Alignment);

					if(colItem is UsersViewColumn) 
					{
						text= this.GetPropertyText(((UsersViewColumn) colItem).UserManagementListProperty);
						// Text wraps at words within colItem.Width - 2 pixels, so a narrower
						// column yields more lines and a taller row.
						strSize= grf.MeasureString(text, font, colItem.Width - 2 , sf);
					} 
					else 
					{
						 // Non-user columns count as 12 pixels high, which raises the row only
						 // when minHeight is below 15.
						 strSize= new System.Drawing.SizeF(10,12);
					}

					// The cast truncates: a measured 30.7 becomes 30, and adding 3 gives 33, which
					// replaces a minHeight of 24.
					i= (int) strSize.Height + 3;

					if(i > m_iHeight) 
					{
						m_iHeight= i;
					}
				}
			}
		}

		/// <summary>
		/// Numbers and the deactivation time use their default ToString, so the time follows the
		/// current culture; a property with no case here yields an empty string.
		/// </summary>
		private string GetPropertyText(UsersViewColumns property) 
		{
			string str;

			switch (property)
			{

				case UsersViewColumns.Code: 
				{
					return _Code;
			
				}
				case UsersViewColumns.Comment:
				{
					return _Comment;
				}
				case UsersViewColumns.DeactivationTime:
				{
					return _DeactivationTime.ToString();
				}
				case UsersViewColumns.FullName:
				{
					return _FullName;
				}
				case UsersViewColumns.Group:
				{
					return _Group;
				}
				case UsersViewColumns.Name:
				{
					return _Name;
				}
				case UsersViewColumns.RemainingLogOns:
				{
					return _RemainingLogOns.ToString();
				}
				case UsersViewColumns.RenewPassword:
				{
					return _RenewPassword.ToString();
				}
				case UsersViewColumns.State:
				{
					// The enum name is the fallback for states that have no localized text, such
					// as Unknown.
					str= _State.ToString();
					switch(_State) 
					{
						case MelveLor.UserManagement.UserStates.Active:
						{
							// Known states are shown through localized dialog texts whose keys end
							// in the state name.
							str= MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Dialog, "Dialogs.UserManagement.UserStates.Active");
							break;
						}
						case MelveLor.UserManagement.UserStates.Deactivated:
						{
							str= MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Dialog, "Dialogs.UserManagement.UserStates.Deactivated");
							break;
						}
						case MelveLor.UserManagement.UserStates.Invalidated:
						{
							str= MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Dialog, "Dialogs.UserManagement.UserStates.Invalidated");
							break;
						}
						case MelveLor.UserManagement.UserStates.PasswordExpired:
						{
							str= MelveLor.LanguageSwitching.Localization.GetText(MelveLor.LanguageSwitching.TextTypes.Dialog , "Dialogs.UserManagement.UserStates.PasswordExpired");
							break;
						}
					}

					return str;
				}

			}
			return "";
		}

		#region IComparable Member

		/// <summary>
		/// Compares this instance with a <see cref="object" />.
		/// </summary>
		/// <param name="value">The <see cref="object" /> to compare with this instance</param>
		/// <returns>How the objects relates to each other</returns>
		/// <exception cref="System.ArgumentException">Thrown if the value is no <see cref="UserManagementListUserItem" />.</exception>
		public int CompareTo(object value)
		{
			// Any item sorts after null.
			if(value == null)
			{
				return 1;
			}

			// Any other type throws, including other ListViewBaseItem rows.
			if(!(value is UserManagementListUserItem))
			{
				throw new ArgumentException("Argument must be RecipeListItemItem");
			}
			UserManagementListUserItem t= value as UserManagementListUserItem;

			if(m_listView != null) 
			{
				int i= 0;
				
				UserManagementListColumn col= null;

				// A negative SelectedColum means no sort column, so col stays null and the result
				// is 0.
				if(m_listView.SelectedColum >= 0) 
				{
					col= (UserManagementListColumn) m_listView.Columns[m_listView.SelectedColum];
				}

				if(col != null && col is UsersViewColumn) 
				{ 
					// Only FullName, Name and Group are compared, with culture-sensitive
					// String.Compare; every other column makes the two rows equal.
					switch(((UsersViewColumn) col).UserManagementListProperty) 
					{
						case UsersViewColumns.FullName:	i= String.Compare(this.FullName, t.FullName);	break;
						case UsersViewColumns.Name:		i= String.Compare(this.Name, t.Name);			break;
						case UsersViewColumns.Group:		i= String.Compare(this.Group, t.Group);			break;
						default:						i= 0;			break;
					}
				}
				// Descending order flips the sign: "Anna" against "Bert" gives a negative value,
				// which becomes positive, so Bert sorts first.
				if(m_listView.SortDown) 
				{
					i*= -1;
				}
				return i;
			}
			// Without an owning list view, rows are ordered by user name, ascending.
			return String.Compare(this.Name, t.Name);
		}

		#endregion
	}
}
