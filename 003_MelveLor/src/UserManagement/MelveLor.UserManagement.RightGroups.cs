namespace MelveLor.UserManagement
{
  using System.Collections;
  using MelveLor.Internals;
  using MelveLor.Internals.UserManagement;

  /// <summary>
  /// Class to manage user related action rights
  /// </summary>
  public class RightGroups : IEnumerable
  {

    //--
    #region constructor
    //--
    /// <summary>
    /// Standard constructor
    /// </summary>
    internal RightGroups( ArrayList strGroups, string strRightName )
    {
      // Save right name
      m_strRightName = strRightName;

      // Get group names list
      m_strGroups = ( strGroups == null ) ? new ArrayList() : strGroups;
    }
    //--
    #endregion
    //--
    
    //--
    #region public properties
    //--
    /// <summary>
    /// Group count
    /// </summary>
    public int Count => m_strGroups.Count;

    /// <summary>
    /// Inidexer
    /// </summary>
    /// <value>The group at index.</value>
    /// <returns>On success: Group at index 'index', else: null</returns>
    public UserGroup this[ int index ] => ( index >= m_strGroups.Count ) ? null : m_usm.GetGroup( (string)m_strGroups[ index ] );
    //--
    #endregion
    //--
    //--
    #region public methods
    //--
    /// <summary>
    /// Returns an enumerator for groups list
    /// </summary>
    /// <returns>Configured rights listing enumerator</returns>
    public IEnumerator GetEnumerator()
    {
      // Return enumerator
      if ( m_strGroups.Count == 0 )
        return new EmptyEnumerator();
      else
      {
        // Group objects are resolved anew on every enumeration, so the enumeration reflects the
        // user manager's current state.
        UserGroup[] grps = new UserGroup[ m_strGroups.Count ];
        for ( int i = 0 ; i < m_strGroups.Count ; ++i )
          grps[ i ] = m_usm.GetGroup( (string)m_strGroups[ i ] );
        return grps.GetEnumerator();
      }
    }

    //--
    #region Group management methods
    //--

    /// <summary>
    /// Adds new group to list
    /// </summary>
    public bool Add( string name )
    {
      // Doubled names becomes not allowed
      if ( m_strGroups.Contains( name ) )
        return false;
      else
        m_strGroups.Add( name ); // Add new list

      // Duplicate names are rejected, with an ordinal comparison that is case-sensitive.
      return true;
    }

    /// <summary>
    /// Adds more than one new group to list
    /// </summary>
    public bool Add( string[] names )
    {
      // Initialize local value
      bool bRetValue = true;

      // Add groups
      foreach ( string name in names )
        if ( !Add( name ) ) bRetValue = false;

      // return result
      return bRetValue;
    }

    /// <summary>
    /// Removes group with given name
    /// </summary>
    public bool Remove( string name )
    {
      // Test if name is included in list
      if ( !m_strGroups.Contains( name ) )
        return false;
      else
        m_strGroups.Remove( name );

      // Removing a name that is not in the list returns false and leaves the list as it was.
      return true;
    }

    /// <summary>
    /// Removes more than one group with given name
    /// </summary>
    public bool Remove( string[] names )
    {
      // Initialize local value
      bool bRetValue = true;

      // Delete groups
      foreach ( string name in names )
        if ( !Remove( name ) ) bRetValue = false;

      // return result
      return bRetValue;
    }

    /// <summary>
    /// Sets the allowed groups for a right
    /// </summary>
    /// <param name="names">Allowed groups</param>
    /// <returns>Always true</returns>
    public bool Set( string[] names )
    {
      // Clear all groups
      m_strGroups.Clear();

      // copy all groups
      foreach ( string name in names )
        m_strGroups.Add( name );

      // return result
      return true;
    }
    //--
    #endregion Group management
    //--

    //--
    #endregion
    //--
    //--
    #region private members
    //--

    /// <summary>
    /// Holds right name
    /// </summary>
    private string m_strRightName;

    /// <summary>
    /// user manager
    /// </summary>
    private UserSystemManager m_usm = UserManagerContainer.GetSystemManager();

    /// <summary>
    /// List of group names for an action right
    /// </summary>
    private ArrayList m_strGroups = null;

    //--
    #endregion
    //--
  }
}
