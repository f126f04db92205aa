/*
 * Fills a user-management combo box with users, user groups or user rights.
 */
namespace MelveLor.Forms.UserManagement
{
    public enum UserManagementComboBoxModes
    {
        Users,
        UserGroups,
        UserRights
    }
}
