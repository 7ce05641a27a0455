/*
 * Feeds purchase and reward reports to the store code in a running game and checks what is
 * credited. An in-app pack adds its coins and lives a few frames after the report, and an unknown
 * sku adds nothing. A store button press fails unpaid, and earned Tapjoy points become coins.
 */
using OnePF;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	public StoreTests()
	{
		StartGame();
	}

	[Theory]
	[InlineData(InAppController.COINS_45000, 45000, 0)]
	[InlineData(InAppController.LIVES_120, 0, 120)]
	[InlineData(InAppController.LIVES_COINS_100, 100000, 100)]
	[InlineData("unknown_sku", 0, 0)]
	public void BoughtPackIsCredited(string sku, int coins, int lives)
	{
		int money = GameManager.Instance.TotalMoney, oldLives = GameManager.Instance.Lives;

		OpenIABEventManager.ReportPurchase(sku);
		Engine.Step(3);

		Assert.Equal(money + coins, GameManager.Instance.TotalMoney);
		Assert.Equal(oldLives + lives, GameManager.Instance.Lives);
	}

	[Fact]
	public void StoreBuyButtonIsAnsweredUnpaidAndCreditsNothing()
	{
		Assert.True(Engine.Click("Store"));

		string log = Logged(() =>
		{
			Assert.True(Engine.Click("Buy 100000 coins and 100 lives"));
			Engine.Wait(1);
		});

		// The failure is only logged, so the log is read; money and lives keep their defaults of 0
		// and 5.
		Assert.Contains("OnPurchaseFailedEvent", log);
		Assert.Equal(0, GameManager.Instance.TotalMoney);
		Assert.Equal(5, GameManager.Instance.Lives);
	}

	[Fact]
	public void EarnedTapjoyPointsAreAddedToTheCoins()
	{
		TapjoyPlugin.EarnPoints(300);
		Engine.Step(2);

		Assert.Equal(300, GameManager.Instance.TotalMoney);
		Assert.Contains("Coins: 300", Engine.Screen());
	}
}
