/*
 * Checks that PlayerPrefsManager overwrites, reads and deletes keys, with a deleted key read as
 * null, and that UserInfo lists its fields with the bool shown as "True".
 */
using System.Collections.Generic;
using Xunit;

[Collection("Game")]
public class PrefsTests
{
	[Fact]
	public void PrefsAreSavedReadAndDeleted()
	{
		PlayerPrefsManager.Save(new Dictionary<string, string> { { "a", "1" }, { "b", "2" } });
		PlayerPrefsManager.Save("a", "3");
		Assert.Equal(new[] { "3", "2" }, new[] { PlayerPrefsManager.Get("a"), PlayerPrefsManager.Get("b") });
		PlayerPrefsManager.Delete("a");
		Assert.Null(PlayerPrefsManager.Get("a"));
	}

	[Fact]
	public void UserInfoListsItsFieldsInOrder()
	{
		UserInfo info = new UserInfo { userId = "u", weiboId = "w", userName = "n", isRegister = true };
		Assert.Equal(new List<string> { "u", "w", "n", "True" }, info.ToList());
	}
}
