/// <summary>
/// The player's instructors: how many are owned (the user's "instructor_cnt") against the product table.
/// </summary>
public class OS_InstructorManager
{
	static OS_InstructorManager _instance;
	public static OS_InstructorManager instance { get { return _instance ?? (_instance = new OS_InstructorManager()); } }

	public int maxCount
	{
		get { return GameProgressManager.GetInstance().User.ContainsKey("instructor_cnt") ? GameProgressManager.GetInstance().User.getInt("instructor_cnt") : 0; }
	}

	public bool isFullCnt()
	{
		return maxCount >= OS_Products.instance.instructorPrices.prices.Length;
	}
}
