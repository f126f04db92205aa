/*
 * Lists selectable columns for the users view. None is zero, so an unset column value reads as
 * None.
 */
namespace MelveLor.Forms.UserManagement
{
    public enum UsersViewColumns
    {
        None,
        Code,
        Comment,
        DeactivationTime,
        FullName,
        Group,
        Name,
        RemainingLogOns,
        RenewPassword,
        State
    }
}
