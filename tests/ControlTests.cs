/*
 * Checks how Level1 reads input through the Round helpers: keys, arrow keys and on-screen arrows
 * turning the snake, queued and dropped turns, reversed controls, firing with its cooldown, and
 * pause. Each test starts with the head at (-5.5, 0.5) heading up, so one Move puts it at (-5.5,
 * 1.5) before any turn is given.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ControlTests : Round
{
    // Letters, arrow keys and the on-screen arrows turn the snake.
    [Fact]
    public void KeysArrowKeysAndOnScreenArrowsTurnTheSnake()
    {
        Play();
        Move();
        // "d" turns right, so the next step goes from (-5.5, 1.5) to (-4.5, 1.5).
        Step(1, "d");
        Move();
        Assert.Equal(new Vector3(-4.5f, 1.5f), Head);
        Click("Up arrow");
        Move();
        Assert.Equal(new Vector3(-4.5f, 2.5f), Head);
        Step(1, KeyCode.LeftArrow);
        Move();
        Assert.Equal(new Vector3(-5.5f, 2.5f), Head);
    }

    [Fact]
    public void ATurnOppositeTheHeadingIsIgnored()
    {
        Play();
        Move();
        // Heading up, "s" asks for the reverse and is ignored: the head goes on to (-5.5, 2.5).
        Step(1, "s");
        Move();
        Assert.Equal(new Vector3(-5.5f, 2.5f), Head);
    }

    [Fact]
    public void TwoQuickTurnsAreTakenOnTwoSteps()
    {
        Play();
        Move();
        // Both presses land before one step: left is taken on the first step, to (-6.5, 1.5), and
        // down on the next.
        Step(1, "a");
        Step(1, "s");
        Move();
        Assert.Equal(new Vector3(-6.5f, 1.5f), Head);
        Move();
        Assert.Equal(new Vector3(-6.5f, 0.5f), Head);
    }

    [Fact]
    public void AQueuedTurnOppositeTheFirstQueuedOneIsDropped()
    {
        Play();
        Move();
        Step(1, "d");
        Step(1, "w");
        Step(1, "s");
        // The head goes one cell right, then two up to (-4.5, 3.5): the last "s" press has no
        // effect, and the snake never turns into its own body.
        Move(3);
        Assert.Equal(new Vector3(-4.5f, 3.5f), Head);
        Assert.False(gm.gameHasEnded);
    }

    [Fact]
    public void ReversedControlsSwapKeysAndOnScreenArrows()
    {
        Play();
        Move();
        gm.hasPowerUpSwitch = true;
        Step(1, "d");
        Move();
        Assert.Equal(new Vector3(-6.5f, 1.5f), Head);
        Click("Down arrow");
        Move();
        Assert.Equal(new Vector3(-6.5f, 2.5f), Head);
    }

    // A shot flies in the heading and kills the first enemy it meets.
    [Fact]
    public void FireShootsInTheHeadingAndTheShotKillsTheFirstEnemy()
    {
        Play();
        Move();
        GameObject near = Object.Instantiate(gm.enemyPrefab, new Vector3(-5.5f, 4.5f), Quaternion.identity);
        GameObject far = Object.Instantiate(gm.enemyPrefab, new Vector3(-5.5f, 6.5f), Quaternion.identity);
        Click("Fire");
        // The near enemy is three cells from the head, and at difficulty 0 the shot moves one cell
        // every three frames, so it arrives within 12 frames; the score of 5 is that kill alone.
        Step(12);
        Assert.False(near.activeInHierarchy);
        Assert.True(far.activeInHierarchy);
        Assert.Empty(Object.FindObjectsOfType<SnakeShotScritp>());
        Assert.Equal("5", Text("Score"));
    }

    [Fact]
    public void ShotsWaitForTheCooldownAndAreLostAtTheEdge()
    {
        Play();
        Move();
        // Two presses on consecutive frames give one shot; no shot after 61 frames and one after
        // 121 bound the cooldown between those counts.
        Step(1, KeyCode.LeftControl);
        Step(1, KeyCode.LeftControl);
        Assert.Single(Object.FindObjectsOfType<SnakeShotScritp>());
        Step(60);
        Assert.Empty(Object.FindObjectsOfType<SnakeShotScritp>());
        Step(1, KeyCode.LeftControl);
        Assert.Empty(Object.FindObjectsOfType<SnakeShotScritp>());
        Step(60);
        Step(1, KeyCode.LeftControl);
        Assert.Single(Object.FindObjectsOfType<SnakeShotScritp>());
    }

    // Pause stops the snake and its shots and mutes it; Exit asks, No goes back to the pause panel.
    [Fact]
    public void PauseStopsTheGameAndBackResumesIt()
    {
        Play();
        Move();
        Click("Fire");
        Click("Pause");
        Vector3 head = Head;
        Vector3 shot = One<SnakeShotScritp>().transform.position;
        Step(60);
        Assert.Equal(head, Head);
        Assert.Equal(shot, One<SnakeShotScritp>().transform.position);
        Assert.Equal(0, snake.GetComponent<AudioSource>().volume);
        Click("Exit");
        // Exit's confirmation hides Back, so No must bring back the pause panel before Back can be
        // clicked.
        Assert.Null(GameObject.Find("Back"));
        Click("No");
        Click("Back");
        Move();
        Assert.NotEqual(head, Head);
        Assert.Equal(1, snake.GetComponent<AudioSource>().volume);
    }
}
