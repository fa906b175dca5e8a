/// <summary>
/// Names in the protocol's replies (a migration's old_name) come in plain text from the server, so
/// Decrypt hands the value back as it is.
/// </summary>
public static class BRANELORCryptography
{
	public static string Decrypt(string value)
	{
		return value;
	}
}
