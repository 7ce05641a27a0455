/*
 * Drives the main menu by clicking button labels after StartGame, then checks the data managers:
 * garage purchases and the sound, leaderboard and ads buttons. OpenGarage sets the coin total
 * before opening the garage, so each purchase starts from a known balance.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu's buttons, the garage and the ads button, pressed as a player does.
/// </summary>
public class MenuTests : GameTest
{
	public MenuTests()
	{
		StartGame();
	}

	static void OpenGarage(int coins)
	{
		GameManager.Instance.TotalMoney = coins;
		Assert.True(Engine.Click("Garage"));
	}

	[Fact]
	public void BoughtMissileIsPaidHeldAndSelected()
	{
		OpenGarage(1000);

		Assert.True(Engine.Click("Buy Ticket to hell"));

		// The ticket costs 800 of the 1000 coins, arrives as ten missiles and is selected at once.
		Assert.Equal(200, GameManager.Instance.TotalMoney);
		Assert.Equal(10, InventoryManager.Instance.getItem("missile_ticket").amountInInventory);
		Assert.Equal("missile_ticket", InventoryManager.Instance.CurrentMissile);
		Assert.True(Engine.Click("Use Syringe"));
		Assert.Equal("missile_syringe", InventoryManager.Instance.CurrentMissile);
	}

	[Fact]
	public void TooFewCoinsBuyNothingAndShowANotice()
	{
		OpenGarage(999);

		// 999 coins cannot pay for the magnet, so a notice shows, no coins leave and the level
		// stays at 0.
		Assert.True(Engine.Click("Buy MAGNET"));

		Assert.True(OnScreen("Not enough coins"));
		Assert.Equal(999, GameManager.Instance.TotalMoney);
		Assert.Equal(0, InventoryManager.Instance.upgradeItemValue("upgrade_magnet"));
	}

	[Fact]
	public void UpgradeIsBoughtUpToLevelFive()
	{
		OpenGarage(40000);

		// Five buys at 1000, 3000, 5500, 11000 and 15000 cost 35500 in total, leaving 4500, and
		// the buy button disappears at the top level.
		for (int level = 1; level <= 5; level++) Assert.True(Engine.Click("Buy SHIELD"));

		Assert.Equal(5, InventoryManager.Instance.upgradeItemValue("upgrade_shield"));
		Assert.Equal(40000 - 1000 - 3000 - 5500 - 11000 - 15000, GameManager.Instance.TotalMoney);
		Assert.False(OnScreen("[Buy SHIELD]"));
	}

	[Fact]
	public void SkippedMissionIsDoneAndSaved()
	{
		OpenGarage(8000);

		// The skip costs all 8000 coins, and the closed mission survives a restart.
		Assert.True(Engine.Click("Buy Skip second mission"));

		Assert.Equal(0, GameManager.Instance.TotalMoney);
		ResetData();
		InitData();
		Assert.True(StatisticsManager.Instance.getItemInCurrentLevel(1).isDone);
	}

	[Fact]
	public void SoundButtonStopsAndPlaysTheTheme()
	{
		Engine.Wait(0.5f);
		Assert.True(OnScreen("(playing gameMusic)"));

		Assert.True(Engine.Click("Sound off"));
		Assert.False(OnScreen("(playing gameMusic)"));

		Assert.True(Engine.Click("Sound on"));
		Assert.True(OnScreen("(playing gameMusic)"));
	}

	[Fact]
	public void LeaderboardButtonShowsTheBoard()
	{
		Engine.Wait(0.2f);

		// The leaderboard is only logged, so the test reads standard error to check it.
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID", Logged(() => Engine.Click("Leaderboard")));
	}

	[Fact]
	public void AdsButtonPlaysAnAd()
	{
		Assert.True(OnScreen("[Watch ad]"));

		Assert.Contains("showAdnsHndler Finished", Logged(() => Engine.Click("Watch ad")));
	}
}
