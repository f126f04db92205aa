/*
 * Ties a UI object to the user system manager. Setting Right to a right name, or to a numeric
 * level under level-based authorization, subscribes to the manager's AuthorizationChanged event
 * and stores the manager's verdict in IsAuthorized. On each change the object raises
 * AuthorizationChanged, then ChangeEnabled or ChangeVisible, depending on Mode. The Enabled and
 * Visible properties hold the object's own setting, which is checked before either event fires.
 * Disposing or clearing Right removes the manager subscription.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using static MelveLor.Tools;

namespace MelveLor.UserManagement
{
	/// <summary>
	/// This class is used to connect objects with the autorization system.
	/// </summary>
	[TypeConverter(typeof( ExpandableObjectConverter ) )]
	[Editor("MelveLor.UserManagement.Design.AuthorizationObjectEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
	public class AuthorizationObject : IDisposable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AuthorizationObject"/> class.
		/// </summary>
		public AuthorizationObject()
		{
		}

		#region Fields
		private bool m_bConnected = false;
		private bool m_bEnabled = true;
		private bool m_bVisible = true;
		/// <summary>
		/// Obtained once when the object is created; every authorization check and the event
		/// subscription go through this manager.
		/// </summary>
		private Internals.UserManagement.UserSystemManager m_usm = Internals.UserManagement.UserManagerContainer.GetSystemManager();
		private bool m_bDisposed = false;
		/// <summary>
		/// -1 while no right is set; parsed from Right only under level-based authorization, and 0
		/// after the catch path in the Right setter.
		/// </summary>
		private int m_nLevel = -1;
		private string m_strRight = "";
		private bool m_bIsAuthorized = true;
		private AuthorizationModes m_eAuthMode = AuthorizationModes.Disabled;
		#endregion // Fields

		#region Dispose-Methoden
		/// <summary>
		/// The flag is set before unsubscribing, so repeated calls do nothing; the finalizer path
		/// runs the same unsubscription as an explicit Dispose.
		/// </summary>
		internal virtual void Dispose(bool bDisposing)
		{
			if (m_bDisposed)
				return;

			m_bDisposed = true;
			if (m_bConnected)
			{
				m_usm.AuthorizationChanged -= new Internals.UserManagement.UserSystemManager.AuthorizationChangedHandler(OnAuthorizationChanged);
				m_bConnected = false;
			}
		}
		/// <summary>
		/// Releases all resources
		/// </summary>
		public void Dispose()
		{
			lock (this)
			{
				if (m_bDisposed)
					return;
				Dispose(true);
				// With the subscription already removed, the finalizer has nothing left to do.
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// Releases all resources.
		/// </summary>
		~AuthorizationObject()
		{
			lock (this)
			{
				Dispose(false);
			}
		}

		#endregion //Dispose-Methoden

		/// <summary>
		/// Returns a <see cref="T:System.String" /> that represents the current <see cref="T:System.Object" />.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String" /> that represents the current <see cref="T:System.Object" />.
		/// </returns>
		public override string ToString()
		{
			return m_strRight;
		}

		/// <summary>
		/// Re-queries the manager instead of using the cached flag and always raises
		/// AuthorizationChanged, then only the event for the current Mode. When the matching
		/// Enabled or Visible property is false nothing more is raised, so authorization never
		/// re-enables or re-shows the object.
		/// </summary>
		private void OnAuthorizationChanged()
		{
			m_bIsAuthorized = m_usm.IsAuthorized(this);
			Fire_AuthorizationChanged( m_bIsAuthorized );
			switch( m_eAuthMode )
			{
				case AuthorizationModes.Disabled:
					if (Enabled)
						Fire_ChangeEnabled(m_bIsAuthorized);
					break;
				case AuthorizationModes.Invisible:
					if (Visible)
						Fire_ChangeVisible(m_bIsAuthorized);
					break;

			}
		}

		#region Properties
		/// <summary>
		/// Get or set if the control is enabled if the user not have thr right the control is denied.
		/// </summary>
		[Description("Legt fest, ob das Steuerelement trotz vorliegender Autorisierung deaktiviert bleiben soll")]
		[DefaultValue(true)]
		public bool Enabled
		{
			get
			{
				return m_bEnabled;
			}
			set
			{
				if (m_bEnabled == value)
					return;	// Änderung nicht notwendig
				m_bEnabled = value;
				// Takes effect only in Disabled mode with an active right, and only while
				// authorized, so an unauthorized object is not re-enabled by this setter.
				if ((Mode == AuthorizationModes.Disabled) && m_bConnected)
				{
					if (IsAuthorized)
						Fire_ChangeEnabled(m_bEnabled);
				}
			}
		}

		/// <summary>
		/// Get or set if the control is visible if the user not have thr right the control is hidden.
		/// </summary>
		[DefaultValue(true)]
		[Description("Legt fest, ob das Steuerelement trotz vorliegender Autorisierung unsichtbar bleiben soll")]
		public bool Visible
		{
			get
			{
				return m_bVisible;
			}
			set
			{
				if (m_bVisible == value)
					return;	// Änderung nicht notwendig
				m_bVisible = value;
				// Mirrors Enabled for Invisible mode: an unauthorized object is not shown by this
				// setter.
				if ((Mode == AuthorizationModes.Invisible) && m_bConnected)
				{
					if (IsAuthorized)
						Fire_ChangeVisible(m_bVisible);
				}
			}
		}

		internal int Level
		{
			get
			{
				return m_nLevel;
			}
		}

		/// <summary>
		/// Get or set the right control
		/// </summary>
		[Description("Legt das Recht oder die Benutzerebene fest")]
		[DefaultValue("")]
		public string Right
		{
			get
			{
				return m_strRight;
			}
			set
			{
				if (m_strRight == value)
					return;	// Änderung nicht notwendig
				// The earlier verdict decides at the end whether listeners hear of a change.
				bool bOldIsAuthorized = m_bIsAuthorized;
				m_strRight = value;
				try
				{
					// A null or empty right means no restriction: the manager subscription is
					// dropped and the object counts as authorized.
					if ((m_strRight == null) || (m_strRight.Length == 0))
					{
						if (m_bConnected)
						{
							m_usm.AuthorizationChanged -= new Internals.UserManagement.UserSystemManager.AuthorizationChangedHandler(OnAuthorizationChanged);
							m_bConnected = false;
						}
						m_nLevel = -1;
						m_bIsAuthorized = true;
					}
					else
					{
						if (!m_bConnected)
						{
							m_usm.AuthorizationChanged += new Internals.UserManagement.UserSystemManager.AuthorizationChangedHandler(OnAuthorizationChanged);
							m_bConnected = true;
						}
						if (m_usm.AuthorizationSystem == AuthorizationSystemTypes.Level)
							m_nLevel = int.Parse(m_strRight);
						m_bIsAuthorized = m_usm.IsAuthorized(this);
					}

				}
				catch (Exception)
				{
					// Any failure in parsing or checking leaves the object unauthorized with level
					// 0, and a subscription already made stays in place.
					m_nLevel = 0;
					m_bIsAuthorized = false;
				}

				//Wenn sich das Autorisierungsrecht nicht geändert hat, dann braucht keine Änderung durchgeführt werden
				if (bOldIsAuthorized != m_bIsAuthorized)
					OnAuthorizationChanged();
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is authorized.
		/// </summary>
		/// <value><c>true</c> if this instance is authorized; otherwise, <c>false</c>.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsAuthorized
		{
			get
			{
				return m_bIsAuthorized;
			}
		}

		/// <summary>
		/// Gets or sets the mode.
		/// </summary>
		/// <value>The mode.</value>
		[DefaultValue(AuthorizationModes.Disabled)]
		[Description("Gibt an, ob das Objekt bei fehlender Autorisierung unsichtbar oder deaktiviert dargestellt werden soll")]
		public AuthorizationModes Mode
		{
			get
			{
				return m_eAuthMode;
			}
			// A mode switch first lifts the other mode's restriction by forcing visible or enabled
			// back to true, then applies the current verdict to the new mode's property. Each step
			// runs only while the matching own property is true.
			set
			{
				if (m_eAuthMode == value)
					return;

				bool bIsAuthorized = IsAuthorized;
				m_eAuthMode = value;
				switch (value)
				{
					case AuthorizationModes.Disabled:
						if (Visible)
							Fire_ChangeVisible(true);
						if (Enabled)
							Fire_ChangeEnabled(bIsAuthorized);
						break;
					case AuthorizationModes.Invisible:
						if (Enabled)
							Fire_ChangeEnabled(true);
						if (Visible)
							Fire_ChangeVisible(bIsAuthorized);
						break;
				}
			}
		}

		#endregion //Properties

		#region Events

		#region ChangeVisibleHandler
		private ChangeVisibleHandler m_changeVisible;
		[Browsable(false)]
		public event ChangeVisibleHandler ChangeVisible
		{
			// Synchronized accessors lock on the instance, the same lock that Dispose and the
			// finalizer take.
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				m_changeVisible += value;
			}
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				m_changeVisible -= value;
			}
		}

		/// <summary>
		/// Exceptions thrown by handlers are logged and swallowed, so a failing subscriber does not
		/// escape into a property setter or the manager's notification.
		/// </summary>
		private void Fire_ChangeVisible( bool bVisible )
		{
			try
			{
				if ( m_changeVisible == null )
					return;
				AuthorizationEventArgs eventArgs = new AuthorizationEventArgs( bVisible);
				m_changeVisible(this, eventArgs);
			}
			catch ( Exception ex )
			{
				EventLog.ExceptionLog( EventSource.UserManagement, EventCategory.Error, "UserManagement.Exception", ex, "AuthorizationObject.Fire_ChangeVisible", ex.Message );
			}
		}
		#endregion ChangeVisibleHandler

		#region ChangeEnabledHandler
		private ChangeEnabledHandler m_changeEnabled;
		[Browsable(false)]
		public event ChangeEnabledHandler ChangeEnabled
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				m_changeEnabled += value;
			}
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				m_changeEnabled -= value;
			}
		}

		/// <summary>
		/// Follows the same pattern as Fire_ChangeVisible: handler exceptions are logged and not
		/// rethrown.
		/// </summary>
		private void Fire_ChangeEnabled( bool bEnabled )
		{
			try
			{
				if ( m_changeEnabled == null )
					return;
				AuthorizationEventArgs eventArgs = new AuthorizationEventArgs( bEnabled);
				m_changeEnabled(this, eventArgs);
			}
			catch ( Exception ex )
			{
				EventLog.ExceptionLog( EventSource.UserManagement, EventCategory.Error, "UserManagement.Exception", ex, "AuthorizationObject.Fire_ChangeEnabled", ex.Message );
			}
		}
		#endregion ChangeEnabledHandler

		#region AuthorizationChangedHandler
		private AuthorizationChangedHandler m_authorizationChanged;
		[Browsable(false)]
		public event AuthorizationChangedHandler AuthorizationChanged
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				m_authorizationChanged += value;
			}
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				m_authorizationChanged -= value;
			}
		}

		/// <summary>
		/// Raised on every manager notification and on every verdict change through Right, always
		/// before the mode-specific event.
		/// </summary>
		private void Fire_AuthorizationChanged( bool bIsAuthorized )
		{
			try
			{
				if ( m_authorizationChanged == null )
					return;
				AuthorizationEventArgs eventArgs = new AuthorizationEventArgs( bIsAuthorized);
				m_authorizationChanged(this, eventArgs);
			}
			catch ( Exception ex )
			{
				EventLog.ExceptionLog( EventSource.UserManagement, EventCategory.Error, "UserManagement.Exception", ex, "AuthorizationObject.Fire_AuthorizationChanged", ex.Message );
			}
		}

		#endregion AuthorizationChangedHandler

		#endregion //Events
	}
}
