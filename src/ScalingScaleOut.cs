/*
 * Pulses the object by tweening its scale down by 0.005 on x and y (1 on z) and back to the scale
 * seen in Start, 0.5 s each way.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ScalingScaleOut : MonoBehaviour {
	Vector3 originalScale;
	void Start () {
		originalScale=transform.localScale;
		StartCoroutine(Scaling());
	}
	IEnumerator Scaling()
	{
		while(true)
		{
			
			transform.DOScale(originalScale-new Vector3(0.005f	,0.005f,1),0.5f);
			yield return new WaitForSeconds(0.5f);
			transform.DOScale(originalScale,0.5f);
			yield return new WaitForSeconds(0.5f);
		}
	
	}

}
