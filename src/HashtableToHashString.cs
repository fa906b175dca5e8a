using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text;

/// <summary>
/// The validation key of a level table: the app-keyed hash of the table written in one canonical
/// form (keys sorted, numbers in invariant culture), so the server and the client agree on it.
/// </summary>
public static class HashtableToHashString
{
	public static string genValidationKey(Hashtable table)
	{
		StringBuilder sb = new StringBuilder();
		append(sb, table);
		return BRANELORSysUtil.genHash(sb.ToString());
	}

	static void append(StringBuilder sb, object o)
	{
		if (o is Hashtable h)
		{
			sb.Append('{');
			foreach (string key in h.Keys.Cast<object>().Select(k => k.ToString()).OrderBy(k => k, System.StringComparer.Ordinal))
			{
				sb.Append(key).Append(':');
				append(sb, h[key]);
				sb.Append(',');
			}
			sb.Append('}');
		}
		else if (o is ArrayList a)
		{
			sb.Append('[');
			foreach (object item in a) { append(sb, item); sb.Append(','); }
			sb.Append(']');
		}
		else if (o is double d) sb.Append(d.ToString("R", CultureInfo.InvariantCulture));
		else if (o is bool b) sb.Append(b ? "true" : "false");
		else sb.Append(o == null ? "null" : o.ToString());
	}
}
