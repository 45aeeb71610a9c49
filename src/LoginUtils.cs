/// <summary>
/// Lazily created singleton holding the current user info, which its getter creates empty on first
/// access, so it is never null.
/// </summary>
public class LoginUtils {
	private static LoginUtils instance;
	public static LoginUtils Instance {
		get {
			if (instance == null) {
				instance = new LoginUtils ();
			}
			return instance;
		}
	}

	private UserInfo currentUserInfo;
	public UserInfo CurrentUserInfo {
		get {
			if (currentUserInfo == null) {
				currentUserInfo = new UserInfo ();
			}
			return currentUserInfo;
		}
	}
}
