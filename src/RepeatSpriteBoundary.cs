/*
 * Tiles this sprite downward when it wakes. A template object with the same sprite, horizontal
 * scale and sorting layer is cloned once for each extra rounded unit of world height. The clones
 * are stepped one unscaled sprite height below the original. All tiles become children, and the
 * original renderer is turned off.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class RepeatSpriteBoundary : MonoBehaviour {
  
  private SpriteRenderer sprite;
  private void Awake() {
    this.sprite = GetComponent<SpriteRenderer>();
    // World bounds are divided by scale to get the unscaled size: bounds height 4 at scale 2 gives
    // 2.
    Vector2 spriteSize = new Vector2(this.sprite.bounds.size.x / this.transform.localScale.x, this.sprite.bounds.size.y / this.transform.localScale.y);
    GameObject tmpGameObject = new GameObject();
    SpriteRenderer tmpSpriteRenderer = tmpGameObject.AddComponent<SpriteRenderer>();

    tmpGameObject.transform.localScale = new Vector3(this.transform.localScale.x, tmpGameObject.transform.localScale.y, tmpGameObject.transform.localScale.z);
    tmpGameObject.transform.position = this.transform.position;
    tmpSpriteRenderer.sprite = this.sprite.sprite;
    tmpSpriteRenderer.sortingLayerID = this.sprite.sortingLayerID;
    
    GameObject spriteObject;
    // The loop starts at 1 because the template itself is the first tile: a rounded height of 4
    // makes three clones.
    for (int i = 1; i < Mathf.Round(this.sprite.bounds.size.y); ++i) {
      spriteObject = Instantiate<GameObject>(tmpGameObject);
      spriteObject.transform.position = this.transform.position - new Vector3(0, spriteSize.y, 0) * i;
      spriteObject.transform.parent = this.transform;
    }
    
    // The template is parented only after cloning, so it stays at the original position as the top
    // tile.
    tmpGameObject.transform.parent = this.transform;
    this.sprite.enabled = false;
    
  }
}
