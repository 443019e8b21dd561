/*
 * Checks what loading Level1 sets up: the seeded score and name tables, each level's barriers and
 * food target, the snake's stepping and wrapping, skins, the Grow button and the difficulty
 * settings. info.levelScore is set before Level1 loads, so one scene builds all three layouts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Round
{
    // The starting scene seeds the tables; Level1 builds the board and spawns food 0.02 s in.
    [Fact]
    public void StartingSceneSeedsTheTablesAndLevel1StartsWithFoodOnAFreeCell()
    {
        Menu();
        Host.Load("Level1");
        // There is no food on the first two frames after the load; it appears on the third.
        Step(2);
        Assert.Null(GameObject.FindGameObjectWithTag("food"));
        Step(1);
        Vector3 food = GameObject.FindGameObjectWithTag("food").transform.position;
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("barriers"), b => b.transform.position == food);
        Assert.NotEqual(One<SnakeScript>().transform.position, food);
        // Each level's table falls from first to last place: 190 to 100, 290 to 200 and 390 to
        // 300.
        Assert.Equal(new[] { 190, 100, 290, 200, 390, 300 }, new[] { info.top10scores[0, 0], info.top10scores[0, 9], info.top10scores[1, 0], info.top10scores[1, 9], info.top10scores[2, 0], info.top10scores[2, 9] });
        Assert.Equal("Player 1", info.top10namesLvl1[0]);
        Assert.Equal("Player 30", info.top10namesLvl3[9]);
        Assert.True(info.unlockSnakeSkins[0]);
        Assert.False(info.unlockShopItems[0]);
        Assert.Equal("0", Text("Coins"));
        Assert.Equal(15, One<SnakeScript>().maxTicTime);
        Step(12);
        // top10lvl3 holds 390 only after 12 more frames.
        Assert.Equal(390, info.top10lvl3[0]);
    }

    [Theory]
    [InlineData(1, 16, "0/10")]
    [InlineData(2, 20, "0/15")]
    [InlineData(3, 40, "0/20")]
    public void EachLevelBuildsItsBarriersAndFoodTarget(int level, int barriers, string food)
    {
        Play(level);
        Assert.Equal(barriers, GameObject.FindGameObjectsWithTag("barriers").Length);
        Assert.Equal(food, Text("Food"));
    }

    // One cell every maxTicTime frames, up at first, the body following.
    [Fact]
    public void SnakeStepsUpEveryMaxTicTimeFramesAndItsBodyFollows()
    {
        Play();
        // Play has already run 3 frames, so the level's fifteenth frame brings the first step,
        // from (-5.5, 0.5) to (-5.5, 1.5), and 15 frames later comes the next.
        Step(11);
        Assert.Equal(new Vector3(-5.5f, 0.5f), Head);
        Step(1);
        Assert.Equal(new Vector3(-5.5f, 1.5f), Head);
        Step(15);
        Assert.Equal(new Vector3(-5.5f, 2.5f), Head);
        // Each segment takes the cell held by the part ahead of it before the step.
        Assert.Equal(new Vector3(-5.5f, 1.5f), snake.SnakeParts[0].transform.position);
        Assert.Equal(new Vector3(-5.5f, 0.5f), snake.SnakeParts[1].transform.position);
    }

    [Theory]
    [InlineData(0, -5.5f, 8.5f, -5.5f, -2.5f)]
    [InlineData(1, -5.5f, -2.5f, -5.5f, 8.5f)]
    [InlineData(2, -7.5f, 3.5f, 7.5f, 3.5f)]
    [InlineData(3, 7.5f, 3.5f, -7.5f, 3.5f)]
    public void LeavingTheBoardComesInOnTheOtherSide(int heading, float x, float y, float toX, float toY)
    {
        Play();
        Move();
        // Heading 0 is up, 1 down, 2 left and 3 right; with tempPos set on an edge cell, the next
        // step leaves the board and comes in on the far side, for example from y 8.5 to -2.5 or
        // from x -7.5 to 7.5.
        snake.pressedKey = heading;
        snake.tempPos = new Vector3(x, y);
        Step(1);
        Move();
        Step(1);
        Assert.Equal(new Vector3(toX, toY), Head);
        Assert.False(gm.gameHasEnded);
    }

    // The skin picks the head, the alternating body with its tail, and the headwear.
    [Theory]
    [InlineData(0, "Snake", "")]
    [InlineData(1, "Panda", "orelhas")]
    [InlineData(2, "Cat", "orelhasGato")]
    [InlineData(3, "Unicorn", "uniHorn")]
    public void SkinPicksHeadBodyTailAndHeadwear(int skin, string name, string headwear)
    {
        Play(skin: skin);
        Click("Grow");
        // Sprite names are compared from their third character on.
        Assert.Equal(name + " head", snake.GetComponent<SpriteRenderer>().sprite.name.Substring(2));
        string[] parts = { " body 1", " body 2", " body 1", " body 2", " body 1", " body 2", " tail 1" };
        // After Grow, the seven parts alternate body 1 and body 2 and end in tail 1.
        Assert.Equal(parts.Select(p => name + p), snake.SnakeParts.Select(p => p.GetComponent<SpriteRenderer>().sprite.name.Substring(2)));
        foreach (string child in new[] { "orelhas", "orelhasGato", "uniHorn" })
        {
            Assert.Equal(child == headwear, GameObject.Find(child) != null);
        }
    }

    // The Grow button adds five segments on the tail's cell.
    [Fact]
    public void GrowAddsFiveSegments()
    {
        Play();
        Move();
        Click("Grow");
        Assert.Equal(7, snake.SnakeParts.Count);
        // After one step the tail sits at (-5.5, 0.5), and the five new segments stack on it, so 2
        // parts become 7.
        Assert.All(snake.SnakeParts.Skip(1), p => Assert.Equal(new Vector3(-5.5f, 0.5f), p.transform.position));
    }

    // The difficulty sets the snake's speed, the shot's speed and the point multiplier.
    [Theory]
    [InlineData(0, 15, 3, 5)]
    [InlineData(1, 12, 2, 10)]
    [InlineData(2, 10, 3, 20)]
    [InlineData(3, 8, 4, 40)]
    [InlineData(4, 6, 4, 60)]
    public void DifficultySetsSpeedsAndPoints(int difficulty, int snakeFrames, int shotFrames, int points)
    {
        Play(difficulty: difficulty);
        Assert.Equal(snakeFrames, snake.maxTicTime);
        Move();
        Click("Fire");
        Transform shot = One<SnakeShotScritp>().transform;
        // The shot stays on the head's cell for shotFrames - 1 frames and moves one cell up on the
        // next.
        Step(shotFrames - 1);
        Assert.Equal(Head, shot.position);
        Step(1);
        Assert.Equal(Head.y + 1, shot.position.y);
        gm.GiveScore();
        Assert.Equal(points, gm.score);
    }
}
