using UnityEngine;
using System.Collections;

/// <summary>
/// Client copy of the player's free-gift timer, rebuilt from the server's remaining seconds on each
/// sync.
/// </summary>
public class OSPlayerFreeGift : BRANELORServerGameData<OSPlayerFreeGift> {
	#region events 
	/// <summary>
	/// Called when the player's free gift info is updated. 
	/// Use this event when you need to refresh UI on player free gift changed. 
	/// </summary>
	public static event System.Action OnPlyerFreeGiftUpdated;
	#endregion

    public FreeGiftInfo freeGift;
     
    public virtual bool syncData(Hashtable serverData) {  
        bool hasData = loadData<FreeGiftInfo>(serverData, freeGift);  
        if (hasData){  
		    //set up free gift available time.
		    freeGift.nextFreeGiftTime = System.DateTime.UtcNow.AddSeconds( freeGift.time_remaing );
		    print( ">>>           >>> freeGift.nextFreeGiftTime:" + freeGift.nextFreeGiftTime );
		    print( ">>>           >>> now :" + System.DateTime.UtcNow );
		    // Listeners are told only when the sync actually carried free-gift data.
		    if (OnPlyerFreeGiftUpdated != null){ 
			    OnPlyerFreeGiftUpdated();
            }
        }
		return hasData; 
    }
	
	public bool isFreeGiftAvailable(){
		// Both sides are UTC, so a change of device time zone does not move availability.
		return freeGift.nextFreeGiftTime <= System.DateTime.UtcNow; 
	}

	public System.TimeSpan remaingTimeSpan(){
		// Negative once the gift is available; callers should check isFreeGiftAvailable first.
		return freeGift.nextFreeGiftTime - System.DateTime.UtcNow;
	}
}

[System.Serializable]
public class FreeGiftInfo {
    public System.DateTime nextFreeGiftTime;
    public float time_remaing; // seconds 
    public int count; 
}
