/*
 * Checks the game's data managers without loading a scene: saving and reloading across a simulated
 * restart, the save-cost and speed formulas, inventory selection and upgrades, missions, the daily
 * challenge, translations and the passability matrix. Most classes here derive GameTest, whose
 * ResetData forgets the manager singletons but keeps the save folder. A second InitData after
 * ResetData therefore starts the managers again over whatever the first start left behind.
 * LocaleAndMatrixTests does not derive GameTest, so it gets no reset between tests.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameDataTests : GameTest
{
	[Fact]
	public void SavedGameIsLoadedOnTheNextStart()
	{
		// The save folder is still empty at this point, so this start counts as the first run.
		InitData();
		Assert.True(GameManager.Instance.IsFirstRun);
		GameManager.Instance.Lives = 12;
		GameManager.Instance.highScore = 340;
		GameManager.Instance.selectedTaxi = "police_taxi";
		GameManager.Instance.tutorialState = false;
		GameManager.Instance.TotalMoney = 777;

		// Nothing calls save between the two starts. The asserts below expect every value set
		// above to survive ResetData and be restored by the second InitData, and the second start
		// to count as not first.
		ResetData();
		InitData();

		Assert.False(GameManager.Instance.IsFirstRun);
		Assert.Equal(12, GameManager.Instance.Lives);
		Assert.Equal(777, GameManager.Instance.TotalMoney);
		Assert.Equal(340, GameManager.Instance.highScore);
		Assert.Equal("police_taxi", GameManager.Instance.selectedTaxi);
		Assert.False(GameManager.Instance.tutorialState);
	}

	[Fact]
	public void PersistenceManagerLoadsTheLivesAndCoinsItSaved()
	{
		InitData();
		// The component is made by hand because no scene is loaded in these tests.
		PersistenceManager persistence = new GameObject("PersistenceManager").AddComponent<PersistenceManager>();
		GameManager.Instance.Lives = 12;
		GameManager.Instance.TotalMoney = 300;
		persistence.save();
		GameManager.Instance.Lives = 1;
		GameManager.Instance.TotalMoney = 0;

		// This path joins the file name straight onto persistentDataPath, so the file lies outside
		// the folder that Dispose removes; it is deleted here even when load throws.
		try { persistence.load(); }
		finally { File.Delete(Application.persistentDataPath + "spacesheep.dat"); }

		Assert.Equal(12, GameManager.Instance.Lives);
		Assert.Equal(300, GameManager.Instance.TotalMoney);
	}

	[Fact]
	public void CorruptSaveIsIgnored()
	{
		// The save file exists but cannot be read. initilaize is expected to count this as a later
		// run yet keep the defaults of 5 lives and no coins.
		File.WriteAllText(SaveFile("spacesheep.dat"), "not a saved game");

		GameManager.Instance.initilaize();

		Assert.False(GameManager.Instance.IsFirstRun);
		Assert.Equal(5, GameManager.Instance.Lives);
		Assert.Equal(0, GameManager.Instance.TotalMoney);
	}

	[Fact]
	public void SaveCostGrowsWithEachSaveUpToFive()
	{
		GameManager game = GameManager.Instance;
		game.Lives = 20;
		// Starting from 20 lives, the saves cost 1, 2, 3, 4, 5 and then 5 again, leaving 19, 17,
		// 14, 10, 5 and 0; the cost stops rising at five.
		int[] costs = { 1, 2, 3, 4, 5, 5 };
		foreach (int cost in costs)
		{
			Assert.Equal(cost, game.CurrentSaveCost);
			int lives = game.Lives;
			Assert.True(game.saveMeWithLifes());
			Assert.Equal(lives - cost, game.Lives);
		}

		// With 4 lives the cost of 5 cannot be paid, so saveMeWithLifes returns false and takes no
		// lives.
		game.Lives = 4;
		Assert.False(game.saveMeWithLifes());
		Assert.Equal(4, game.Lives);
	}

	[Fact]
	public void SpeedGrowsWithBuildingsAndNitroAndNitroDoublesTheScore()
	{
		GameManager game = GameManager.Instance;
		// With no buildings left the speed is 9. With 30 left it is 11, with 300 it reaches
		// MAX_SPEED, and nitroSpeed 5 then gives 23.
		Assert.Equal(9f, game.Speed);
		game.totalBuildingsLeft = 30;
		Assert.Equal(11f, game.Speed);
		game.totalBuildingsLeft = 300;
		Assert.Equal(game.MAX_SPEED, game.Speed);
		game.nitroSpeed = 5;
		Assert.Equal(23f, game.Speed);

		game.ScoreCoefficient = 3;
		Assert.Equal(3, game.CurrentScoreCoefficient);
		// With nitroCurrentTime above zero, the coefficient of 3 doubles to 6.
		game.nitroCurrentTime = 1;
		Assert.Equal(6, game.CurrentScoreCoefficient);
	}
}

public class InventoryTests : GameTest
{
	[Fact]
	public void FirstRunGivesSyringesAndSelectsThem()
	{
		InitData();

		// A first run stocks 10 syringes and makes them the current missile. An unknown item id
		// gives null from addToInventory.
		StoreItem syringe = InventoryManager.Instance.getItem("missile_syringe");
		Assert.Equal(10, syringe.amountInInventory);
		Assert.Equal("missile_syringe", InventoryManager.Instance.CurrentMissile);
		Assert.True(syringe.isSelected);
		Assert.Null(InventoryManager.Instance.addToInventory("no_such_item"));
	}

	[Fact]
	public void NewMissileIsSelectedAndFiringSpendsItDownToZero()
	{
		InitData();
		InventoryManager inventory = InventoryManager.Instance;

		// Adding a missile selects it and clears the syringe's flag. Setting CurrentMissile later
		// moves the flag back.
		StoreItem ticket = inventory.addToInventory("missile_ticket");

		Assert.Equal("missile_ticket", inventory.CurrentMissile);
		Assert.True(ticket.isSelected);
		Assert.False(inventory.getItem("missile_syringe").isSelected);

		inventory.CurrentMissile = "missile_syringe";
		Assert.False(ticket.isSelected);

		// Only one shot is left, so the second fire finds none and the count stays at 0 instead of
		// going below it.
		ticket.amountInInventory = 1;
		inventory.fire(ticket);
		inventory.fire(ticket);
		Assert.Equal(0, ticket.amountInInventory);
	}

	[Fact]
	public void UpgradesClimbTheCostLadderAndRatios()
	{
		InitData();
		InventoryManager inventory = InventoryManager.Instance;
		StoreItem shield = inventory.getItem("upgrade_shield");
		// After each upgrade, cost holds the next level's price and the ratio holds the current
		// bonus. For example, after the first upgrade they read 3000 and 3; MenuTests pays 1000
		// for that first level.
		int[] costs = { 3000, 5500, 11000, 15000 };
		float[] ratios = { 3, 6, 9, 14 };
		for (int level = 0; level < 4; level++)
		{
			inventory.updateUpgradeItem(shield);
			Assert.Equal(costs[level], shield.cost);
			Assert.Equal(ratios[level], inventory.getShieldUpgradeRatio());
		}
		// At level four the description ends in 21%, while the fifth upgrade sets the ratio to 19
		// at the top level of 5.
		Assert.EndsWith("21%", shield.description);
		inventory.updateUpgradeItem(shield);
		Assert.Equal(19f, inventory.getShieldUpgradeRatio());
		Assert.Equal(5, inventory.upgradeItemValue("upgrade_shield"));
		// Nitro was never upgraded and an unknown id has no level, so both read 0.
		Assert.Equal(0, inventory.getNitroUpgradeRatio());
		Assert.Equal(0, inventory.upgradeItemValue("no_such_upgrade"));
	}

	[Fact]
	public void CarsAreKeptOnce()
	{
		InitData();
		InventoryManager inventory = InventoryManager.Instance;
		Assert.True(inventory.carExist("taxi"));
		Assert.False(inventory.carExist("police_taxi"));

		// Adding the same car twice keeps a single entry, placed after the starting taxi.
		inventory.addCarToInventory("police_taxi");
		inventory.addCarToInventory("police_taxi");

		Assert.Equal(new[] { "taxi", "police_taxi" }, inventory.carsInventoryList);
	}

	[Fact]
	public void InventoryIsSavedAndLoaded()
	{
		InitData();
		InventoryManager inventory = InventoryManager.Instance;
		inventory.addToInventory("missile_ticket");
		inventory.updateUpgradeItem(inventory.getItem("upgrade_nitro"));
		inventory.updateUpgradeItem(inventory.getItem("upgrade_nitro"));
		inventory.addCarToInventory("police_taxi");
		// GameManager.save also writes the inventory. After the restart, the ticket stock and its
		// selection come back, as do nitro level 2 with its next cost of 5500 and the new car.
		GameManager.Instance.save();

		ResetData();
		InitData();

		inventory = InventoryManager.Instance;
		Assert.Equal(10, inventory.getItem("missile_ticket").amountInInventory);
		Assert.Equal("missile_ticket", inventory.CurrentMissile);
		Assert.Equal(2, inventory.upgradeItemValue("upgrade_nitro"));
		Assert.Equal(5500, inventory.getItem("upgrade_nitro").cost);
		Assert.True(inventory.carExist("police_taxi"));
	}
}

public class MissionTests : GameTest
{
	public MissionTests()
	{
		// Notices need a NotificationManager to reach the screen, and no scene is loaded in these
		// tests.
		new GameObject("NotificationManager", typeof(NotificationManager));
		InitData();
	}

	/// <summary>
	/// Looks up a mission by its index in the current level's set; an index past the end of the set
	/// gives null.
	/// </summary>
	static StatItem Mission(int id)
	{
		return StatisticsManager.Instance.getItemInCurrentLevel(id);
	}

	[Fact]
	public void ProgressCountsByTypeAndIsCappedAtTheGoalWithOneNotice()
	{
		StatisticsManager missions = StatisticsManager.Instance;
		// collect_money counts 5 toward mission 0, while a syringe use counts for no current
		// mission.
		missions.includeAction("collect_money", string.Empty, 5);
		missions.includeAction("use_missile", "missile_syringe", 1);
		Assert.Equal(5, Mission(0).Value);
		Assert.Equal(0, Mission(2).Value);

		// Adding 50 more is capped at the goal of 20, and finishing shows a notice whose text has
		// two spaces before the number.
		missions.includeAction("collect_money", string.Empty, 50);
		Assert.Equal(20, Mission(0).Value);
		Assert.True(WaitFor("You finish Mission  1"));
		// Once the notice has had time to leave, one more coin and one frame must not bring it
		// back.
		Engine.Wait(2.1f);

		missions.includeAction("collect_money", string.Empty, 1);
		Engine.Step();
		Assert.False(OnScreen("You finish Mission  1"));
		Assert.Null(Mission(3));
	}

	[Fact]
	public void SubtypedMissionCountsOnlyItsSubtype()
	{
		// A score coefficient of 2 together with filterByLevel switches to the second level's
		// missions. Their subtypes must match, so only "left" money and ticket missiles count.
		GameManager.Instance.ScoreCoefficient = 2;
		StatisticsManager missions = StatisticsManager.Instance;
		missions.filterByLevel();

		missions.includeAction("collect_money", string.Empty, 1);
		missions.includeAction("use_missile", "missile_syringe", 1);
		Assert.Equal(0, Mission(0).Value);
		Assert.Equal(0, Mission(2).Value);

		missions.includeAction("collect_money", "left", 1);
		missions.includeAction("use_missile", "missile_ticket", 1);
		Assert.Equal(1, Mission(0).Value);
		Assert.Equal(1, Mission(2).Value);
	}

	[Fact]
	public void ThreeDoneMissionsLevelUp()
	{
		StatisticsManager missions = StatisticsManager.Instance;
		// Two missions reach their goals without any level change. The third, one neutral cargo
		// blown, raises the coefficient to 2 and loads the next level, whose first mission needs
		// "left" money.
		missions.includeAction("collect_money", string.Empty, 20);
		missions.includeAction("collect_score", string.Empty, 300);
		Assert.Equal(1, GameManager.Instance.ScoreCoefficient);

		missions.includeAction("blow_cargo", "neutral", 1);

		Assert.Equal(2, GameManager.Instance.ScoreCoefficient);
		Assert.Equal("collect_money", Mission(0).type);
		Assert.Equal("left", Mission(0).subType);
		Assert.True(WaitFor("Level UP!", 8));
	}

	[Fact]
	public void OneGameMissionResetsUnlessDone()
	{
		StatisticsManager missions = StatisticsManager.Instance;
		missions.includeAction("collect_score", string.Empty, 100);
		missions.includeAction("collect_money", string.Empty, 3);

		// The score mission, at 100, is below its goal and goes back to 0, while the money mission
		// keeps its 3. A score of 300 reaches the goal and survives the next reset.
		missions.ResetUnfinishedLevelMissions();

		Assert.Equal(0, Mission(1).Value);
		Assert.Equal(3, Mission(0).Value);

		missions.includeAction("collect_score", string.Empty, 300);
		missions.ResetUnfinishedLevelMissions();
		Assert.Equal(300, Mission(1).Value);
	}

	[Fact]
	public void MissionClosedByMoneyIsDone()
	{
		// Closing mission 1 shows its notice numbered 2 with a single space. Id 3 names no mission
		// here and must not close mission 0.
		StatisticsManager.Instance.CloseMissionByMoney(1);
		StatisticsManager.Instance.CloseMissionByMoney(3);

		Assert.True(Mission(1).isDone);
		Assert.False(Mission(0).isDone);
		Assert.True(WaitFor("You finish Mission 2"));
	}

	[Fact]
	public void ProgressIsSavedAndReloaded()
	{
		// Only mission 0 made progress, so after the restart it reads 7 and mission 1 still reads
		// 0.
		StatisticsManager.Instance.includeAction("collect_money", string.Empty, 7);
		GameManager.Instance.save();

		ResetData();
		InitData();

		Assert.Equal(7, Mission(0).Value);
		Assert.Equal(0, Mission(1).Value);
	}

	[Fact]
	public void DailyChallengePaysItsCoinsOnceADay()
	{
		GameManager game = GameManager.Instance;
		// The bonus is open. The first two collections pay nothing; the third pays 500, closes the
		// bonus for the day and shows the notice. A fourth collection leaves dailyBonusAmount at 3
		// and the coins at 500.
		Assert.True(game.DailyBonusEnabled());
		game.CollectDailyItem();
		game.CollectDailyItem();
		Assert.Equal(0, game.TotalMoney);

		game.CollectDailyItem();

		Assert.Equal(500, game.TotalMoney);
		Assert.Equal(0, game.lastDalyBonusWin);
		Assert.False(game.DailyBonusEnabled());
		Assert.True(WaitFor("daily challenge complete"));

		game.CollectDailyItem();
		Assert.Equal(3, game.dailyBonusAmount);
		Assert.Equal(500, game.TotalMoney);
	}
}

public class LocaleAndMatrixTests
{
	[Fact]
	public void TranslationsFallBackForMissingLanguageAndId()
	{
		LocaleManager locale = LocaleManager.Instance;
		// An unknown id and a language with no entries each give their own fallback text.
		Assert.Equal("Play", locale.getTranslate("play"));
		Assert.Equal("there are not transtate for this ID nothing", locale.getTranslate("nothing"));
		locale.currentLanguage = "de";
		try
		{
			Assert.Equal("no translate for this language", locale.getTranslate("play"));
		}
		finally
		{
			// LocaleManager is not reset between tests, so the language is put back even when the
			// assert fails.
			locale.currentLanguage = "en";
		}
	}

	[Fact]
	public void PassabilityMatrixKeepsFreeCells()
	{
		PassabilityMatrix matrix = new PassabilityMatrix();
		// Setting m2 and b3 removes cells 4 and 8 from the free list. Because the centre cell 4 is
		// taken, isCentralHolesFree is false.
		matrix.m2 = true;
		matrix.b3 = true;
		Assert.Equal(new[] { 0, 1, 2, 3, 5, 6, 7 }, matrix.toFreeHolesArrays());
		Assert.False(matrix.isCentralHolesFree());

		PassabilityMatrix other = new PassabilityMatrix();
		other.t1 = true;
		// comparePassability adds the other matrix's taken cell 0 to this matrix, leaving 6 free,
		// and does not copy this matrix's cells into the other.
		matrix.comparePassability(other);
		Assert.Equal(6, matrix.FreeHolesCount);
		Assert.False(other.m2);

		// Indexes outside 0 to 8 are ignored, so the free count stays at 6.
		matrix.setTrue(9);
		matrix.setTrue(-1);
		Assert.Equal(6, matrix.FreeHolesCount);
		int free = matrix.getRandomFreePosition();
		Assert.Contains(free, matrix.toFreeHolesArrays());

		bool[] all = new bool[9];
		Array.Fill(all, true);
		// With all nine cells taken there is no free position, so the result is -1.
		matrix.toValues(all);
		Assert.Equal(-1, matrix.getRandomFreePosition());
	}
}
