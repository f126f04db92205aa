/*
 * Checks logons against the right "Edit" on the runtime's thread. A wrong password or an unknown
 * user leaves an AuthorizationObject unauthorized, a correct logon of "op" grants the right
 * through the group "Operators", and logoff takes it back. The ChangeEnabled events are collected
 * to show the right changed twice, in that order. A second test checks that a user list sorts only
 * by a column it holds.
 */
using System.Collections.Generic;
using MelveLor.Forms.UserManagement;
using MelveLor.UserManagement;
using Xunit;

namespace MelveLor.Tests
{
	/// <summary>
	/// The user "op" of the group "Operators", which holds the right "Edit": a control bound to that
	/// right is enabled while "op" is logged on.
	/// </summary>
	[Collection("Runtime")]
	public class UserManagementJobTests
	{
		private readonly RuntimeFixture F;

		public UserManagementJobTests(RuntimeFixture fixture)
		{
			F = fixture;
		}

		[Fact]
		public void LoggedOnUserGetsTheRightsOfItsGroupUntilLogOff()
		{
			var enabled = new List<bool>();
			AuthorizationObject edit = F.Run(() =>
			{
				var a = new AuthorizationObject { Right = "Edit" };
				a.ChangeEnabled += (s, e) => enabled.Add(e.IsAuthorized);
				return a;
			});
			Assert.False(F.Run(() => edit.IsAuthorized));

			Assert.Equal(LogOnSuccess.InvalidPassword, F.Run(() => UserManager.LogOn("op", "op")));
			Assert.Equal(LogOnSuccess.UnknownUser, F.Run(() => UserManager.LogOn("nobody", "Op#2024x")));
			Assert.False(F.Run(() => edit.IsAuthorized));

			Assert.Equal(LogOnSuccess.Succeeded, F.Run(() => UserManager.LogOn("op", "Op#2024x")));
			Assert.Equal("op", F.Run(() => UserManager.CurrentUserName));
			Assert.Equal("Operators", F.Run(() => UserManager.CurrentUser.GroupName));
			Assert.True(F.Run(() => edit.IsAuthorized));

			Assert.True(F.Run(() => UserManager.LogOff()));
			Assert.False(F.Run(() => edit.IsAuthorized));
			// The failed logons must raise no ChangeEnabled, so only the grant and the revoke
			// appear.
			Assert.Equal(new[] { true, false }, F.Run(() => enabled.ToArray()));
			F.Run(edit.Dispose);
		}

		[Fact]
		public void UserListSortsOnlyByAColumnItShows()
		{
			Assert.Equal(new[] { true, false, false }, F.Run(() =>
			{
				using (var list = new UserManagementList())
				{
					list.Columns.Add(new UsersViewColumn(UsersViewColumns.Name));
					return new[] { list.Sort("Name", true), list.Sort("Group", true), list.Sort("", true) };
				}
			}));
		}
	}
}
