/*
 * When disabled, enables every tab checkbox and sets it unchecked and unhighlighted; the ribbon
 * loop and selectTab do nothing.
 */
using UnityEngine;

public class ShopTabControl : MonoBehaviour {
	public UIMCSCheckbox[] tabs;
	public Color  selectedTitleColor;


	public EventRibbon[] ribbons;


	void OnDisable(){
		unselectdAllTabs();
	}
	public void unselectdAllTabs(){
		print("unselectdAllTabs");
		foreach(UIMCSCheckbox c in tabs){
			c.enabled = true;
			c.Set(false);
			c.highlight(false);
		}

		foreach(EventRibbon r in ribbons){

		}
	}

	public void selectTab(int n){

	}



}
