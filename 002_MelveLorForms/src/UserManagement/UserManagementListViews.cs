/*
 * Holds a single list view kind, Users, which is therefore also the default.
 */
namespace MelveLor.Forms.UserManagement
{
    public enum UserManagementListViews
    {
        Users
    }
}
