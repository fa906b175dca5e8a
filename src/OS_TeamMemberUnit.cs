/// <summary>
/// A unit in the VS team.
/// </summary>
public class OS_TeamMemberUnit
{
	public string unit_id;
}
