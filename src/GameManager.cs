/*
 * Holds the game's shared state in a lazily created singleton that is not a MonoBehaviour. This
 * state covers money, lives, score, power-up timers, daily bonus progress, and the menu and pause
 * flags. Part of it is persisted as XML in spacesheep.dat under Application.persistentDataPath.
 * initilaize loads that file once and must run before saved values are read. resetLevel and
 * returnToMainMenu clear the per-run values, and finishGame adds the run's money to the total and
 * saves. Assigning TotalMoney also writes the file immediately.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

using System;

public class GameManager {
	
	/// <summary>
	/// Used as the starting duration for the shield, magnet and nitro timers below.
	/// </summary>
	public static float DEFAULT_PROGRESS_TIME = 10;
	//static
	static GameManager _instance;
	
	int scoreCoefficient = 1;

	public float MAX_SPEED = 18f;
	public static float NITRO_MAX_SPEED = 12f;
	
	public bool lowQualityMode = false;

	int lives = 5;
	int totalMoney = 0;
	
	int currentMoney = 0;

	public int highScore;

	public float currentFloatScore = 0;
	
	public float distance = 0;

	public int totalBuildingsLeft = 0;
	
	public bool isPreLoseGame = false;
	public bool isPaused = false;
	bool isMenuState = true;
	bool isLockGamingHeader = true;
	
	/// <summary>
	/// Counts revives used in the current run. It drives CurrentSaveCost and is cleared by
	/// resetLevel and returnToMainMenu.
	/// </summary>
	int totalSaves = 0;
	
	public int currentBoxAmount = 0;

	float speed = 9;
	
	public float shieldTime = DEFAULT_PROGRESS_TIME;
	public float magnetTime = DEFAULT_PROGRESS_TIME;	
	public float nitroTime = DEFAULT_PROGRESS_TIME;
	
	public float shieldCurrentTime = 0;
	public float magnetCurrentTime = 0;	
	public float nitroCurrentTime = 0;

	public float nitroSpeed = 0;

	public string selectedTaxi = "taxi";

	Sprite snapshot;
	
	/// <summary>
	/// Index of the last daily bonus item won, where -1 means none, so the next item to earn is at
	/// lastDalyBonusWin + 1.
	/// </summary>
	public int lastDalyBonusWin = -1;
	public DateTime dayOfDailyBonusWin;
	public int dailyBonusAmount = 0;
	public DateTime lastDalyBonusMine;
	
	bool mustShowAddNextTime = true;
	
	/// <summary>
	/// With both counters at 0, MainMenuAdType returns the ad name on every call.
	/// </summary>
	int max_ad_request = 0;
	int cur_ad_request = 0;
	bool isFirstRun = false;
	
	
	public bool splashScreenShowed = false;
	
	public static GameManager Instance {
        get {
            // Created on first access, so reading Instance never returns null.
            if (_instance == null) 
				_instance = new GameManager();
            
			return _instance;
        }
    }
	
	bool initialized = false;

	public bool tutorialState = true;

	public bool isPayUser = false;

	public bool isMute = false;
	
	public void initilaize()
	{
		// Prevents a second load from overwriting in-memory values with the saved file.
		if(initialized) return;
        load();
        initialized = true;
	}

	public int ScoreCoefficient
	{
		set{this.scoreCoefficient = value;}
		get{ return this.scoreCoefficient;}
	}
	
	public int CurrentScoreCoefficient
	{
		get{
			// Doubles the multiplier while nitro runs: a coefficient of 1 with nitroCurrentTime >
			// 0 gives 2.
			if(this.nitroCurrentTime > 0)
				return this.scoreCoefficient * 2;
			else
				return this.scoreCoefficient;
		}
	}
	

	public int TotalMoney {
		get { return totalMoney; }
		set {
			totalMoney = value;
			// Every assignment rewrites the save file, including each += from purchases or the
			// daily bonus.
			save ();
		}
	}

	public int CurrentMoney {
		get { return currentMoney; }
		set {
			currentMoney = value;
		}
	}

	public int CurrentScore {
		// The float score is rounded to the nearest integer, for example 12.6 becomes 13.
		get { return (int)Mathf.Round(currentFloatScore); }
	}

	public int Lives {
		get { return lives; }
		set {
			lives = value;
		}
	}
	
	public int CurrentSaveCost{
		get{
			// Cost grows by one per revive and is capped at 5: totalSaves 0 costs 1, 4 costs 5,
			// and 7 costs 5.
			if(totalSaves <= 4)
				return 1 + totalSaves;
			else
				return 5;
		}
	}

	public bool IsPlaying {
		get { return !isPreLoseGame && !isPaused && !InfinityObjectManager.Instance.destroyState && !isMenuState; }
	}

	public bool IsMenuState {
		get { return isMenuState; }
		set {
			isMenuState = value;
		}
	}

	public bool IsLockGamingHeader {
		get { return isLockGamingHeader; }
		set {
			isLockGamingHeader = value;
		}
	}
	
	//------------------
	// GAME LOGIC
	
	public bool saveMeWithLifes(){
		// On success, lives are reduced and totalSaves goes up, so the next revive costs one more.
		// For example, with 5 lives and no saves, the cost is 1, leaving 4 lives and a next cost
		// of 2.
		if(this.Lives >= this.CurrentSaveCost){
			lives -= this.CurrentSaveCost;
			totalSaves++;
			return true;
		}else{
			return false;
		}
	}
	
	public float Speed {
		get {
			// Increase speed if buildigs near
			float speedAddByBuildings = Mathf.Min(totalBuildingsLeft/15, 9);
			float speed =  this.speed + speedAddByBuildings + nitroSpeed;

			// The MAX_SPEED cap applies only without nitro, so nitroSpeed can push the result
			// above 18.
			if(speed > this.MAX_SPEED && this.nitroSpeed == 0)
				speed = this.MAX_SPEED;
			
			return speed;
		}
	}
	
	public void CollectDailyItem(){
		// Each call adds one progress step toward the next item's cost, and calls are ignored once
		// a prize was won today.
		if(dayOfDailyBonusWin.Date == DateTime.Now.Date)
			return;
		
		// With lastDalyBonusWin at -1, item 0 is used, and its cost of 3 means the third step
		// today pays 500 coins.
		DailyBonusItem product = DailyBonusInventory.getDailyBonus (lastDalyBonusWin + 1);
		
		dailyBonusAmount ++;
		lastDalyBonusMine = DateTime.Now;
		
		if (dailyBonusAmount >= product.cost) {
			NotificationManager.Instance.showNotification("daily challenge complete", Resources.Load<Sprite>("daily_bonus_icon"));
			if(product.prizeType == "cosmicBox")
			{
				NotificationManager.Instance.showNotification("You win "+ product.prizeValue + " "+ product.prizeType, Resources.Load<Sprite>("spacebox_icon"));
				currentBoxAmount ++;
			}else{
				NotificationManager.Instance.showNotification("You win "+ product.prizeValue + " "+ product.prizeType, Resources.Load<Sprite>("coinTexture"));
				TotalMoney += product.prizeValue;
				// Only coin prizes advance lastDalyBonusWin, while a box prize leaves the next
				// item unchanged.
				lastDalyBonusWin++;
			}
			
			dayOfDailyBonusWin = DateTime.Now;
			
			StatisticsManager.Instance.includeAction("complete_dailychallenge", string.Empty, 1f, false);
			
		}
	}
	
	public void finishGame(){
		
		if(Mathf.Round(this.CurrentScore) > this.highScore)
		{
			highScore = this.CurrentScore;
			GamingCenterManager.Instance.includeScore(highScore);
		}
		
		// This writes the field directly, so the setter's save does not run, and the explicit save
		// below persists the new total.
		totalMoney += currentMoney;
		
		StatisticsManager.Instance.ResetUnfinishedLevelMissions();
		
		save ();
		
	}
	
	/// <summary>
	/// Clears per-run state, sets the object manager's destroyState, refreshes Tapjoy points, and
	/// reloads GameScene.
	/// </summary>
	public void resetLevel(){
		totalSaves = 0;
		distance = 0;
		isPreLoseGame = false;
		isPaused = false;
		totalBuildingsLeft = 0;
		currentMoney = 0;
		currentFloatScore = 0;
		shieldCurrentTime  = 0;
		magnetCurrentTime = 0;
		nitroCurrentTime = 0;

		InfinityObjectManager.Instance.destroyState = true;
		
		TapjoyController.Instance.updateTapjoyPoints();
		
		Application.LoadLevel("GameScene");
	}
	
	/// <summary>
	/// Performs the same reset without reloading the scene, then replays the actors' appearance and
	/// switches to menu state.
	/// </summary>
	public void returnToMainMenu(){
		totalSaves = 0;
		distance = 0;
		isPreLoseGame = false;
		isPaused = false;
		totalBuildingsLeft = 0;
		currentMoney = 0;
		currentFloatScore = 0;
		shieldCurrentTime  = 0;
		magnetCurrentTime = 0;
		nitroCurrentTime = 0;
		
		InfinityObjectManager.Instance.destroyState = true;
		
		PoliceController.Instance.ReplayAppearance();
		TaxiController.Instance.ReplayAppearance();
		
		this.IsMenuState = true;

	}
	
	/// <summary>
	/// Hides the tutorial and actors and captures a snapshot. postPauseGame then opens the pause
	/// window as a separate step.
	/// </summary>
	public void prePauseGame(){
		if(Instance.tutorialState && TutotialControler.Instance != null){
			TutotialControler.Instance.hide();
		}
		this.isPaused = true;
		this.isLockGamingHeader = true;
		TaxiController.Instance.hide();
		PoliceController.Instance.hide();
		CameraScript.Instance.TakeInGameSnapshot();
	}
	
	public void postPauseGame(){

		WindowManager.Instance.openWindow("PauseWindowController");
	}
	
	public void unPauseGame(){
		if(Instance.tutorialState && TutotialControler.Instance != null){
			TutotialControler.Instance.show();
		}
		this.isPaused = false;
		this.isLockGamingHeader = false;
		TaxiController.Instance.show();
		PoliceController.Instance.show();
		WindowManager.Instance.HideSnapShot();
	}
	
	public void SaveShapshot(Sprite val){
		snapshot = val;
	}
	
	public Sprite getSavedSnapshot(){
		if(snapshot != null)
			return snapshot;
		// When no snapshot was stored, a new screen-sized RGB24 texture is wrapped in a centred
		// sprite instead.
		Texture2D texture = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);
		return Sprite.Create(texture,new Rect(0,0,texture.width,texture.height), new Vector2(0.5f,0.5f));
	}
	
	public bool DailyBonusEnabled(){
		if(dayOfDailyBonusWin.Date != DateTime.Now.Date)
			return true;
		else
			return false;
	}
	
	public string MainMenuAdType()
	{
		// This returns the ad name once every max_ad_request + 1 calls. With max 2, the calls
		// return "", "" and then the ad, after which the counter resets.
		if(cur_ad_request >= max_ad_request)
		{
			cur_ad_request = 0;
			return "Ad_app_launch";
		}else{
			cur_ad_request ++ ;
			return string.Empty;
		}
	}

	public bool IsFirstRun
	{
		get {
			return this.isFirstRun;
		}
	}
	
	public void save ()
	{
		// Inventory and statistics are saved first, then File.Create replaces spacesheep.dat with
		// a fresh XML snapshot.
		InventoryManager.Instance.saveInventory ();
		StatisticsManager.Instance.saveStat();
		XmlSerializer serializer = new XmlSerializer (typeof(GameData));
		FileStream file = File.Create (Application.persistentDataPath + "/spacesheep.dat");
		
		GameData data = new GameData ();
		data.lives = GameManager.Instance.Lives;
		data.money = GameManager.Instance.TotalMoney;
		data.scoreCoefficient = GameManager.Instance.scoreCoefficient;
		data.isMute = GameManager.Instance.isMute;
		data.lastDalyBonusWin = GameManager.Instance.lastDalyBonusWin;
		data.lastDalyBonusMine = GameManager.Instance.lastDalyBonusMine;
		data.dailyBonusAmount = GameManager.Instance.dailyBonusAmount;
		data.dayOfDailyBonusWin = GameManager.Instance.dayOfDailyBonusWin;
		data.isPayUser = GameManager.Instance.isPayUser;
		data.highScore = GameManager.Instance.highScore;
		data.tutorialState = GameManager.Instance.tutorialState;
		data.selectedTaxi = GameManager.Instance.selectedTaxi;

		serializer.Serialize (file, data);
		file.Close ();		
	}
	
	public void load ()
	{
		// Runs first so the daily item list exists even when no save file is found.
		DailyBonusInventory.initialize();
		if(File.Exists(Application.persistentDataPath + "/spacesheep.dat"))
		{
			XmlSerializer serializer = new XmlSerializer(typeof(GameData));
			FileStream file = File.Open(Application.persistentDataPath + "/spacesheep.dat", FileMode.Open);
			GameData data = null;
			try {
				data = (GameData)serializer.Deserialize(file);
			} catch (InvalidOperationException) {
				data = null;
			}
			if(data == null){
				file.Close();
				return;
			}

			GameManager.Instance.lives = data.lives;
			GameManager.Instance.totalMoney = data.money;
			GameManager.Instance.scoreCoefficient = data.scoreCoefficient;
			// A missing or empty saved taxi falls back to the default "taxi".
			if(data.selectedTaxi == null || data.selectedTaxi == String.Empty)
				selectedTaxi = "taxi";
			else
				selectedTaxi = data.selectedTaxi;
			GameManager.Instance.highScore = data.highScore;
			GameManager.Instance.isPayUser = data.isPayUser;
			GameManager.Instance.isMute = data.isMute;
			this.tutorialState = data.tutorialState;
			
			dayOfDailyBonusWin = data.dayOfDailyBonusWin;
			
			// The win index carries over only if the last win was today or yesterday. A win two
			// days ago resets it to -1, back to item 0 with cost 3.
			if(dayOfDailyBonusWin.Date == DateTime.Now.Date.AddDays(-1) || dayOfDailyBonusWin.Date == DateTime.Now.Date){
				lastDalyBonusWin = data.lastDalyBonusWin;
			} else if(dayOfDailyBonusWin.Date != DateTime.Now.Date)
				lastDalyBonusWin = -1;
			
			dailyBonusAmount = data.dailyBonusAmount;
			lastDalyBonusMine = data.lastDalyBonusMine;
			
			// Progress counted on an earlier day is dropped, and the mine date moves to now.
			if(lastDalyBonusMine.Date != DateTime.Now.Date){
				dailyBonusAmount = 0;
				lastDalyBonusMine = DateTime.Now;
			}
			
			file.Close();
		}else{
			// isFirstRun is set only when no save file exists.
			isFirstRun = true;
		}

	}
	
	
}

/// <summary>
/// These public fields define the XML written by save and read by load. Elements missing from an
/// older file keep the field defaults.
/// </summary>
[Serializable]
public class GameData {
   	public int lives;
	public int money;
	public int scoreCoefficient;

	public string selectedTaxi;

	public int lastDalyBonusWin;
	public DateTime dayOfDailyBonusWin;
	public DateTime lastDalyBonusMine;
	public int dailyBonusAmount;
	
	public bool tutorialState;
	
	public bool isPayUser;

	public int highScore = 0;

	public bool isMute = false;
}
