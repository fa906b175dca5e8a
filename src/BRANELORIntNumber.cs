/// <summary>
/// A whole number of a round's result, kept masked in memory; Hidden gives the value back.
/// </summary>
public class BRANELORIntNumber
{
	const int mask = 0x5A5A5A5A;
	int masked = mask;

	public void setValue(int value)
	{
		masked = value ^ mask;
	}

	public int Hidden()
	{
		return masked ^ mask;
	}
}
