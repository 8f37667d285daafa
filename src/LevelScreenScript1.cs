/*
 * Runs the level-select screen, where level cards under LevelParent sit 8 units apart and scroll
 * one card at a time with the Next and Previous buttons. The centred card is scaled to 1.5, fully
 * opaque and clickable, and a card moved off centre goes back to scale 1, half alpha and no
 * collider. ButtonManager tweens the parent and dims the button at either end, and isInputOn
 * blocks new moves until the tween ends. Picking a card stores its index in the static LastLevel,
 * which Start reads to recentre the row when this scene loads again.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class LevelScreenScript1 : MonoBehaviour {
	public int BuntchNumber;
	public float LevelMoveSpeed=0.3f;
	public GameObject[] Levels;
	public int currntLevel;
	public Transform LevelParent;
	Color lessAlphaColor=new Color(1,1,1,0.5f);
	Color OriginalColor=new Color(1,1,1,1);
	private bool isInputOn;
	/// <summary>
	/// Static, so it keeps its value across scene loads; LevelSelect writes the centred card here
	/// before leaving, and Start rebuilds the row around it.
	/// </summary>
	public static int LastLevel=0;
	public GameObject NextButton1;
	public GameObject PrvButton1;
	
	void Start () {
		isInputOn=true;
		Levels[LastLevel].transform.localScale=new Vector3(1.5f,1.5f,1);
		Levels[LastLevel].GetComponent<Collider>().enabled=true;
		Levels[LastLevel].GetComponent<SpriteRenderer>().color=OriginalColor;
		currntLevel=LastLevel;
		// The parent shifts -8 per card to bring card LastLevel to x=0; for LastLevel=3 the parent
		// starts at x=-24.
		LevelParent.position=new Vector3(LastLevel*-8,0,0);
		
		if(currntLevel==0)	
		{
			PrvButton1.GetComponent<SpriteRenderer>().color=lessAlphaColor;
			PrvButton1.GetComponent<Collider>().enabled=false;
			Debug.Log("next dissable");
		}
		if(currntLevel==Levels.Length-1)	
		{
			NextButton1.GetComponent<SpriteRenderer>().color=lessAlphaColor;
			NextButton1.GetComponent<Collider>().enabled=false;
			Debug.Log("next dissable");
		}
	}
	void Update()
	{
		// On Android the back button arrives as Escape, so it returns to the home scene.
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("HomeScreen");
		}
	}
	public void LevelSelect(int LevelNumber)
	{
		LastLevel=currntLevel;
		// Card i's button passes i+1 and level scenes start at build index 3, so card 0 loads scene 3.
		StartCoroutine(GoToLevel(LevelNumber+2));
	}
	public void NextButton()
	{
		if(isInputOn)
			StartCoroutine(ButtonManager(1));
	}
	public void PrvButton()
	{
		if(isInputOn)
			StartCoroutine(ButtonManager(2));
	}
	/// <summary>
	/// index 1 steps forward, index 2 steps back. isInputOn stays false until the tween settles, so
	/// repeated taps can't start overlapping moves.
	/// </summary>
	IEnumerator ButtonManager(int index)
	{
		isInputOn=false;
		SoundManager.instanse.PlayButtonSound(SoundClips.instanse.buttonClick2);
		if(index==1)
		{
			// Checked before currntLevel is incremented, so Length-2 means this move lands on the
			// last card: with 5 cards, moving from 3 to 4 dims Next.
			if(currntLevel==Levels.Length-2)	
			{
				NextButton1.GetComponent<SpriteRenderer>().color=lessAlphaColor;
				NextButton1.GetComponent<Collider>().enabled=false;
				Debug.Log("next dissable");
			}
			else
			{
				NextButton1.GetComponent<SpriteRenderer>().color=OriginalColor;
				NextButton1.GetComponent<Collider>().enabled=true;
			}
			
			PrvButton1.GetComponent<SpriteRenderer>().color=OriginalColor;
			PrvButton1.GetComponent<Collider>().enabled=true;
			
			if(currntLevel<Levels.Length-1)
			{
				Levels[currntLevel].transform.DOScale(Vector3.one, LevelMoveSpeed);
				Levels[currntLevel].GetComponent<Collider>().enabled=false;
				Levels[currntLevel].GetComponent<SpriteRenderer>().color=lessAlphaColor;
				// Offset is taken from the current position, so the parent must be at rest (isInputOn
				// guards this) or the spacing drifts.
				LevelParent.DOMoveX((LevelParent.position.x-8f), LevelMoveSpeed);
				currntLevel=currntLevel+1;
				Levels[currntLevel].transform.DOScale(new Vector3(1.5f,1.5f,1), LevelMoveSpeed);
				Levels[currntLevel].GetComponent<SpriteRenderer>().color=OriginalColor;
				// The new card's collider stays off for the tween time plus 0.1 s, so it can't be
				// picked while still sliding in.
				yield return new WaitForSeconds(LevelMoveSpeed+0.1f);
				Levels[currntLevel].GetComponent<Collider>().enabled=true;
			}
			
		}
		if(index==2)
		{
			
			// Also tested before the decrement: being on card 1 means the move lands on card 0, so
			// Previous is dimmed.
			if(currntLevel==1)	{
				PrvButton1.GetComponent<SpriteRenderer>().color=lessAlphaColor;
				PrvButton1.GetComponent<Collider>().enabled=false;
				Debug.Log("next dissable");
			}
			else
			{
				PrvButton1.GetComponent<SpriteRenderer>().color=OriginalColor;
				PrvButton1.GetComponent<Collider>().enabled=true;
			}
			
			NextButton1.GetComponent<SpriteRenderer>().color=OriginalColor;
			NextButton1.GetComponent<Collider>().enabled=true;
			
			if(currntLevel>0)
			{
				Levels[currntLevel].transform.DOScale(Vector3.one, LevelMoveSpeed);
				Levels[currntLevel].GetComponent<SpriteRenderer>().color=lessAlphaColor;
				Levels[currntLevel].GetComponent<Collider>().enabled=false;
				LevelParent.DOMoveX((LevelParent.position.x+8f), LevelMoveSpeed);
				currntLevel=currntLevel-1;
				Levels[currntLevel].transform.DOScale(new Vector3(1.5f,1.5f,1), 0.5f);
				Levels[currntLevel].GetComponent<SpriteRenderer>().color=OriginalColor;
				
				yield return new WaitForSeconds(LevelMoveSpeed+0.1f);
				Levels[currntLevel].GetComponent<Collider>().enabled=true;
			}
		}
		// Reached after either branch, including when the range guard skipped the move, in which
		// case input comes back with no wait.
		isInputOn=true;
	}
	public void HomeButton()
	{
		
		StartCoroutine(GoToLevel(1));
		
	}
	/// <summary>
	/// The interstitial call comes before the isInputOn check, so it runs even when a load is already
	/// pending.
	/// </summary>
	IEnumerator GoToLevel(int index)
	{
		AdMobScript._instanse.ShowIntertitsal();
		if(isInputOn) {
			isInputOn=false;
			SoundManager.instanse.PlayButtonSound(SoundClips.instanse.buttonClick2);
			// The 0.5 s wait lets the click sound start before the scene changes.
			yield return new WaitForSeconds(0.5f);
			isInputOn=true;
			Application.LoadLevel(index);
		}
		yield return new WaitForSeconds(0);
	}
}
