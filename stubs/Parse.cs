// Stand-in for the Parse backup server and its client: users are kept in this process; signing up
// a taken name, or logging in with an unknown name or a wrong password, fails. Tasks complete at once.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseException : Exception
	{
		public ParseException(string message) : base(message) { }
	}

	public class ParseUser
	{
		static readonly Dictionary<string, ParseUser> server = new Dictionary<string, ParseUser>();
		readonly Dictionary<string, object> data = new Dictionary<string, object>();

		public static ParseUser CurrentUser { get; private set; }
		public string Username { get; set; }
		public string Password { get; set; }

		public object this[string key]
		{
			get => data[key];
			set => data[key] = value;
		}

		public bool ContainsKey(string key) => data.ContainsKey(key);

		public Task SignUpAsync()
		{
			if (server.ContainsKey(Username)) return Task.FromException(new ParseException("username " + Username + " already taken"));
			server[Username] = Copy();
			CurrentUser = this;
			return Task.CompletedTask;
		}

		public Task SaveAsync()
		{
			if (!server.ContainsKey(Username)) return Task.FromException(new ParseException("object not found for update"));
			server[Username] = Copy();
			return Task.CompletedTask;
		}

		public static Task<ParseUser> LogInAsync(string username, string password)
		{
			if (!server.TryGetValue(username, out ParseUser stored) || stored.Password != password)
				return Task.FromException<ParseUser>(new ParseException("invalid login parameters"));
			CurrentUser = stored.Copy();
			return Task.FromResult(CurrentUser);
		}

		ParseUser Copy()
		{
			ParseUser user = new ParseUser { Username = Username, Password = Password };
			foreach (KeyValuePair<string, object> kv in data) user.data[kv.Key] = kv.Value;
			return user;
		}

		internal static void Reset()
		{
			server.Clear();
			CurrentUser = null;
		}
	}
}
