/*
 * Runs one customer who sits in a seat placeholder. basicStart reads the seat number from the
 * parent's name, finds the related scene objects, draws divider lines on the life bar and starts a
 * drop-in fade. After life is lowered, lifeDown or lifeDownMain call checkFlyingSushi, which
 * rescales the bar and either shows a complaint bubble or, once life reaches zero, pays out points
 * and starts the rise and fade sequence. After the fade, unless the game is over, a replacement is
 * spawned and the configured ability runs. basicStart must run before the other methods, since it
 * resolves the renderers and references they use.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; // Required when Using UI elements.

public class NormalCustomerClass : MonoBehaviour {

	public string id;
	public float level;

	/// <summary>
	/// Starting life and the denominator of every bar fraction; it also sets how many divider lines
	/// setLifeLayerLines draws.
	/// </summary>
	public float maxLife;
	public float life;
	public int pointValue;

	public string cust_Display_Name;
	public string textureFileName;
	/// <summary>
	/// Appended to "CustomerMouths/m00" to build the mouth sprite's resource path in changeSprite.
	/// </summary>
	public string hasMouth;

	/// <summary>
	/// Picks both the icon in changeSprite and the action in executeAbility; numOfAbility is its
	/// strength: moves subtracted, coins paid, or orbs sent.
	/// </summary>
	public AbilityConfigId abilityConfigId;
	public int numOfAbility;

	[HideInInspector]
	public float lifeDisp;

	/// <summary>
	/// Animated separately from lifeDisp, by lifeDownAnim, to drive the buffer bar.
	/// </summary>
	public float lifeDispBuff;

	public GameObject remainingLifeIndicator;
	public GameObject remainingLifeBufferIndicator;
	public GameObject maxIndicator;
	public GameObject lifeLayer;
	public GameObject lifeLayerSplit;


	/// <summary>
	/// Guard so the payout and leave sequence in checkFlyingSushi run once per customer.
	/// </summary>
	public bool leftTheSeat;

	//Customer Animation data
	public float moveOutSeatDist = 5.0f;


	// Seat data
	string currentPlaceHolderName;
	/// <summary>
	/// Seat index 0 to 3; the next seat wraps from 3 back to 0.
	/// </summary>
	int placeHolderNum;
	int nextPlaceHolderNum;

	GameObject currentPlaceHolder;
	GameObject nextPlaceHolder;

	GameObject jsfGameManager;


	//Animation Stuff
	float initialY;
	/// <summary>
	/// The coroutines declare their own local fadeValue, so they never change this field.
	/// </summary>
	public float fadeValue = 1f;
	/// <summary>
	/// Start of the drop-in, 2.5 units above the seat; startAnimation slides back down from here.
	/// </summary>
	Vector3 comeInPosition;

	/// <summary>
	/// Lets lifeDownMain trigger checkFlyingSushi only the first time lifeDisp reaches zero.
	/// </summary>
	customerFullState cFS;

	enum customerFullState {
		Full,
		NotFull
	}

	int numAbilityIter;

	JSFGameManager gm { get { return JSFUtils.gm; } }
	public int pendingDamage;

	/// <summary>
	/// Great-grandparent of this object; it holds the GamePlaySceneManager that pays coins and
	/// spawns replacements.
	/// </summary>
	public GameObject GPSManager;

	[HideInInspector]
	public SpriteRenderer targetSpriteRenderer;
	[HideInInspector]
	public SpriteRenderer targetMouthSpriteRenderer;

	// Use this for initialization
	public virtual void Start () {
	
	}

	public virtual void basicStart () {

		pendingDamage = 0;

		cFS = customerFullState.NotFull;
		initialY = gameObject.transform.position.y;
		currentPlaceHolderName = gameObject.transform.parent.gameObject.name;

		string substrStr; 
		// The last character of the parent's name gives the seat, so "cPlaceHolder2" gives 2. Any
		// character other than 0 to 2 gives 3, and an empty name makes Substring throw.
		substrStr = currentPlaceHolderName.Substring(currentPlaceHolderName.Length-1);

		if (substrStr == "0") {
			placeHolderNum = 0;
		} else if (substrStr == "1") {
			placeHolderNum = 1;
		} else if (substrStr == "2") {
			placeHolderNum = 2;
		} else {
			placeHolderNum = 3;
		}

		// Seat 3 gives 4, which wraps to 0 below.
		nextPlaceHolderNum = placeHolderNum + 1;

		if (nextPlaceHolderNum == 4) {
			nextPlaceHolderNum = 0;
		}

		fadeValue = 1f;

		targetSpriteRenderer = gameObject.transform.FindChild ("CharSprite").transform.GetComponent<SpriteRenderer> ();
		targetMouthSpriteRenderer = gameObject.transform.parent.transform.FindChild ("mouthPos").transform.GetComponent<SpriteRenderer> ();

		// Both display values start equal to full life, so both bars start full.
		life = maxLife;
		lifeDispBuff = lifeDisp = life;

		GPSManager = gameObject.transform.parent.transform.parent.transform.parent.gameObject;


		currentPlaceHolder = gameObject.transform.parent.gameObject;

		// The next seat is found as the sibling "cPlaceHolder" plus its number. If it is missing,
		// FindChild returns null and .gameObject throws.
		nextPlaceHolder = gameObject.transform.parent.gameObject.transform.parent.FindChild ("cPlaceHolder" + (nextPlaceHolderNum.ToString ())).gameObject;
		jsfGameManager = gameObject.transform.parent.gameObject.transform.parent.FindChild ("GameManagerPanel").gameObject;


		// Half transparent until startAnimation takes over the alpha.
		targetMouthSpriteRenderer.color = new Color (1f, 1f, 1f, 0.5f);		
		targetSpriteRenderer.color = new Color (1f, 1f, 1f, 0.5f);


		comeInPosition = new Vector3 (transform.position.x, transform.position.y+2.5f, transform.position.z);
		transform.position = comeInPosition;
		// The life bar stays hidden until the drop-in finishes.
		transform.FindChild ("Life").gameObject.SetActive (false);

		StartCoroutine (startAnimation ());

		leftTheSeat = false;

		setLifeLayerLines ();

		// A greeting is shown only when no bubble is already open, the object is active and play
		// is not paused.
		if(!transform.GetComponentInParent<targetScript>().dialogueBox.activeSelf
			&& gameObject.activeSelf && !gm.isPauseGame){
			StartCoroutine (startSeatInDialogue ());
		}
	}

	/// <summary>
	/// Fills the shared bubble with a random greeting and shows it for one second. The other two
	/// dialogue coroutines differ only in which RandomizeDialogue list they draw from.
	/// </summary>
	public IEnumerator startSeatInDialogue(){		
		if (transform.GetComponentInParent<targetScript> ().dialogueBox != null) {	
			transform.GetComponentInParent<targetScript> ().dialogueBox.transform.Find ("Dialogue/Text").GetComponent<RandomizeDialogue> ().randomizeSeatText ();
			transform.GetComponentInParent<targetScript> ().dialogueBox.SetActive (true);
			yield return new WaitForSeconds (1f);
			transform.GetComponentInParent<targetScript> ().dialogueBox.SetActive (false);	
		}		
	}

	public IEnumerator startLifeDownDialogue(){		
		if (transform.GetComponentInParent<targetScript> ().dialogueBox != null) {	
			transform.GetComponentInParent<targetScript> ().dialogueBox.transform.Find ("Dialogue/Text").GetComponent<RandomizeDialogue> ().randomizeText ();
			transform.GetComponentInParent<targetScript> ().dialogueBox.SetActive (true);
			yield return new WaitForSeconds (1f);
			transform.GetComponentInParent<targetScript> ().dialogueBox.SetActive (false);	
		}		
	}

	public IEnumerator startLeaveSeatDialogue(){		
		if (transform.GetComponentInParent<targetScript> ().dialogueBox != null) {	
			transform.GetComponentInParent<targetScript> ().dialogueBox.transform.Find ("Dialogue/Text").GetComponent<RandomizeDialogue> ().randomizeLeaveSeatText ();
			transform.GetComponentInParent<targetScript> ().dialogueBox.SetActive (true);
			yield return new WaitForSeconds (1f);
			transform.GetComponentInParent<targetScript> ().dialogueBox.SetActive (false);	
		}		
	}

	/// <summary>
	/// Places one divider per whole unit of life after the first, across a bar spanning x = -5 to
	/// 5. For maxLife 4, i = 1, 2, 3 gives x = -2.5, 0 and 2.5.
	/// </summary>
	void setLifeLayerLines(){
		for(float i =0; i < maxLife; i++){
			if(i>0){
				GameObject newLifeLayer;
				newLifeLayer =  GameObject.Instantiate(lifeLayerSplit);
				newLifeLayer.transform.SetParent(lifeLayer.transform,false);

				Vector3 orig = newLifeLayer.transform.localPosition;
				orig.x = ((i/maxLife) * 10)-5;
				newLifeLayer.transform.localPosition= orig;
			}
		}
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Lowers the sprite 0.1 per step for about 25 steps until it is 2.5 below the start. Alpha is
	/// 1 minus the remaining distance divided by 2.5, so after 10 steps the fade is 1.5 / 2.5 = 0.6
	/// and the alpha is 0.4.
	/// </summary>
	public virtual IEnumerator startAnimation(){

		float toMoveDist = comeInPosition.y;

		while (toMoveDist > (comeInPosition.y - 2.5f) ) {
			toMoveDist -= 0.1f;
			transform.position = new Vector3 (comeInPosition.x, toMoveDist, comeInPosition.z);

			float fadeValue = (toMoveDist - (comeInPosition.y - 2.5f))/ 2.5f;
			if (fadeValue < 0f) {
				fadeValue = 0f;
			}
				
			targetSpriteRenderer.color = new Color (1f, 1f, 1f, 1f - 0.01f * (fadeValue * 100));		
			targetMouthSpriteRenderer.color = new Color (1f, 1f, 1f, 1f - 0.01f * (fadeValue * 100));

			// This tiny wait resumes about once per frame, so each step is one frame.
			yield return new WaitForSeconds (0.0001f);
		}

		transform.FindChild ("Life").gameObject.SetActive (true);


	}

	/// <summary>
	/// Skipped when the object is inactive or the game is paused, so no coroutine is started on an
	/// inactive object.
	/// </summary>
	public virtual void lifeDown () {

		if(gameObject.activeSelf && !gm.isPauseGame){
			StartCoroutine (checkFlyingSushi());

		}
	}

	/// <summary>
	/// Steps lifeDisp down by 5 until it is at or below life, all within one call with no yield.
	/// The bar shows the fraction lost: with maxLife 20, life 12 and lifeDisp 20, lifeDisp goes 15,
	/// then 10, giving a scale of (20 - 10) / 20 = 0.5.
	/// </summary>
	public virtual void lifeDownMain () {
		
		while (lifeDisp > life) {
			lifeDisp -= 5f;

			float xLifeFactorAnim = (maxLife - lifeDisp) / maxLife;

			if (xLifeFactorAnim < 0) {
				xLifeFactorAnim = 0;
			}

			remainingLifeIndicator.transform.localScale = new Vector3 (xLifeFactorAnim * 1f, remainingLifeIndicator.transform.localScale.y, remainingLifeIndicator.transform.localScale.z);


			if (lifeDisp <= 0) {
				
				if (cFS == customerFullState.NotFull) {
					cFS = customerFullState.Full;		

					StartCoroutine (checkFlyingSushi ());
				}
				break;
			}
		}	

	}

	/// <summary>
	/// At life at or below zero, the first call hides the max marker, plays the cash sound, pays
	/// pointValue through the scene manager, empties the bar and starts the leave dialogue and
	/// rise. With positive life, it sets the bar to the fraction eaten and may show a complaint.
	/// </summary>
	public virtual IEnumerator checkFlyingSushi() {

		if (life <= 0) {

			if (!leftTheSeat) {
				leftTheSeat = true;

				maxIndicator.gameObject.SetActive (false);

				AudioManager.Instance.PlaySfx ("cash", false);
				GPSManager.gameObject.GetComponent<GamePlaySceneManager> ().coinsStartSpawn (pointValue, gameObject);
				GPSManager.transform.GetComponent<GamePlaySceneManager> ().customerFull (pointValue, gameObject);

				remainingLifeIndicator.transform.localScale = new Vector3 (0f, remainingLifeIndicator.transform.localScale.y, remainingLifeIndicator.transform.localScale.z);					

				// Cancels running drop-in, bar and dialogue coroutines before the leave sequence
				// starts.
				StopAllCoroutines ();

				if (gameObject.activeSelf && !gm.isPauseGame) {
					StartCoroutine (startLeaveSeatDialogue ());
				}				
				StartCoroutine (leaveSeatAnimation(0.0001f));

			}

		} else if (life > 0) {

			// For example, maxLife 20 and life 15 give a scale of 0.25.
			float xLifeFactorAnim = (maxLife - life) / maxLife;

			remainingLifeIndicator.transform.localScale = new Vector3 (xLifeFactorAnim * 1f, remainingLifeIndicator.transform.localScale.y, remainingLifeIndicator.transform.localScale.z);
				
			if (!transform.GetComponentInParent<targetScript>().dialogueBox.activeSelf
				&& gameObject.activeSelf && !gm.isPauseGame){
				StartCoroutine (startLifeDownDialogue ());
			}
		}
		yield return null;
	}

	/// <summary>
	/// Unlike the main bar, this bar shows the fraction left, stepping 5 per frame. With maxLife 20
	/// and life 12 it goes 15 (0.75), then 10 (0.5), and stops.
	/// </summary>
	public virtual IEnumerator lifeDownAnim () {
		while (lifeDispBuff > life) {
			lifeDispBuff -= 5f;

			float xLifeFactorAnim = (lifeDispBuff) / maxLife;

			if (xLifeFactorAnim < 0) {
				xLifeFactorAnim = 0;
			}
				
			remainingLifeBufferIndicator.transform.localScale = new Vector3 (xLifeFactorAnim * 1f, 1, 1);

			yield return new WaitForSeconds (0.00001f);

			if (lifeDispBuff <= 0) {
				break;
			}
		}

	}

	/// <summary>
	/// Starts at the recorded seat height and rises 0.2 per step until moveOutSeatDist above it,
	/// about 26 steps at the default of 5. It then chains into the fade.
	/// </summary>
	public virtual IEnumerator leaveSeatAnimation (float speed) {

		float counterDist = initialY;
		while (counterDist <= (initialY + moveOutSeatDist)) {
			gameObject.transform.position = new Vector3 (gameObject.transform.position.x, counterDist, gameObject.transform.position.z);
			counterDist += 0.2f;
            yield return new WaitForSeconds(speed);
        }

		StartCoroutine (leaveSeatFade (0.001f));
	}

	/// <summary>
	/// Fades the alpha from 1 in steps of 0.02, about 50 steps. It then closes the seat's bubble,
	/// records the texture as a customer who left, and spawns a replacement. The replacement is
	/// spawned before the ability runs, and both are skipped once the game is over.
	/// </summary>
	public virtual IEnumerator leaveSeatFade (float speed) {
		float fadeValue = 1f;
		while (fadeValue >= 0) {
			targetSpriteRenderer.color = new Color (1f, 1f, 1f, fadeValue);
			targetMouthSpriteRenderer.color = new Color (1f, 1f, 1f, fadeValue);
			yield return new WaitForSeconds (speed);
			fadeValue -= 0.02f;
		}

		currentPlaceHolder.gameObject.transform.FindChild("Damage").transform.GetComponent<DamageScript>().disableDialogueBox();

		GPSManager.gameObject.GetComponent<GamePlaySceneManager> ().customersLeftImages.Add (textureFileName);

		if (!gm.GetComponent<JSFWinningConditions>().isGameOver) {
			GPSManager.gameObject.GetComponent<GamePlaySceneManager> ().immediate_Spawn_After_Destroy (gameObject);

		} else {
			leftTheSeat = true;
			transform.FindChild ("skillDisplay").gameObject.SetActive(false);

		}

		if (!gm.GetComponent<JSFWinningConditions> ().isGameOver) {
			executeAbility ();
		}
	}

	/// <summary>
	/// Loads the body, mouth and ability icon by resource name. Any ability not listed hides the
	/// icon.
	/// </summary>
	public virtual void changeSprite () {
		transform.FindChild ("CharSprite").transform.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite>(textureFileName);
		transform.FindChild ("mouthPos").transform.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite>("CustomerMouths/m00" + hasMouth);

		transform.FindChild ("skillDisplay").gameObject.SetActive (true);

		switch (abilityConfigId) {
		case AbilityConfigId.Move:
			transform.FindChild ("skillDisplay").transform.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("SushiPowerUps/extramove");
			break;
		case AbilityConfigId.VerBomb:
			transform.FindChild ("skillDisplay").transform.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("SushiPowerUps/verBomb");

			break;
		case AbilityConfigId.HorBomb:
			transform.FindChild ("skillDisplay").transform.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("SushiPowerUps/horBomb");

			break;
		case AbilityConfigId.WildCard:
			transform.FindChild ("skillDisplay").transform.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("SushiPowerUps/WildCard");
			break;
		case AbilityConfigId.BonusCoin:
			transform.FindChild ("skillDisplay").transform.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("SushiPowerUps/DetailCoin");

			break;
		case AbilityConfigId.ColorBomb:
			transform.FindChild ("skillDisplay").transform.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("SushiPowerUps/ColorBomb");

			break;
		case AbilityConfigId.AreaBomb:
			transform.FindChild ("skillDisplay").transform.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("SushiPowerUps/AreaBomb");
			break;
		default:
			transform.FindChild ("skillDisplay").gameObject.SetActive (false);
			break;
		}
	}

	/// <summary>
	/// Any ability value not listed does nothing.
	/// </summary>
	public virtual void executeAbility () {
		switch (abilityConfigId) {
		case AbilityConfigId.Move:
			moveAbility ();
			break;
		case AbilityConfigId.VerBomb:
			verBombAbility ();
			break;
		case AbilityConfigId.HorBomb:
			horBombAbility ();
			break;
		case AbilityConfigId.WildCard:
			wildCardAbility ();
			break;
		case AbilityConfigId.BonusCoin:
			coinAbility ();
			break;
		case AbilityConfigId.ColorBomb:
			colorBombAbility ();
			break;
		case AbilityConfigId.AreaBomb:
			areaBombAbility ();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Reduces the shared move counter by numOfAbility.
	/// </summary>
	public virtual void moveAbility () {
		
		gm.moves -= numOfAbility;



	}
	/// <summary>
	/// Reuses the payout path, with numOfAbility in place of pointValue.
	/// </summary>
	public virtual void coinAbility () {
		
		GPSManager.gameObject.GetComponent<GamePlaySceneManager> ().coinsStartSpawn (numOfAbility, gameObject);
		GPSManager.transform.GetComponent<GamePlaySceneManager> ().customerFull (numOfAbility, gameObject);




	}
	/// <summary>
	/// Sends numOfAbility orbs, each to a random board cell, redrawing until the cell's piece is
	/// not special. That loop ends only when a non-special cell turns up. The four methods below
	/// follow the same pattern and differ only in the piece definition they pass.
	/// </summary>
	public virtual void verBombAbility () {

		GameObject piecesManager = transform.parent.parent.Find ("GameManagerPanel/PiecesManager").gameObject;

		for (int i = 0; i < numOfAbility; i++) {
			JSFBoard selected = gm.gameObject.GetComponent <JSFWinningConditions> ().getRandomBoard ();
			while (selected.pd.isSpecial) {
				selected = gm.gameObject.GetComponent <JSFWinningConditions> ().getRandomBoard ();
			}
			setPowerOrb (selected, piecesManager.GetComponent<JSFVerticalPiece>());

		}
	}


	public virtual void horBombAbility () {

		GameObject piecesManager = transform.parent.parent.Find ("GameManagerPanel/PiecesManager").gameObject;
		for (int i = 0; i < numOfAbility; i++) {
			JSFBoard selected = gm.gameObject.GetComponent <JSFWinningConditions> ().getRandomBoard ();
			while (selected.pd.isSpecial) {
				selected = gm.gameObject.GetComponent <JSFWinningConditions> ().getRandomBoard ();
			}
			// Horizontal variant of the same orb loop.
			setPowerOrb (selected, piecesManager.GetComponent<JSFHorizontalPiece>());

		}
	}
	public virtual void areaBombAbility () {

		GameObject piecesManager = transform.parent.parent.Find ("GameManagerPanel/PiecesManager").gameObject;

		for (int i = 0; i < numOfAbility; i++) {
			JSFBoard selected = gm.gameObject.GetComponent <JSFWinningConditions> ().getRandomBoard ();
			while (selected.pd.isSpecial) {
				selected = gm.gameObject.GetComponent <JSFWinningConditions> ().getRandomBoard ();
			}
			// Area bomb variant, using the bomb piece definition.
			setPowerOrb (selected, piecesManager.GetComponent<JSFBombPiece>());

		}
	}
	public virtual void wildCardAbility () {
		
		GameObject piecesManager = transform.parent.parent.Find ("GameManagerPanel/PiecesManager").gameObject;
		for (int i = 0; i < numOfAbility; i++) {
			JSFBoard selected = gm.gameObject.GetComponent <JSFWinningConditions> ().getRandomBoard ();
			while (selected.pd.isSpecial) {
				selected = gm.gameObject.GetComponent <JSFWinningConditions> ().getRandomBoard ();
			}
			// Wild card variant, using the rainbow piece definition.
			setPowerOrb (selected, piecesManager.GetComponent<JSFRainbowPiece>());

		}
	}
	public virtual void colorBombAbility () {

		GameObject piecesManager = transform.parent.parent.Find ("GameManagerPanel/PiecesManager").gameObject;
		for (int i = 0; i < numOfAbility; i++) {
			JSFBoard selected = gm.gameObject.GetComponent <JSFWinningConditions> ().getRandomBoard ();
			while (selected.pd.isSpecial) {
				selected = gm.gameObject.GetComponent <JSFWinningConditions> ().getRandomBoard ();
			}
			// Colour bomb variant, using the special five piece definition.
			setPowerOrb (selected, piecesManager.GetComponent<JSFSpecialFive>());

		}
	}

	/// <summary>
	/// Spawns the orb effect under this seat and hands it the target cell and definition; PowerOrb
	/// flies to the cell and converts it.
	/// </summary>
	public virtual void setPowerOrb (JSFBoard selected, JSFPieceDefinition thisDefintion) {
		
		GameObject powerOrb = GameObject.Instantiate (gm.powerOrbEffect);

		powerOrb.transform.SetParent (currentPlaceHolder.transform, false);

		powerOrb.GetComponent<PowerOrb> ().setMovement (selected, thisDefintion);
	}

	/// <summary>
	/// Cancels every running animation and dialogue coroutine when the customer is disabled.
	/// </summary>
	void OnDisable () {
		StopAllCoroutines ();
	}
}
