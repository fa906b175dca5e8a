/// <summary>
/// A commander in the VS team.
/// </summary>
public class OS_TeamMemberCommander
{
	public OS_PD_CommanderInfo pd;
}
