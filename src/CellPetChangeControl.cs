using System.Collections;
using UnityEngine;

/// <summary>
/// One pet of the pet change list: its picture and weapon level.
/// </summary>
public class CellPetChangeControl : MonoBehaviour
{
	public UISprite spritePet;
	public UILabel lblLevel;
	public GameObject markActive;
	public int petIndex;

	public void load(int planeIndex, int weaponLevel)
	{
		petIndex = planeIndex;
		spritePet.spriteName = "pet_" + planeIndex.ToString("00");
		lblLevel.text = weaponLevel.ToString();
	}

	/// <summary>
	/// Marks the cell of the player's active pet (the user's "active_pet", the first pet when unset).
	/// </summary>
	void onActivePetChanged()
	{
		Hashtable user = GameProgressManager.GetInstance().User;
		markActive.SetActive(petIndex == (user.ContainsKey("active_pet") ? user.getInt("active_pet") : 0));
	}
}
