/*
 * Runs a hidden-object stage in which the player taps scene objects to find two batches of five,
 * matched by name, while panel icons show the current batch and fade as each is found. A countdown
 * drawn from timer1 opens the case-fail dialog if it reaches zero first. After ten finds
 * ObjectAnimation slides the panel away, switches on the suspect stage and stops this script's
 * input. Hints mark a remaining object with a particle, and the buttons load scenes after a click
 * sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class MainScript : MonoBehaviour {
	public ParticleSystem ClickParticle;
	public ParticleSystem HintPArticle;
	public List<string> ObjectToFind;
	public List<GameObject> ListOfObject;
	public GameObject[] panelObjects;
	public GameObject[] panelObjectPos;
	int objectCounter;
	public Transform PosXForPanel;
	public Transform panelBg;
	public float timer=60;
	public TextMesh TimerText;
	float timer1=1.22f;
	public GameObject BlackBg;
	public GameObject script;
	public TextMesh HintText;
	int hint=2;
	public Image image1;
	
	string url="https://play.google.com/store/apps/details?id=com.elvevia.christmascrimeinvestigation	";
	public TextMesh Timer;
	int time; 
	public GameObject caseFailDialog;
	public GameObject BgPanel;
	bool isGameOver;
	
	RaycastHit hit;
	Ray ray;
	string hitObjectName;
	void Start () {
		// These lookups by name overwrite any inspector references, so objects with these exact
		// names must exist in the scene.
		Timer=GameObject.Find("Timernew").GetComponent<TextMesh>();
		HintText=GameObject.Find("Hint1").GetComponent<TextMesh>();
		panelBg=GameObject.Find("panel").transform;
		ClickParticle=GameObject.Find("ParticleComplite").GetComponent<ParticleSystem>();
		HintPArticle=GameObject.Find("HintPArticle").GetComponent<ParticleSystem>();
		HintText.text="Hint\n \n "+hint;
		// Seeds the targets with the first five objects, so both lists need at least five entries.
		for (int i = 0; i < 5; i++)
		{
			ObjectToFind[i]=ListOfObject[i].name;
			
		}
		StartCoroutine(ObjectAnimation(1));
	}
	
	// Update is called once per frame
	bool isEffectOn;
	void Update () {
		
		if(!isGameOver)
			timer1 -= 0.00833333333f * Time.deltaTime;
		time = Mathf.FloorToInt(timer1 * 100);
		Timer.text="Time "+"\n \n"+time;
		
		// Each displayed unit lasts about 1.2 s, so isEffectOn keeps the red tint and pulse from
		// being set again on later frames.
		if(time==5 && !isEffectOn)
		{
			isEffectOn=true;
			Timer.GetComponent<ScalingScaleOut>().enabled=true;
			Timer.color=Color.red;
		}
		if(time == 0 && !isGameOver)
		{
			isGameOver =true;
			CaseFailMEthod();
		}
		if (isGameOver) {
			return;
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				hitObjectName=hit.collider.name;
				Debug.Log("Hit ");
				for (int i = 0; i < 5; i++)
				{
					// Only the current batch's five names match; the found object is deactivated,
					// so it can't be hit again and hints skip it.
					if(hitObjectName.Equals(ObjectToFind[i]))
					{
						hit.collider.gameObject.SetActive(false);
						ObjectClickAnimation(hit.collider.gameObject);
					}
					
					
				}
			}
			else
			{
				Handheld.Vibrate();
			}
		}
		timer=timer-Time.deltaTime;
	}
	void ObjectClickAnimation(GameObject Hit)
	{
		ClickParticle.Stop();
		SoundManager.instanse.PlayButtonSound(SoundClips.instanse.FindObject3);
		ClickParticle.gameObject.SetActive(false);
		// Stopping, deactivating, moving and reactivating the particle makes it replay from the
		// start at the found object.
		ClickParticle.transform.position=	Hit.transform.position+new Vector3(0,-0.5f,-1);
		ClickParticle.gameObject.SetActive(true);
		ClickParticle.Play();
		objectCounter++;
		for (int i = 0; i < panelObjects.Length; i++) {
			if(panelObjects[i].name.Equals( Hit.name))
			{
				Debug.Log("Index Find");
				panelObjects[i].GetComponent<Renderer>().material.color=new Color(1,1,1,0.5f);
			}
			
		}
		if(objectCounter==5)
		{
			StartCoroutine(ObjectAnimation(2));
			// After the fifth find the target slots are refilled from the second batch;
			// ListOfObject[7], for example, goes into slot 2.
			for (int i = 5; i < ListOfObject.Count; i++)
			{
				ObjectToFind[i-5]=ListOfObject[i].name;
			}
		}
		if(objectCounter==10)
		{
			StartCoroutine(ObjectAnimation(3));
		}
	}
	IEnumerator ObjectAnimation(int index)
	{
		yield return new WaitForSeconds(0.05f);

		if(index==1)
		{
			Debug.Log("First Anmation");
			yield return new WaitForSeconds(0.5f);
			yield return new WaitForSeconds(0.1f);
			for (int i = 0; i < 5; i++)
			{
				
				panelObjects[i].SetActive(true);
				yield return new WaitForSeconds(0.1f);
				
				
				
				
			}
			yield return new WaitForSeconds(0.2f);
			// The shrink below reads localScale after the 0.3 s wait, when this 0.2 s grow has
			// finished, so each icon ends at its starting scale.
			for(int i=0;i<5;i++)
				panelObjects[i].transform.DOScale(panelObjects[i].transform.localScale+new Vector3(0.3f,0.3f,0.3f),0.2f);
			
			yield return new WaitForSeconds(0.3f);
			for(int i=0;i<5;i++)
				panelObjects[i].transform.DOScale(panelObjects[i].transform.localScale-new Vector3(0.3f,0.3f,0.3f),0.2f);
			
		}else if(index ==2)
		{	
			
			Debug.Log("secound Anmation");
			
			yield return new WaitForSeconds(0.1f);
			for(int i=0;i<5;i++)
			{
				panelObjects[i].transform.DOScale(Vector3.zero,0.2f);
				yield return new WaitForSeconds(0.1f);	
			}
			yield return new WaitForSeconds(0.5f);
			// The first batch's icons have shrunk to zero one by one; icons 5 to 9 now appear with
			// the same pop.
			for (int i = 5; i < 10; i++)
			{
				panelObjects[i].SetActive(true);
				yield return new WaitForSeconds(0.1f);		
				
			}
			yield return new WaitForSeconds(0.2f);
			for(int i=5;i<10;i++)
				panelObjects[i].transform.DOScale(panelObjects[i].transform.localScale+new Vector3(0.3f,0.3f,0.3f),0.2f);
			
			yield return new WaitForSeconds(0.3f);
			for(int i=5;i<10;i++)
				panelObjects[i].transform.DOScale(panelObjects[i].transform.localScale-new Vector3(0.3f,0.3f,0.3f),0.2f);
			
		}else if(index==3)
		{
			yield return new WaitForSeconds(0.4f);
			for(int i=5;i<10;i++)
			{
				panelObjects[i].transform.DOScale(Vector3.zero,0.2f);
				yield return new WaitForSeconds(0.1f);	
			}
			yield return new WaitForSeconds(0.2f);
			panelBg.DOMoveY(-6f,0.1f);
			yield return new WaitForSeconds(0.1f);
			
			BlackBg.SetActive(true);
			script.SetActive(true);
			
			// Freezes MainScript input and the timer once the suspect stage takes over.
			isGameOver=true;
		}
		
		yield return new WaitForSeconds(0.1f);
		
	}
	
	public void RetertButton()
	{
		StartCoroutine(GoToLevel(Application.loadedLevel));	
	}
	public void LevelButton()
	{
		StartCoroutine(GoToLevel(2));	
	}
	public void NextLevelButton()
	{
		StartCoroutine(GoToLevel(Application.loadedLevel+1));	
	}
	
	public void ButtonHint()
	{
		Debug.Log("Hint :");
		if(hint==0)
		{
			Debug.Log("Please Check Hint IS Zero");
			return;
		}
		SoundManager.instanse.PlayButtonSound(SoundClips.instanse.FindObject1);
		// Found objects are deactivated, so the first active entry in ListOfObject is one still to
		// find.
		for (int i = 0; i < ListOfObject.Count; i++)
		{
			if(ListOfObject[i].activeSelf)
			{
				HintPArticle.Stop();
				HintPArticle.gameObject.SetActive(false);
				HintPArticle.transform.position=	ListOfObject[i].transform.position+new Vector3(0,0,-1);
				HintPArticle.gameObject.SetActive(true);
				HintPArticle.Play();
				
				
				break;
			}
		}
		hint--;
		HintText.text="Hint\n \n "+hint;
		
	}
	public void CaseFailMEthod()
	{
		AdMobScript._instanse.ShowIntertitsal();
		
		BgPanel.SetActive(true);
		caseFailDialog.SetActive(true);
	}
	
	IEnumerator GoToLevel(int index)
	{
		Debug.Log("Level index "+index);
		// Effect volume drops to 0.35 here; Script1's win sequence sets it back to 1.
		SoundManager.instanse.Sfx.volume=0.35f;
		SoundManager.instanse.PlayButtonSound(SoundClips.instanse.buttonClick3);
		yield return new WaitForSeconds(0.5f);
		
		Application.LoadLevel(index);	
	}
	public void ShareButton()
	{
		AndroidSocialGate.StartShareIntent("Share it With Your Frinds", "Let's Solve  The Christmas Criminal Case  \n"+url+"#ElveVia  #Christmas #ChristmasCriminalCase  #ChristmasCrimeInvestigation",string.Empty);
		SoundManager.instanse.PlayButtonSound(SoundClips.instanse.buttonClick2);
		Debug.Log("share");
	}
	
	/// <summary>
	/// Shows an interstitial every 40 s for as long as the coroutine runs.
	/// </summary>
	IEnumerator ShowAds()
	{
		while(true)
		{
			yield return new WaitForSeconds(40f);
			AdMobScript._instanse.ShowIntertitsal();
		}
	}
}
