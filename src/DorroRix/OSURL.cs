using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace DorroRix
{
	/// <summary>
	/// Builds a signed game API url from name and value pairs:
	/// http://server/api/NAME?uid=..&amp;ver=..&amp;os=..&amp;k=v...&amp;hash=md5(key|query).
	/// </summary>
	public class OSURL
	{
		readonly List<KeyValuePair<string, string>> info = new List<KeyValuePair<string, string>>();

		public static OSURL addInfo(params object[] pairs)
		{
			OSURL url = new OSURL();
			for (int i = 0; i + 1 < pairs.Length; i += 2)
				url.info.Add(new KeyValuePair<string, string>(pairs[i].ToString(), pairs[i + 1] == null ? string.Empty : pairs[i + 1].ToString()));
			return url;
		}

		/// <summary>
		/// useServerAuthKey signs with the key the server handed out at login instead of the app's key.
		/// </summary>
		public string getURL(string api, bool useServerAuthKey)
		{
			StringBuilder query = new StringBuilder();
			query.Append("uid=").Append(WWW.EscapeURL(BRANELORServerUtil.instance.uid ?? string.Empty));
			query.Append("&ver=").Append(WWW.EscapeURL(OS_ClientVersion.instance.ClientVersion));
			query.Append("&os=").Append(BRANELORSysUtil.getOS());
			foreach (KeyValuePair<string, string> kv in info)
				query.Append('&').Append(WWW.EscapeURL(kv.Key)).Append('=').Append(WWW.EscapeURL(kv.Value));
			string q = query.ToString();
			return "http://" + BRANELORServerUtil.instance.apiServer + "/api/" + api + "?" + q + "&hash=" + BRANELORSysUtil.genHash(q, useServerAuthKey);
		}
	}
}
