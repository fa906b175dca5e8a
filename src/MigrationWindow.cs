/*
 * Its one public method forwards a migration request to KKHomeManager.instance.migrateToFacebook.
 */
using UnityEngine;

public class MigrationWindow : MonoBehaviour {
	public void migrateToNativeGameService() {
		KKHomeManager.instance.migrateToFacebook();
	}
}
