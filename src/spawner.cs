using UnityEngine;

/// <summary>
/// Keeps the zigzag path ahead of the ball: Counter is the number of blocks not yet touched, and
/// while it is below minBlocks a new block is placed after the last one, turning at random.
/// </summary>
public class spawner : MonoBehaviour
{
	public static int Counter;
	public GameObject blockPrefab;
	public Transform lastBlock;
	public int minBlocks = 20;
	public float step = 1f;

	void Start()
	{
		Counter = transform.childCount;
	}

	void Update()
	{
		while (Counter < minBlocks && lastBlock != null)
		{
			Vector3 dir = Random.Range(0, 2) == 0 ? Vector3.forward : Vector3.right;
			GameObject block = (GameObject)Instantiate(blockPrefab, lastBlock.position + dir * step, Quaternion.identity);
			block.transform.SetParent(transform, true);
			lastBlock = block.transform;
			Counter++;
		}
	}
}
