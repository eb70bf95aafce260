// Stand-in for the Android e-mail plug-in (Java class com.oas.emailcompose.EmailActivity), reached
// through AndroidJavaClass: it prints the mail it would compose.
using System;

namespace com.oas.emailcompose
{
	public class EmailActivity
	{
		static readonly EmailActivity current = new EmailActivity ();

		public static EmailActivity instance () => current;

		public void sendEmail (string subject, string packageName, string version, string address) =>
			Console.WriteLine ($"[Email] to {address}: {subject} ({packageName} {version})");
	}
}
