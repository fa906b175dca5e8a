/*
 * Holds the server-issued auth key as an ObscuredString. syncData copies it only when the table
 * contains it, and authKey returns it as a plain string.
 */
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Lanlara.Util
{
	public class BRANELORAuthManager:DorroRix.MonoSingletonBase<BRANELORAuthManager> {

		public ObscuredString auth_key;

		public void syncData(Hashtable r)
		{
			if (r.Contains("auth_key"))
				auth_key = r["auth_key"].ToString();
				
		}

		public static string authKey()
		{
			return instance.auth_key;
		}
	}
}
