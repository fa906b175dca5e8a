using System;

/// <summary>
/// 초대 정보
/// </summary>
[Serializable]
public class InvitationInfo
{
	/// <summary>
	/// 누적 초대횟수.
	/// </summary>
	public int totalInvitationCount;
	/// <summary>
	/// 오늘 초대한 횟수. 자정과 초대버튼 눌렀을때 확인해서 리셋
	/// </summary>
	public int todayInvitationCount;
	/// <summary>
	/// 하루 초대횟수. 기본 5번. 대신 5명이 다운로드해주면 하루에 초대 10번씩 가능
	/// </summary>
	public int maxCntPerDay;
	/// <summary>
	/// No shown code reads this value, so its unit is not fixed here.
	/// </summary>
	public int retryPeriod;
}
