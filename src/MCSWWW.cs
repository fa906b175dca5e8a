using UnityEngine;

public class MCSWWW : Object
{
    /// <summary>
    /// requesting is 0, so a new instance's wwwStatus reads as requesting until something sets it.
    /// </summary>
    public enum WWW_STATUS
    {
        requesting = 0, ok, error
    }
	
	public WWW www;
	public WWW_STATUS wwwStatus;
	
	int retryCnt;
	
	public string err;
	public string err_code;

	public bool reportCriticalByEmail;
	
	public MCSWWW(string url)
	{
		this.retryCnt = 0;
		reportCriticalByEmail = false;
		this.www = new WWW(url);
	}
	
	public MCSWWW(string url, WWWForm form)
	{
		this.retryCnt = 0;
		this.www = new WWW(url, form);
	}
	
	public int RetryCnt
	{
		get { return retryCnt; }
	}
	
	public void setRetryCntIncrease()
	{
		retryCnt++;
	}
}
