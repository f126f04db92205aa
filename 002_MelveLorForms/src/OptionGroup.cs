/*
 * Links one option-like control to a numbered group in the static OptionGroups registry.
 * Selecting, editing or changing editability of this member is then passed on to the other members
 * of that group on the same form. The Number setter keeps the registry in step: a value of 0 or
 * more registers the member, and a negative value removes it. The default -1 means no group.
 */
using System.ComponentModel;

namespace MelveLor.Forms
{
	#region Documentation
	/// <summary>
	/// Stores option group information
	/// </summary>
	#endregion Documentation
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class OptionGroup
	{
		#region Fields
		private OptionGroupSetModes m_eSetMode;
		private IOptionGroupMember m_Member = null;
		private int m_nNumber = -1;
		#endregion

		#region Construction Destruction
		public OptionGroup() : base()
		{
		}

		public override string ToString()
		{
			// Shows only the group number, which the expandable converter displays as the
			// collapsed text.
			return m_nNumber.ToString();
		}

		#region Comment
		/// <summary>
		/// Constructor for C# usage
		/// </summary>
		/// <param name="member">instance of Option (or other IOptionGroupMember implementing)</param>
		#endregion Comment
		public OptionGroup(IOptionGroupMember member) : this()
		{
			m_Member = member;
		}
		#endregion Construction Destruction

		#region Properties
		[ Description("Gibt das Objekt zurück, das die 'IOptionGroupMember'-Schnittstelle implementiert"),
		  DefaultValue(null),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		  Browsable( false ),
		]
		public IOptionGroupMember Member
		{
			get
			{
				return m_Member;
			}
		}

		[ Description("Legt die Gruppennummer fest"),
		  DefaultValue(-1),
		]
		public int Number
		{
			get
			{
				return m_nNumber;
			}
			set
			{
				// Changing groups detaches from the old number before attaching to the new one;
				// assigning the same number again detaches and re-adds the member.
				if ( value >= 0 )
				{
					if ( m_nNumber >= 0 )
						OptionGroups.DetachMember( m_nNumber, m_Member );
					OptionGroups.AttachMember( value, m_Member );
				}
				else
				{
					if ( m_nNumber >= 0 )
						OptionGroups.DetachMember( m_nNumber, m_Member );
				}
				m_nNumber = value;
			}
		}

		[ Description("Legt fest, ob das aktive Steuerelement zurückgesetzt werden kann"),
		  DefaultValue(OptionGroupSetModes.On),
		]
		public OptionGroupSetModes SetMode
		{
			get
			{
				return m_eSetMode;
			}
			set
			{
				m_eSetMode = value;
			}
		}

		[ Description("Legt fest, ob das Steuerelement direkt auf die angeschlossene Prozessvariable schreibt oder ob eine Editierkopie angelegt wird"),
		  DefaultValue( false ),
		  Browsable( false ),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		]
		public bool Editable
		{
			get
			{
				return m_Member.Editable;
			}
			set
			{
				// Ignored outside a group; otherwise this member and the others in its group on
				// the same form get the same editability.
				if ( m_nNumber >= 0 )
				{
					m_Member.Editable = value;
					OptionGroups.SetEditControl( m_nNumber, m_Member, value );
				}
			}
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Returns false only when the member was already set and SetMode is On; it returns true in
		/// every other case, including when the member has no group.
		/// </summary>
		public bool HandleSet()
		{
			if ( m_nNumber >= 0 )
			{
				bool bState = m_Member.CurrentState;
				// Before this member becomes set, the other members of its group on the same form
				// are reset.
				if ( !bState )
					OptionGroups.SetOptionToMember( m_nNumber, m_Member );
				if ( bState && ( m_eSetMode == OptionGroupSetModes.On ) )
					return false;
			}
			return true;
		}

		#region comment
		/// <summary>
		/// Start Edit on option group member.
		/// </summary>
		#endregion comment
		public void StartEdit()
		{
			if ( m_nNumber >= 0 )
			{
				// This member starts editing first, then the rest of its group; nothing happens
				// without a group.
				m_Member.StartOptionGroupEdit();			
				OptionGroups.StartEdit( m_nNumber, m_Member );
			}
		}

		#region comment
		/// <summary>
		/// Stops Edit on option group member.
		/// </summary>
		#endregion comment
		public void StopEdit( bool transmitEditResult )
		{
			if ( m_nNumber >= 0 )
			{
				// Stops this member first, then the others, passing on whether the edit result is
				// transmitted.
				m_Member.StopOptionGroupEdit( transmitEditResult );
				OptionGroups.StopEdit( m_nNumber, m_Member, transmitEditResult );
			}
		}
		#endregion Methods
	}
}
