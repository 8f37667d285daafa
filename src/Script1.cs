/*
 * Runs the suspect stage that follows the hidden-object search. Clicking MainButton slides two
 * boxes in, and ChouseRight either fails the case or sends the evidence papers to their slots.
 * Each paper is dragged onto the blank target, which shows its matching placed object, and the
 * fifth placement plays the jail sequence and shows the level-complete UI. isInputOn blocks
 * dragging while a placement or a paper's return tween runs.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Script1 : MonoBehaviour {
	public GameObject MainButton;
	public GameObject Panel;
	public GameObject blankObject;
	public Transform Box1,Box2;
	public TextMesh TextAnswer;
	public Transform[] dragObject;
	public Transform[] posObjects;
	RaycastHit hit;
	Ray ray;
	bool isDrag;
	bool isInputOn;
	string HitObjectName;
	Transform dragObj;
	Vector3 curPosition;
	public Transform jail;
	public GameObject[] SetObject;
	public Transform caseFailParent;
	int activeCount;
	public Transform tranChar1;
	public Transform tranChar2;
	Color tempColor;
	public GameObject LevelCompliteUi;
	
	void Start () {
		MainButton.transform.DOMoveX(0,0.3f);
		isInputOn=true;
	}
	
	void Update () {
		if(!isInputOn)
			return;
		if(Input.GetMouseButtonDown(0))
		{
			ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				HitObjectName=hit.collider.name;
				// Only colliders whose names start with pepar_ can be dragged; other hits are
				// ignored.
				if(HitObjectName.StartsWith("pepar_"))
				{
					dragObj=hit.collider.gameObject.transform;
					isDrag=true;
					SoundManager.instanse.PlayButtonSound(SoundClips.instanse.buttonClick2);
				}
				
			}
		}else if(Input.GetMouseButtonUp(0))
		{
			isDrag=false;
			// Runs on every release, even when nothing was dragged, in which case it only toggles
			// isInputOn.
			StartCoroutine(Reposition());
		}
		if(isDrag)
		{
			curPosition=Camera.main.ScreenToWorldPoint (Input.mousePosition);
			curPosition.z=-4.5f;
			dragObj.position=curPosition;
			// There is no drop step: once the paper comes within 1 unit of the blank target it is
			// placed, with input off until ActiveSetObject finishes.
			if(Vector3.Distance(dragObj.position,blankObject.transform.position)<1f)
			{	
				isDrag=false;
				isInputOn=false;
				
				ActiveSetObject();
			}
		}
	}
	void ActiveSetObject()
	{
	
		for(int i=0;i<dragObject.Length;i++)
		{
			// dragObject and SetObject are paired by index, so SetObject[i] must be the placed
			// version of paper i.
			if(dragObj.name.Equals(dragObject[i].name))
			{
				dragObject[i].gameObject.SetActive(false);
				SetObject[i].SetActive(true);
				break;
			}
		}
		activeCount++;
		if(activeCount==5)
			StartCoroutine(WinAnimation());
		isInputOn=true;
	}
	public void MainButtonClick()
	{
		MainButton.SetActive(false);
		
		SoundManager.instanse.PlayButtonSound(SoundClips.instanse.buttonClick2);
		Panel.SetActive(true);
		StartCoroutine(PanelAnimation());
	}
	IEnumerator PanelAnimation()
	{
		Panel.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		Box1.DOMoveX(-2.5f,0.5f);
		Box2.DOMoveX(2.5f,0.5f);
		yield return new WaitForSeconds(0.5f);
		Box1.GetComponent<Collider>().enabled=true;
		Box2.GetComponent<Collider>().enabled=true;
	}
	public void ChouseRight(int index)
	{
		Box1.GetComponent<Collider>().enabled=false;
		Box2.GetComponent<Collider>().enabled=false;
		SoundManager.instanse.PlayButtonSound(SoundClips.instanse.buttonClick2);
		// Only index 0 counts as right; any other value takes the wrong path.
		if(index==0)
		{
			Debug.Log("Right");
			TextAnswer.text="Right";
			StartCoroutine(ObjectAnimation());
		}else
		{
			//WrongAnimation
			TextAnswer.text="Wrong";
			StartCoroutine(Wrong());
		}
	}
	
	IEnumerator ObjectAnimation()
	{
		tempColor=TextAnswer.color;
		TextAnswer.transform.localScale=Vector3.zero;
			
		TextAnswer.text="Right";
		TextAnswer.transform.DOScale(new Vector3(0.14f,0.14f,1f),0.5f);
		yield return new WaitForSeconds(0.7f);
		// Fades the answer text from alpha 1 in 0.1 steps, 0.05 s apart, about half a second,
		// before it is hidden.
		for (float i = 1; i >0; i-=0.1f)
		{
			tempColor.a=i;
			TextAnswer.color=tempColor;
			yield return new WaitForSeconds(0.05f);
		}
		TextAnswer.gameObject.SetActive(false);
		blankObject.SetActive(true);
		Box2.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		// Papers fly to their posObjects slots starting 0.1 s apart; colliders turn on once every
		// move has started, while the last still has most of its 0.5 s to run.
		for(int i=0;i<dragObject.Length;i++)
		{
			dragObject[i].DOMove(posObjects[i].position,0.5f);
			yield return new WaitForSeconds(0.1f);
		}
		for(int i=0;i<dragObject.Length;i++)
		{
			dragObject[i].GetComponent<Collider>().enabled=true;
		}
			
	}
	IEnumerator Wrong()
	{tempColor=TextAnswer.color;
		TextAnswer.transform.localScale=Vector3.zero;
		TextAnswer.text="Wrong";
		TextAnswer.transform.DOScale(new Vector3(0.14f,0.14f,1f),0.5f);
		yield return new WaitForSeconds(0.7f);
		for (float i = 1; i >0; i-=0.1f)
		{
			tempColor.a=i;
			TextAnswer.color=tempColor;
			yield return new WaitForSeconds(0.05f);
		}
		
		TextAnswer.gameObject.SetActive(false);
		// A wrong choice slides both boxes off to x=±14, then scales the case-fail panel in from
		// zero.
		Box1.DOMoveX(-14f,0.5f);
		Box2.DOMoveX(14f,0.5f);
		yield return new WaitForSeconds(0.5f);
		caseFailParent.gameObject.SetActive(true);
		caseFailParent.localScale=Vector3.zero;
		caseFailParent.DOScale(Vector3.one,0.5f);
		
	}
	IEnumerator WinAnimation()
	{
		yield return new WaitForSeconds(0.2f);
		blankObject.transform.DOScale(Vector3.zero,0.5f);
		yield return new WaitForSeconds(0.5f);
		Box1.DOMoveX(2.5f,0.5f);
		yield return new WaitForSeconds(0.5f);
		jail.DOMove(new Vector3(2.5f,0,-5),0.5f);
		// Restores full effect volume before the jail sound, since MainScript's scene loads set it
		// to 0.35.
		SoundManager.instanse.Sfx.volume=1f;
		yield return new WaitForSeconds(0.45f);
		SoundManager.instanse.PlayOtherSound(SoundClips.instanse.jailSound);
		// Random.Range with int arguments excludes the upper bound, so it returns 0 or 1 and each
		// character move plays about half the time.
		if(Random.Range(0,2)==1)
			tranChar1.DOMoveY(0,0.5f);
		else
			tranChar2.DOMoveX(-3.75f,0.5f);
		Debug.Log("Level Complited");
		yield return new WaitForSeconds(2);
		LevelCompliteUi.SetActive(true);
		
	}
	
	public void RateUs()
	{
		string rateUrl = "market://details?id=com.elvevia.christmascrimeinvestigation";
		string message = "If you enjoy Criminal Investigation Agent, please take a moment to rate it. Thanks for your support!";
		SoundManager.instanse.PlayButtonSound(SoundClips.instanse.buttonClick2);
		Debug.Log("please Rate US");
		
		AndroidRateUsPopUp.Create("Rate Us", message, rateUrl);
		
	}
	
	IEnumerator Reposition()
	{	
		isInputOn=false;
		// The released paper slides back to the slot with the matching name, with input off during
		// the 0.2 s move.
		if(dragObj!=null)
		for(int i=0;i<posObjects.Length;i++)
		{
			if(dragObject[i].name.Equals(dragObj.name))
			{
				dragObject[i].DOMove(posObjects[i].position,0.2f);
				yield return new WaitForSeconds(0.2f);
			}

		}isInputOn=true;
		dragObj=null;
	}
	
	public void RetertButton()
	{
		// These load right after the interstitial call, with no click sound or delay.
		AdMobScript._instanse.ShowIntertitsal();
		Application.LoadLevel(Application.loadedLevel);	
	}
	public void LevelButton()
	{
		
		AdMobScript._instanse.ShowIntertitsal();
		
		Application.LoadLevel("LevelScreen1");	
	}
	
	
}
