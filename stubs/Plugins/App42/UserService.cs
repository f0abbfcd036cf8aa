// Stand-in for the App42 SDK's user service: users with passwords kept in the local data file (see App42API.cs).
using System;
namespace com.shephertz.app42.paas.sdk.csharp.user {

	// The reply of CreateUser and Authenticate.
	public class User {
		string userName, email, sessionId;
		internal User(string userName, string email, string sessionId) { this.userName = userName; this.email = email; this.sessionId = sessionId; }
		public override string ToString() {
			return "User " + userName + " (email " + email + (sessionId != null ? ", session " + sessionId : "") + ")";
		}
	}

	public class UserService : App42Service {
		internal UserService() {}

		public void CreateUser(string userName, string password, string email, App42CallBack cb) {
			Call(cb, d => {
				if (d.users.ContainsKey(userName)) throw new App42Exception("User " + userName + " already exists");
				d.users[userName] = new Data.UserRecord { password = password, email = email };
				return new User(userName, email, null);
			});
		}

		public void Authenticate(string userName, string password, App42CallBack cb) {
			Call(cb, d => {
				if (!d.users.TryGetValue(userName, out var u)) throw new App42NotFoundException("User " + userName + " does not exist");
				if (u.password != password) throw new App42Exception("Wrong password for user " + userName);
				return new User(userName, u.email, Data.NewId());
			});
		}
	}
}
