/*
 * Pooled coin that returns itself to ObjectPoolController lifeTime seconds after its Start.
 */
using UnityEngine;
using System.Collections;

namespace Lanlara.AnimalGaga{
	public class Coin : MonoBehaviour {
		public float lifeTime;
		// Use this for initialization
		void Start () {
			StartCoroutine(coDestroy());
		}

		IEnumerator coDestroy(){
			yield return new WaitForSeconds(lifeTime);
			ObjectPoolController.Destroy(gameObject);
		}
	
	}
}
