/*
 * Exposes minimum and maximum length policy values that read and write UMC.SysConti.UserConfig.
 * Each setter logs the old and new value through SysConti, then stores the new one, and does
 * neither when the value is unchanged.
 */
namespace MelveLor.UserManagement
{
  using MelveLor.Internals.XML;
  using MelveLor.Internals;
  using MelveLor.Internals.UserManagement;

  /// <summary>
  /// RaldeRen .Net user policies object
  /// </summary>
  public class UserPolicies
  {

    //--
    #region constructor
    //--
    /// <summary>
    /// Standard constructor
    /// </summary>
    internal UserPolicies()
    {
    }
    //--
    #endregion
    //--
    
    //--
    #region public properties
    //--
    /// <summary>
    /// Minimum length
    /// </summary>
    public int MinimumLength { get => UMC.SysConti.UserConfig.MinimumLength;
      set
      {
        // Because of this check, assigning the current value writes no log entry.
        if ( UMC.SysConti.UserConfig.MinimumLength != value )
        {
          // The log runs before the assignment, so the first argument is still the old stored
          // value.
          UMC.SysConti.LogChangeUserPolicyMinLength( UMC.SysConti.UserConfig.MinimumLength, value );
          UMC.SysConti.UserConfig.MinimumLength = value;
        }
      }
    }

    /// <summary>
    /// Maximum length
    /// </summary>
    public int MaximumLength { get => UMC.SysConti.UserConfig.MaximumLength;
      set
      {
        if ( UMC.SysConti.UserConfig.MaximumLength != value )
        {
          // Same order as MinimumLength: log the old value first, then overwrite it.
          UMC.SysConti.LogChangeUserPolicyMaxLength( UMC.SysConti.UserConfig.MaximumLength, value );
          UMC.SysConti.UserConfig.MaximumLength = value;
        }
      }
    }

    //--
    #endregion
    //--
  }
}
