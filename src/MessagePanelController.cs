/*
 * A message box that lists the inbox. show() signals the window opening and plays the alert sound,
 * fills the infinite list from OS_InboxData, runs the show effect, and then waits until btnPressed
 * is set. An empty inbox disables Accept All and shows the no-record panel. Either way, the
 * loading panel is hidden.
 */
using UnityEngine;
using System.Collections;

public class MessagePanelController : UIMCSMessageBox {
	public UIGrid grid;
	public GameObject cellPrefab;
	public bool mailboxLoaded;

    public UIScrollView scrollPanel;
	public UIButton btnAcceptAll;
	public UIPanel pnlNoRecord;
	public UIPanel pnlScrollviewLoading;

	/// <summary>
	/// The logout subscription is removed in OnDisable, so the static event stops reaching this
	/// panel.
	/// </summary>
	public void OnEnable() { 
		BRANELORFacebookManager.OnLogout += this.onLogout;
	}
	
	public void OnDisable() {
		BRANELORFacebookManager.OnLogout -= this.onLogout;
		base.OnDisable(); 
	}
	
	// Use this for initialization
	void Start () {
		base.Start();
	}

	protected override void onDidPopup() {
		MonoBehaviour.print("MessagePanelController::onDidPopup");
		base.onDidPopup();
	}

	IEnumerator coLoadMailbox()
	{
		if( OS_InboxData.instance.lists.Count > 0 )
		{
			// A shallow copy is passed, so later additions or removals in the inbox list don't
			// change the list the populator received.
			this.GetComponentInChildren<InfiniteListPopulator>().InitTableView(new ArrayList(OS_InboxData.instance.lists), null,0);
			pnlScrollviewLoading.gameObject.SetActive(false);
			pnlNoRecord.gameObject.SetActive(false);
		} else {
			btnAcceptAll.isEnabled = false;
			pnlNoRecord.gameObject.SetActive(true);
			pnlScrollviewLoading.gameObject.SetActive(false);
		}

		yield return null;
	}
	
	public IEnumerator show() {
		fireWinOpen();
		alertSnd();

		yield return StartCoroutine(coLoadMailbox());

		doShowEffect();
		// btnPressed is cleared only after loading and the effect, so the wait below ends on a
		// press made after this point.
		btnPressed = false;
		
		yield return null;
		
		while (!btnPressed) {
			yield return null;
		}
	}

	public void loadInit() {

	}

	public void refresh() {
		grid.Reposition();
	}

	public void onLogout() {
		grid.Reposition();
	}

	/// <summary>
	/// Creates the ticket send popup by prefab name, waits for it to finish, then closes it.
	/// </summary>
	IEnumerator showTicketSendPopup() {
		TicketSendPanelController box = BRANELORSysUtil.createUI<TicketSendPanelController>("panel ticket send popup");

		yield return StartCoroutine(box.show());
		box.close();
	}
}
