/*
 * Wraps the Java class named in CLASS_NAME for use from C#. One constructor adopts an existing
 * native pointer. The other passes the class path and a GoogleApiClient to CreateInstance, which
 * it inherits from JavaObjWrapper.
 */
using System;
using Google.Developers;
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games
{
	/// <summary>
	/// <para>Game-services specific base class of generated BaseImpl methods. </para>
	/// </summary>
	/// <java-name>
	/// com/google/android/gms/games/Games$BaseGamesApiMethodImpl
	/// </java-name>
	public class Games_BaseGamesApiMethodImpl<R> : JavaObjWrapper where R : Com.Google.Android.Gms.Common.Api.Result {
		const string CLASS_NAME = "com/google/android/gms/games/Games$BaseGamesApiMethodImpl";

		public Games_BaseGamesApiMethodImpl (IntPtr ptr) : base (ptr) {}

		public Games_BaseGamesApiMethodImpl (Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1) {
			CreateInstance (CLASS_NAME, new object[] { arg_GoogleApiClient_1 });
		}
	
	}
}
