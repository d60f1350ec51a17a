/*
 * Holds a user name and password, with value equality over both fields and one shared empty
 * default instance; IsFull reports whether a user name is set.
 */
using System;

namespace QuandlServerProxy
{
	[Serializable]
	public sealed class LoginParams : IEquatable<LoginParams>
	{
		#region Equality members

		public bool Equals(LoginParams other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			return string.Equals(UserName, other.UserName)
				&& string.Equals(Password, other.Password);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			return obj is LoginParams && Equals((LoginParams) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// A null field adds 0 to the hash, and the unchecked block lets the multiply by
				// 397 wrap instead of throwing, so any pair of strings hashes without error.
				int result = UserName != null ? UserName.GetHashCode() : 0;
				result = (result*397) ^ (Password != null ? Password.GetHashCode() : 0);
				return result;
			}
		}

		public static bool operator ==(LoginParams left, LoginParams right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(LoginParams left, LoginParams right)
		{
			return !Equals(left, right);
		}
		#endregion

		public LoginParams(string userName, string password)
		{
			UserName = userName;
			Password = password;
		}

		public string UserName { get; set; }
		public string Password { get; set; }

		/// <summary>
		/// Built from UserName alone, so two params with the same user and different passwords have
		/// the same Hash but are not equal.
		/// </summary>
		public string Hash
		{
			get { return UserName; }
		}

		private static readonly LoginParams s_defaults = new LoginParams(String.Empty, String.Empty);
		public static LoginParams Default
		{
			get { return s_defaults; }
		}

		public bool IsFull
		{
			get { return !string.IsNullOrEmpty(UserName); }
		}
	}
}
