/*
 * Cycles the sprite's tint through green, yellow and cyan, one second each, in an endless
 * coroutine started in Start.
 */
using UnityEngine;
using System.Collections;

public class MoreGameButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(ColorChanger());
	}
	IEnumerator ColorChanger()
	{
		while(true)
		{
			GetComponent<SpriteRenderer>().color=Color.green;
			yield return new WaitForSeconds(1);
			GetComponent<SpriteRenderer>().color=Color.yellow;
			yield return new WaitForSeconds(1);
			GetComponent<SpriteRenderer>().color=Color.cyan;
			yield return new WaitForSeconds(1);
		}

	}
}
