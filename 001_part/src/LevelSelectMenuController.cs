/*
 * Drives the level-select carousel over gameModeNames and gameModeSprites. Arrows, swipes or a
 * Rewired horizontal axis move it, and it wraps at both ends. Each move calls updateLevelStuff,
 * which shows the level, enables play only for unlocked levels, fetches the best score and may
 * offer an unlock purchase. Purchases go through Amazon or Google billing: a click subscribes
 * handlers to the store events, and every result handler unsubscribes them. startLevel saves the
 * choice in PlayerPrefs for the game and level-complete scenes.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// go to a higher/lower theme by swiping
/// this assumes that there is 
/// both higher and lower themes, i.e.
/// themes can be cycled through in a loop
/// </summary>
[System.Serializable]
public class LevelSelectMenuController : MonoBehaviour
{

	/// <summary>
	/// Indices here, in gameModeNames and in the saved "currentLevel" line up, so both arrays need
	/// the same length.
	/// </summary>
	public Sprite[] gameModeSprites; //In order of game difficulty
	public string[] gameModeNames;

	public Image levelImage;
	public Text levelNameText;
	public Button letsFightButton;
	public Text letsFightText;
	
	public Text bestScoreTitleText;
	public Text bestScoreText;
	
	public Button unlockLevelButton;
	public Button backButton;
	
	private int currentMode;
	private SwipeControl swipeControl;
	

	/// <summary>
	/// is the game busy with another payment process
	/// </summary>
	private bool isUnderPaymentProcess = false;
	private string cachedProductIdInProgress = null;
	
	public void OnEnable()
	{
		// Each enable restarts at the first level and clears the payment flag. The swipe callback
		// goes to a SwipeControl on this same GameObject.
		rewiredPlayer = Rewired.ReInput.players.GetPlayer(0);
		isUnderPaymentProcess = false;
		currentMode = 0;
		swipeControl = (SwipeControl)gameObject.GetComponent (typeof(SwipeControl));
		swipeControl.SetMethodToCall(this.handleSwipe);
		updateLevelStuff();
		
	}
	

	
	/* CONTROLLER INPUTS */
	
	private Rewired.Player rewiredPlayer;
	private float axisInputTimer;
	
	public void  Update (){
		axisInputTimer += Time.deltaTime;
		// An axis pushed past 0.7 moves at most one level every 0.5 seconds, and the timer resets
		// only when a move happens.
		if(axisInputTimer > 0.5f)
		{
 			var horizontalInput = rewiredPlayer.GetAxis ("UIHorizontal");
			if (horizontalInput > 0.7)
			{
				rightArrowClicked();
				axisInputTimer = 0;
			}
			else if(horizontalInput < -0.7)
			{
				leftArrowClicked();
				axisInputTimer = 0;
			}
		}
	}
	
	
	public void handleSwipe(SWIPE_DIRECTION direction)
	{
		// A left swipe moves to the next level and a right swipe to the previous one.
		if(direction == SWIPE_DIRECTION.SD_LEFT)
			rightArrowClicked();
		else if(direction == SWIPE_DIRECTION.SD_RIGHT)
			leftArrowClicked();
		
	}
	
	public void rightArrowClicked()
	{
		// The index wraps from the last level back to 0, and leftArrowClicked wraps from 0 to the
		// last.
		if(currentMode < gameModeSprites.Length - 1)
			currentMode = currentMode + 1;
		else
			currentMode = 0;
		updateLevelStuff();
	}
	
	public void leftArrowClicked()
	{			
		if(currentMode > 0)
			currentMode = currentMode - 1;
		else
			currentMode = gameModeSprites.Length - 1;
		updateLevelStuff();

	}
	
	/// <summary>
	/// Updates the theme and its attributes to be in synch with the theme index
	/// e.g. color schemes, game objects
	/// </summary>
	private void updateLevelStuff()
	{
		// N is the one-based number shown to the player and given to isBossLevel, for example
		// currentMode 2 gives "3. name" and a boss level.
		int N = currentMode + 1;
		levelImage.sprite = gameModeSprites[currentMode];
		levelNameText.text = N + ". " + gameModeNames[currentMode] ;
		
		string levelName = gameModeNames[currentMode];
		
		if(PlayerPrefs.GetInt(levelName) == 1) {
			letsFightText.text = "LET'S FIGHT!";
			letsFightButton.interactable = true;
			unlockLevelButton.gameObject.SetActive(false);
			levelImage.color = Color.white;
			
			bestScoreTitleText.gameObject.SetActive(true);
			bestScoreText.gameObject.SetActive(true);
			
			int leaderboardScore = 0;
			if(PlatformsManagersSwitcher.steamEnabled) {
				// updateBestScoreField is passed as the Steam callback, so the score can be
				// redrawn when it arrives.
				leaderboardScore = EpicFlailSteamManager.instance.getPlayerScoreAsync( levelName, updateBestScoreField );
			}else{
				leaderboardScore = (int)EpicFlailPlayGameServicesManager.instance.getScore( levelName );
			}

			// Boss levels show a time only when it is positive, while other levels show their
			// score even when it is 0.
			if(isBossLevel(N)) {
				if(leaderboardScore > 0) {
					bestScoreTitleText.text = "BEST TIME";
					bestScoreText.text = convertCounterToString(leaderboardScore);
				}else{
					bestScoreTitleText.gameObject.SetActive(false);
					bestScoreText.gameObject.SetActive(false);
				}
			}else{
				bestScoreTitleText.text = "HIGH SCORE";
				bestScoreText.text = leaderboardScore + string.Empty;
			}
			
			// Selecting a button here gives gamepad navigation a starting point.
			EventSystem.current.SetSelectedGameObject( letsFightButton.gameObject );
		}else{
			
			bestScoreTitleText.gameObject.SetActive(false);
			bestScoreText.gameObject.SetActive(false);
			
			letsFightText.text = "LOCKED";
			levelImage.color = Color.gray;
			letsFightButton.interactable = false;
			
			//only show unlock button if the previous level is unlocked
			if(isPreviousLevelUnlocked(currentMode)) {
				unlockLevelButton.gameObject.SetActive(true);
				EventSystem.current.SetSelectedGameObject( unlockLevelButton.gameObject );
			}else{
				unlockLevelButton.gameObject.SetActive(false);
				EventSystem.current.SetSelectedGameObject( backButton.gameObject );
			}
			
		}	
		
		//always hidden in steam version
		if(PlatformsManagersSwitcher.steamEnabled) {
			unlockLevelButton.gameObject.SetActive(false);
		}
	}

	public void updateBestScoreField(string levelName,int score)
	{
		// Drops a late result for a level the player has already scrolled away from.
		if(gameModeNames[currentMode] == levelName) {
				int N = currentMode + 1;
	
				if(isBossLevel(N)) {
					if(score > 0) {
						// A boss time that arrives later shows the fields hidden for the missing one.
						bestScoreTitleText.gameObject.SetActive(true);
						bestScoreText.gameObject.SetActive(true);
						bestScoreTitleText.text = "BEST TIME";
						bestScoreText.text = convertCounterToString(score);
					}else{
						bestScoreTitleText.gameObject.SetActive(false);
						bestScoreText.gameObject.SetActive(false);
					}
				}else{
					bestScoreTitleText.text = "HIGH SCORE";
					bestScoreText.text = score + string.Empty;
				}
		}
		
		
	}

	
	/// <summary>
	/// is the previous level unlocked by an IAP?
	/// </summary>
	/// <param name="ind">This level's index.</param>
	public bool isPreviousLevelUnlocked( int ind ) {
		int previousInd = ind - 1;
		if(previousInd == -1)//warp round
			previousInd = gameModeNames.Length - 1;

		return PlayerPrefs.GetInt(gameModeNames[previousInd]) == 1;
	}
	
	public void startLevel()
	{
		string levelName = gameModeNames[currentMode];
		// Locked levels do nothing. The last index loads "Game 2" and every other index loads
		// "Game".
		if(PlayerPrefs.GetInt(levelName) == 1) {
			PlayerPrefs.SetString( "currentMode",gameModeNames[currentMode] );
			PlayerPrefs.SetInt( "currentLevel",currentMode );
			PlayerPrefs.SetString( "currentDifficulty", "normal" ); //we at one point removed the difficulty option
			if(currentMode == gameModeNames.Length - 1) {
				GameSceneManager.instance.switchToScene("Game 2" );
			}else{				
				GameSceneManager.instance.switchToScene("Game");
			}
		}
	}
	
	/// <summary>
	/// One-based counterpart of LevelInfoArchive.isBossLevel, where the numbers 3, 5 and 7 are
	/// indices 2, 4 and 6.
	/// </summary>
	public bool isBossLevel(int levelIndex) {
		return levelIndex == 3 || levelIndex == 5 || levelIndex == 7;
	}
	

	public String  convertCounterToString ( float counter  ){
		float min = Mathf.Floor(counter/60);
		String s1 = min.ToString( "00" );
		String s2 = (counter - (60 * min)).ToString( "00" ); 
		return s1 + "." + s2;
	}
	

	
	/* IAP PURCHASE */
	
	public void unlockLevelClicked() {		
	
			
		// While a Google purchase or consume is pending, a click only logs.
		if(isUnderPaymentProcess)
		{
			print ( "Busy with another payment process"); //clunky hack
		}
		else
		{
			
			string levelName = gameModeNames[ currentMode ];
			// The product id is a fixed prefix plus the lowercased level name, and
			// unlockLevelByIAP later finds the level by searching the id for that name.
			string productId = "com.valmeria.epic.unlock" + levelName.ToLower();
			
			if( EpicFlailAmazonBillingManager.amazonEnabled ) { //Amazon
					print("Trying purchase amazon");
				   if(EpicFlailAmazonBillingManager.instance.isReady())
					{
					   // Both Amazon handlers remove this pair, so one result ends the attempt.
					   EpicFlailAmazonBillingManager.productPurchaseSuccessEvent += handleAmazonPurchaseSuccessfulEvent;
				       EpicFlailAmazonBillingManager.productPurchaseFailureEvent += handleAmazonPurchaseFailedEvent; 
				       EpicFlailAmazonBillingManager.instance.Purchase(productId);
				    }
					else{
						print ( "Amazon - billing not initialised" );
					}
			}else if( Prime31.EpicFlailGoogleIABManager.instance.isBillingSupported() ) { //Android
				// register for events, make the purchase and wait for the result in the callbacks below
				Prime31.GoogleIABManager.purchaseSucceededEvent += handleAndroidPurchaseSuccessfulEvent;
				Prime31.GoogleIABManager.purchaseFailedEvent += handleAndroidPurchaseFailedEvent;
				Prime31.EpicFlailGoogleIABManager.instance.purchaseProduct( productId );
				
				print ( "trying purchase android product " + productId );
				// The flag stays set through the consume step and is cleared only by a failed
				// purchase or by either consume handler.
				isUnderPaymentProcess = true;
			}
			else{
				print ( "Android - cannot make payments" );
				isUnderPaymentProcess = false;
			}
		}
		
		
			
		
		
	}
	
	public void handleAndroidPurchaseSuccessfulEvent( Prime31.GooglePurchase purchase )
	{		
			print ( "Successful android purchase " + purchase.productId + " - Trying to consume" );

			//deregister from purchase
			Prime31.GoogleIABManager.purchaseSucceededEvent -= handleAndroidPurchaseSuccessfulEvent;
			Prime31.GoogleIABManager.purchaseFailedEvent -= handleAndroidPurchaseFailedEvent;
			
		
			// The purchase is consumed before the level unlocks, and only
			// handleAndroidConsumeSuccessfulEvent grants it.
			Prime31.GoogleIABManager.consumePurchaseSucceededEvent += handleAndroidConsumeSuccessfulEvent;
	   		Prime31.GoogleIABManager.consumePurchaseFailedEvent += handleAndroidConsumeFailedEvent;
		 	Prime31.EpicFlailGoogleIABManager.instance.consumeProduct( purchase.productId );
			isUnderPaymentProcess = true;
	}
	
	public void handleAndroidPurchaseFailedEvent( string error, int response  )
	{		
			Debug.Log ( "Failed android purchase - error: " + error + " - response: " + response );

			//deregister from purchase
			Prime31.GoogleIABManager.purchaseSucceededEvent -= handleAndroidPurchaseSuccessfulEvent;
			Prime31.GoogleIABManager.purchaseFailedEvent -= handleAndroidPurchaseFailedEvent;
		 	isUnderPaymentProcess = false;
	}
	
	
	public void handleAmazonPurchaseSuccessfulEvent( string sku )
	{		
			print ( "Successful Amazon android purchase " + sku );
			//deregister from purchase
			EpicFlailAmazonBillingManager.productPurchaseSuccessEvent -= handleAmazonPurchaseSuccessfulEvent;
			EpicFlailAmazonBillingManager.productPurchaseFailureEvent -= handleAmazonPurchaseFailedEvent;
			//unlock the level
			LevelInfoArchive.instance.unlockLevelByIAP( sku  );
			updateLevelStuff ();		
			isUnderPaymentProcess = false;
	}
	
	public void handleAmazonPurchaseFailedEvent( string sku )
	{		
			Debug.Log ( "Failed Amazon android purchase " + sku  );
			//deregister from purchase
			EpicFlailAmazonBillingManager.productPurchaseSuccessEvent -= handleAmazonPurchaseSuccessfulEvent;
			EpicFlailAmazonBillingManager.productPurchaseFailureEvent -= handleAmazonPurchaseFailedEvent;
		 	isUnderPaymentProcess = false;
	}
	
	public void handleAndroidConsumeSuccessfulEvent( Prime31.GooglePurchase purchase )
	{		
			Debug.Log( "consumePurchaseSucceededEvent: " + purchase.productId  );
			
			// The unlock comes first, so the redraw shows the level as playable.
			LevelInfoArchive.instance.unlockLevelByIAP( purchase.productId  );
			updateLevelStuff ();		
			
			
			Prime31.GoogleIABManager.consumePurchaseSucceededEvent -= handleAndroidConsumeSuccessfulEvent;
	   		Prime31.GoogleIABManager.consumePurchaseFailedEvent -= handleAndroidConsumeFailedEvent;
			isUnderPaymentProcess = false;
	}

	public void handleAndroidConsumeFailedEvent( string error )
	{		
			print ( "Failed to consume purchase - " + error );
			Prime31.GoogleIABManager.consumePurchaseSucceededEvent -= handleAndroidConsumeSuccessfulEvent;
	   		Prime31.GoogleIABManager.consumePurchaseFailedEvent -= handleAndroidConsumeFailedEvent;
			isUnderPaymentProcess = false;
	}
	
	
	
}
