/*
 * Checks what the board's pickups do: food grows the snake, scores and brings new food plus an
 * enemy; coins pay and time out; power-ups appear after an eat, set a bonus and time out; an enemy
 * ends the round. Pickups are placed on the cell in front of the head, and timings are counted in
 * 1/60 s frames.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class FoodTests : Round
{
    // Food grows the snake, scores, counts, and brings new food and an enemy.
    [Fact]
    public void EatingFoodGrowsScoresCountsAndSpawnsFoodAndAnEnemy()
    {
        Play(difficulty: 1);
        GameObject food = Food(false);
        Eat(food);
        // The snake starts with two parts, so one food makes three; difficulty 1 pays 10 points.
        Assert.Equal(3, snake.SnakeParts.Count);
        Assert.Equal("10", Text("Score"));
        Assert.Equal("1/10", Text("Food"));
        Assert.False(food.activeInHierarchy);
        Assert.Single(GameObject.FindGameObjectsWithTag("food"));
        // The enemy spawns at the head's position, the cell where the food was eaten.
        Assert.Equal(Head, GameObject.FindGameObjectWithTag("enemy").transform.position);
        Assert.Contains("sound: foodSound", log.ToString());
    }

    [Theory]
    [InlineData(-1, 10)]
    [InlineData(2, 25)]
    [InlineData(3, 40)]
    [InlineData(4, 65)]
    public void DoublePointsRiseWithTheShopTier(int tier, int points)
    {
        // One food at difficulty 0 pays 5; with double points that becomes 10 with no shop item,
        // and 25, 40 or 65 with item 2, 3 or 4 unlocked.
        Play();
        if (tier >= 0) info.unlockShopItems[tier] = true;
        gm.hasPowerUpX2 = true;
        gm.GiveScore();
        Assert.Equal(points, gm.score);
    }

    [Fact]
    public void TheShopTierAddsItsFlatBonusOnEveryFood()
    {
        Play();
        info.unlockShopItems[4] = true;
        gm.GiveScore();
        // Without double points, item 4 alone raises the 5 for a food to 25.
        Assert.Equal(25, gm.score);
    }

    [Fact]
    public void KillingAnEnemyAddsItsPoints()
    {
        Play(difficulty: 2);
        info.unlockShopItems[3] = true;
        gm.hasPowerUpX2 = true;
        gm.KilledEnemy();
        Assert.Equal("90", Text("Score"));
    }

    // A coin gives two coins, new food and an enemy; an uneaten one leaves after 6 s.
    [Fact]
    public void CoinGivesTwoCoinsNewFoodAndAnEnemy()
    {
        Play();
        Eat(Food(true));
        Assert.Equal("2", Text("Coins"));
        Assert.Equal(0, gm.foodCounter);
        Assert.Equal(0, gm.score);
        Assert.Single(GameObject.FindGameObjectsWithTag("food"));
        Assert.Equal(Head, GameObject.FindGameObjectWithTag("enemy").transform.position);
    }

    [Fact]
    public void AnUneatenCoinLeavesAfterSixSecondsAndNewFoodAppears()
    {
        Play();
        GameObject coin = Food(true);
        // Six seconds are 360 frames, and the checks at 356 and 368 frames fall on either side of
        // it.
        Step(356);
        Assert.True(coin.activeInHierarchy);
        Step(12);
        Assert.False(coin.activeInHierarchy);
        Assert.Single(GameObject.FindGameObjectsWithTag("food"));
    }

    // After an eat a power-up may come 0.5 s later; taken, it gives a bonus shown with its kind.
    [Fact]
    public void AfterAnEatAPowerUpMayComeAndTakingItGivesABonus()
    {
        Play();
        Move();
        Click("Pause");
        GameObject powerUp = null;
        // The power-up is a chance draw, so the eat is repeated up to 60 times while paused: 29
        // frames after each eat there is still no power-up (0.5 s is 30 frames), and three frames
        // later one may have appeared.
        for (int i = 0; i < 60 && powerUp == null; i++)
        {
            Put(Food(true), Head.x, Head.y);
            Step(1);
            Park(GameObject.FindGameObjectWithTag("food"));
            Step(28);
            Assert.Null(GameObject.FindGameObjectWithTag("powerup"));
            Step(3);
            powerUp = GameObject.FindGameObjectWithTag("powerup");
        }
        Assert.NotEqual(Head, powerUp.transform.position);
        Click("Back");
        Eat(powerUp);
        Assert.True(gm.hasPowerUpSwitch ^ gm.hasPowerUpX2);
        Assert.Equal(gm.hasPowerUpX2 ? "Double points" : "Reversed controls", Text("Bonus"));
    }

    [Fact]
    public void TheBonusCountsDownFromSevenSecondsThenBothClear()
    {
        Play();
        Eat(PowerUp());
        // The enemy brought by the eat is removed so the snake can run out the timer.
        Object.Destroy(GameObject.FindGameObjectWithTag("enemy"));
        // 180 frames are 3 s, leaving 4 of the 7; after 430 frames in all, the bonus has ended and
        // the timer shows 7 again.
        Step(180);
        Assert.Equal("4", Text("Bonus time"));
        Step(250);
        Assert.False(gm.hasPowerUpSwitch || gm.hasPowerUpX2);
        Assert.Equal("", Text("Bonus"));
        Assert.Equal("7", Text("Bonus time"));
    }

    [Fact]
    public void WithShopItemSixAPowerUpAlwaysDoublesAndClearsReversal()
    {
        Play();
        info.unlockShopItems[6] = true;
        gm.hasPowerUpSwitch = true;
        Eat(PowerUp());
        Assert.True(gm.hasPowerUpX2);
        Assert.False(gm.hasPowerUpSwitch);
    }

    [Fact]
    public void AnUntakenPowerUpLeavesAfterEightSeconds()
    {
        Play();
        GameObject powerUp = PowerUp();
        Put(powerUp, 6.5f, 5.5f);
        // Eight seconds are 480 frames: the power-up is still there at 470 and gone by 485, and
        // powerUpSpawned is cleared.
        Step(470);
        Assert.True(powerUp.activeInHierarchy);
        Step(15);
        Assert.False(powerUp.activeInHierarchy);
        Assert.False(gm.powerUpSpawned);
    }

    // An enemy's collider waits until the head has left its cell; meeting it loses.
    [Fact]
    public void AnEnemyWaitsForTheHeadToLeaveThenEndsTheRound()
    {
        Play();
        Eat(Food(false));
        GameObject enemy = GameObject.FindGameObjectWithTag("enemy");
        Step(1);
        // The collider stays off while the head is on the enemy's cell and turns on once the head
        // has moved off.
        Assert.False(enemy.GetComponent<BoxCollider2D>().enabled);
        Move();
        Assert.True(enemy.GetComponent<BoxCollider2D>().enabled);
        Put(enemy, Head.x, Head.y + 1);
        Move();
        Step(1);
        Assert.True(gm.gameHasEnded);
        Assert.NotNull(GameObject.Find("You lost"));
    }
}
