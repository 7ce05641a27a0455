/*
 * Plays runs in the loaded scene from the main menu and checks how the game answers swipes, double
 * taps and clicks on button labels. Cargo and coins are dropped on a rail at a chosen z through
 * the same manager calls the spawners make, so collisions happen at known distances. Engine.Wait
 * and Engine.Step advance frames. The taxi starts on rail 4; a right swipe adds one, an up swipe
 * subtracts three, and a right swipe from 2 goes nowhere.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// A run from the player's seat, in the scene the example builds.
/// </summary>
public class RunTests : GameTest
{
	public RunTests()
	{
		StartGame();
	}

	static TaxiController Taxi
	{
		get { return TaxiController.Instance; }
	}

	/// <summary>A cargo on a rail at z, as CargoSpawner sends one.</summary>
	static GameObject PlaceCargo(int line, float z)
	{
		// getCargoPosition supplies the rail's offset. z is then set to the wanted distance, and
		// line tells the cargo which rail it is on.
		Vector3 position = RailsManager.Instance.getCargoPosition(Vector3.zero, line);
		position.z = z;
		GameObject cargo = Object.Instantiate(CargoSpawner.Instance.cargoPrefabs[0], position, Quaternion.identity) as GameObject;
		cargo.GetComponent<MoveCargoBackward>().line = line;
		cargo.transform.SetParent(CargoSpawner.Instance.transform);
		return cargo;
	}

	/// <summary>A coin on a rail at z, as InfinityObjectManager lays one.</summary>
	static void PlaceCoin(int line, float z)
	{
		InfinityObjectManager road = InfinityObjectManager.Instance;
		GameObject coin = Object.Instantiate(road.coinPrefab) as GameObject;
		coin.GetComponent<CoinScript>().line = line;
		// The coin's shift is its rail offset, which positionOnEath uses again to place the coin z
		// ahead.
		Vector3 shift = RailsManager.Instance.getCoinsPosition(Vector3.zero, line);
		coin.GetComponent<CoinScript>().shift = shift;
		road.positionOnEath(coin, z, shift, false);
		coin.transform.SetParent(road.goods.transform);
	}

	[Fact]
	public void RunGrowsScoreAndDistance()
	{
		Assert.Equal(0f, GameManager.Instance.distance);
		Play();
		Engine.Wait(0.5f);

		// Half a second at the starting speed of 9 covers about 4.5; the range allows for frame
		// timing.
		Assert.InRange(GameManager.Instance.distance, 4f, 8f);
		Assert.True(GameManager.Instance.CurrentScore >= 4);
		Assert.Contains("Distance: " + (int)GameManager.Instance.distance, Engine.Screen());
	}

	[Fact]
	public void SwipeChangesRail()
	{
		Play();
		Engine.Swipe("right");
		Engine.Wait(0.3f);

		// currentLine changes at the moment of the swipe, before the taxi has finished moving.
		Assert.Equal(5, Taxi.currentLine);
		Assert.Equal(5, RailsManager.Instance.getRailsId(Taxi.transform.position));
		Engine.Swipe("up");
		Assert.Equal(2, Taxi.currentLine);
		Engine.Swipe("right");
		Assert.Equal(2, Taxi.currentLine);
	}

	[Fact]
	public void CoinOnTheTaxisRailIsCollected()
	{
		Play();
		PlaceCoin(4, 6);
		Engine.Wait(0.5f);

		Assert.Equal(1, GameManager.Instance.CurrentMoney);
		Assert.Contains("Coins: 1", Engine.Screen());
	}

	[Fact]
	public void ScrapingCargoSetsTheTaxiBurningAndCallsThePolice()
	{
		Play();
		Engine.Step();
		// The cargo sits 2.5 ahead on the next rail. Swiping into it scrapes it instead of
		// crashing, which sets the taxi burning and brings the police siren.
		PlaceCargo(5, Taxi.transform.position.z + 2.5f);
		Engine.Swipe("right");
		Engine.Wait(0.3f);

		Assert.True(Taxi.IsIBurning);
		Assert.False(GameManager.Instance.isPreLoseGame);
		Assert.True(PoliceController.Instance.PoliceEnabled);
		Assert.True(AudioController.Instance.policeSound.isPlaying);
		Engine.Wait(1);
		// After one second the police car is behind the taxi, between z -13 and -5.
		Assert.InRange(PoliceController.Instance.transform.position.z, -13f, -5f);
	}

	[Fact]
	public void CalledPoliceReachesTheTaxiAndPushesIt()
	{
		Play();
		Engine.Step();
		PlaceCargo(3, Taxi.transform.position.z + 2.5f);
		Engine.Swipe("left");
		Engine.Wait(0.3f);
		int line = Taxi.currentLine;

		// Allows up to 150 frames for the police to catch up and knock the taxi off its rail.
		for (int i = 0; i < 150 && Taxi.currentLine == line; i++) Engine.Step();

		Assert.NotEqual(line, Taxi.currentLine);
		Assert.True(PoliceController.Instance.PoliceEnabled);
		Assert.True(AudioController.Instance.collideSound.isPlaying);
		Assert.False(GameManager.Instance.isPreLoseGame);
	}

	[Fact]
	public void CrashOpensTheSOSWindowAndLivesSaveTheRun()
	{
		Play();
		// Cargo straight ahead on the taxi's rail ends the run in the SOS window. The window hides
		// Pause and offers the first save for 1 life.
		PlaceCargo(4, 10);

		Assert.True(WaitFor("You crashed into a cargo!"));
		Assert.True(GameManager.Instance.isPreLoseGame);
		Assert.Contains("1 Lives", Engine.Screen());
		Assert.False(OnScreen("[Pause]"));
		// With 0 lives the save is refused and the window stays open; with 5 lives it costs 1 and
		// the run moves on.
		GameManager.Instance.Lives = 0;
		Assert.True(Engine.Click("Save me"));
		Assert.True(OnScreen("Not enough lives"));
		Assert.True(OnScreen("[Save me]"));

		GameManager.Instance.Lives = 5;
		Assert.True(Engine.Click("Save me"));

		Assert.Equal(4, GameManager.Instance.Lives);
		Assert.False(GameManager.Instance.isPreLoseGame);
		float distance = GameManager.Instance.distance;
		Engine.Wait(0.2f);
		Assert.True(GameManager.Instance.distance > distance);
		Assert.False(OnScreen("[Save me]"));
		Assert.True(OnScreen("[Pause]"));
	}

	[Fact]
	public void GivingUpBanksTheCoinsAndReturnsToTheMenu()
	{
		Play();
		// The coin at 6 is collected before the cargo at 16 stops the run.
		PlaceCoin(4, 6);
		PlaceCargo(4, 16);
		Assert.True(WaitFor("You crashed into a cargo!"));
		Assert.Equal(1, GameManager.Instance.CurrentMoney);

		// Giving up adds the run's coins to the total, records a high score and resets the
		// distance.
		Assert.True(Engine.Click("No"));

		Assert.True(WaitFor("[Play]"));
		Assert.Equal(1, GameManager.Instance.TotalMoney);
		Assert.True(GameManager.Instance.highScore > 0);
		Assert.Contains("Coins: 1", Engine.Screen());
		Assert.Equal(0f, GameManager.Instance.distance);
	}

	[Fact]
	public void MissileBlowsUpCargo()
	{
		Play();
		// A double tap fires the selected syringe at the cargo 14 ahead.
		GameObject cargo = PlaceCargo(4, 14);
		Engine.DoubleTap();
		Engine.Wait(0.3f);

		Assert.Equal(9, InventoryManager.Instance.getItem("missile_syringe").amountInInventory);
		Assert.False(cargo.GetComponent<MissleCollider>().cargoObject);
		Assert.True(GameManager.Instance.CurrentScore >= 250);
		// The blown cargo finishes mission 2, the blow_cargo mission of the first level.
		Assert.True(StatisticsManager.Instance.getItemInCurrentLevel(2).isDone);
		Assert.False(GameManager.Instance.isPreLoseGame);
	}

	[Fact]
	public void TicketMissileBlowsUpTheCargoAroundItsTarget()
	{
		InventoryManager.Instance.addToInventory("missile_ticket");
		Play();
		// The ticket's blast takes the target and the cargo one rail over and 4 further on, but
		// not the cargo 26 beyond the target on another rail.
		GameObject target = PlaceCargo(4, 14), beside = PlaceCargo(5, 18), far = PlaceCargo(3, 40);
		Engine.DoubleTap();
		Engine.Wait(0.3f);

		Assert.False(target.GetComponent<MissleCollider>().cargoObject);
		Assert.False(beside.GetComponent<MissleCollider>().cargoObject);
		Assert.True(far.GetComponent<MissleCollider>().cargoObject);
		Assert.Equal(9, InventoryManager.Instance.getItem("missile_ticket").amountInInventory);
	}

	/// <summary>Counts the missiles' blasts: a detonator is enabled once its missile hits.</summary>
	class Blast : MonoBehaviour
	{
		/// <summary>
		/// The count is static, so it is reset before use. The component sits on the prefab's
		/// detonator and so on every missile made from it.
		/// </summary>
		public static int count;

		void OnEnable() { count++; }
	}

	[Fact]
	public void MissilesFiredInARowBothExplodeOnTheBuildingAhead()
	{
		Resources.Load<GameObject>("missile_syringe").GetComponent<MissleScript>().detonator.AddComponent<Blast>();
		Blast.count = 0;
		Play();
		InfinityObjectManager road = InfinityObjectManager.Instance;
		GameObject building = Object.Instantiate(road.presetsArray[6]) as GameObject;
		// Both missiles, fired 0.3 seconds apart, meet this building 16 ahead, and each explosion
		// enables a detonator.
		road.positionOnEath(building, 16, Vector3.zero);
		building.transform.SetParent(road.buildings.transform);
		Engine.DoubleTap();
		Engine.Wait(0.3f);
		Engine.DoubleTap();
		Engine.Wait(0.5f);

		Assert.Equal(2, Blast.count);
		// The second missile must explode without any message throwing an error.
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DisabledMeshEnablerHidesTheBillboard()
	{
		MeshEnabler billboard = InfinityObjectManager.Instance.buildings.GetComponentsInChildren<MeshEnabler>()[0];
		// The billboard's renderer follows the component's enabled state both ways.
		billboard.enabled = false;
		Assert.False(billboard.renderer.enabled);
		billboard.enabled = true;
		Assert.True(billboard.renderer.enabled);
	}

	[Fact]
	public void BuildingCrashIsSavedPastTheBuilding()
	{
		Play();
		// Without any swipes the taxi meets a building within ten seconds. One life saves the run,
		// and a second later it has not stopped again.
		Assert.True(WaitFor("You crashed into a building!", 10));
		Assert.True(Engine.Click("Save me"));
		Engine.Wait(1);

		Assert.False(GameManager.Instance.isPreLoseGame);
		Assert.Equal(4, GameManager.Instance.Lives);
	}

	[Fact]
	public void PauseStopsTheRunUntilResumed()
	{
		Play();
		Engine.Wait(0.2f);
		Assert.True(Engine.Click("Pause"));
		Engine.Step();

		Assert.True(OnScreen("Paused"));
		Assert.True(OnScreen("[Resume]"));
		// Pause hides the taxi's ship and freezes the distance until Resume is clicked.
		Assert.False(Taxi.ship.activeSelf);
		float distance = GameManager.Instance.distance;
		Engine.Wait(0.5f);
		Assert.Equal(distance, GameManager.Instance.distance);

		Assert.True(Engine.Click("Resume"));
		Engine.Wait(0.2f);
		Assert.True(GameManager.Instance.distance > distance);
		Assert.True(Taxi.ship.activeSelf);
		Assert.False(OnScreen("Paused"));
	}

	[Fact]
	public void TutorialFinishesAfterTheSwipesAndAMissile()
	{
		Play();
		Assert.Equal(0, TutotialControler.Instance.currentStep);
		// A first left swipe leaves the tutorial on step 0. After the right swipe and the four
		// that follow, it asks for a double tap, then shows "Go now!" and turns the tutorial off
		// about a second later.
		Engine.Swipe("left");
		Assert.Equal(0, TutotialControler.Instance.currentStep);
		Engine.Swipe("right");
		foreach (string swipe in new[] { "up", "down", "right", "left" })
			Engine.Swipe(swipe);

		Assert.True(OnScreen("Double tap to fire!"));
		Engine.DoubleTap();
		Assert.True(WaitFor("Go now!"));
		Engine.Wait(1.1f);

		Assert.False(GameManager.Instance.tutorialState);
		Assert.False(OnScreen("Go now!"));
	}
}

public class StartTests : GameTest
{
	[Fact]
	public void SplashGivesWayToTheMainMenu()
	{
		GameScene.Register();
		Engine.LoadScene(GameScene.Name);
		Engine.Step();

		// One frame after loading, the splash text is showing and the menu is not; later the menu
		// replaces the splash.
		Assert.True(OnScreen("Loading..."));
		Assert.False(OnScreen("[Play]"));
		Assert.True(WaitFor("[Play]"));
		Assert.False(OnScreen("Loading..."));
		Assert.True(GameManager.Instance.IsMenuState);
	}
}
