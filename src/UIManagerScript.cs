/*
 * Fills the in-game, high-score and end-of-level texts and plays each of the game's sounds through
 * fields the scene wires in. Awake fetches the InfoImportant object by tag. Every Play method goes
 * through PlaySound, which reads that object's soundPlay flag at the moment of playing, so a
 * change takes effect from the next sound. UpdateTypeOfBonus reads the bonus flags from the
 * GameManager instead of taking them as arguments.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the in-game, high-score and end texts, and plays the game's sounds while sound is on.
/// </summary>
public class UIManagerScript : MonoBehaviour
{
    [SerializeField] private GameManager gameManagerScript;

    [SerializeField] private Text scoreText;

    [SerializeField] private Text foodText;

    [SerializeField] private Text coinsText;

    [SerializeField] private Text powerUpTimeText;

    [SerializeField] private Text typeOfBonusText;

    [SerializeField] private Text scoreNewHighScoreText;

    [SerializeField] private Text newScorePosText;

    // One final score text on each end panel, win and lose.
    [SerializeField] private Text[] scoreFinalTexts;

    public Text nameFinal;

    [SerializeField] private AudioSource audioSource;

    [SerializeField] private AudioClip buttonSound;

    [SerializeField] private AudioClip foodSound;

    [SerializeField] private AudioClip shootSound;

    [SerializeField] private AudioClip powerUpSound;

    [SerializeField] private AudioClip powerDownSound;

    [SerializeField] private AudioClip winningSound;

    [SerializeField] private AudioClip losingSound;

    [SerializeField] private AudioClip newHighscoreSound;

    private InfoImportantFromScenesScript infoImportantFromScenesScript;

    void Awake()
    {
        // Needs an active object tagged infoimportant that carries this script when Awake runs; in
        // this program StartingScene makes it.
        infoImportantFromScenesScript = GameObject.FindGameObjectWithTag("infoimportant").GetComponent<InfoImportantFromScenesScript>();
    }

    public void UpdateScoreText(int score)
    {
        scoreText.text = score.ToString();
    }

    public void UpdateFoodText(int eaten, int needed)
    {
        foodText.text = eaten + "/" + needed;
    }

    public void UpdateCoinsText(int coins)
    {
        coinsText.text = coins.ToString();
    }

    public void UpdateTextPowerUp(float seconds)
    {
        // Format "0" rounds to a whole number: 4.6 shows as 5 and 0.4 as 0.
        powerUpTimeText.text = seconds.ToString("0");
    }

    /// <summary>
    /// Names the bonus that runs, or shows nothing when none does.
    /// </summary>
    public void UpdateTypeOfBonus()
    {
        // Reversed controls is checked first, so when both bonuses run, only it is named.
        if (gameManagerScript.hasPowerUpSwitch)
        {
            typeOfBonusText.text = "Reversed controls";
        }
        else if (gameManagerScript.hasPowerUpX2)
        {
            typeOfBonusText.text = "Double points";
        }
        else
        {
            typeOfBonusText.text = "";
        }
    }

    public void UpdateScoreNewHighScore(int score)
    {
        scoreNewHighScoreText.text = score.ToString();
    }

    public void UpdateNewScorePos(int position)
    {
        newScorePosText.text = position.ToString();
    }

    public void UpdateScoreFinalText(int score)
    {
        // Writes the same score to both end panels, so whichever one is shown next is already
        // filled.
        foreach (Text scoreFinalText in scoreFinalTexts)
        {
            scoreFinalText.text = score.ToString();
        }
    }

    public void PlayButtonSound()
    {
        PlaySound(buttonSound);
    }

    public void PlayFoodSound()
    {
        PlaySound(foodSound);
    }

    public void PlayShootSound()
    {
        PlaySound(shootSound);
    }

    public void PlayPowerUp()
    {
        PlaySound(powerUpSound);
    }

    public void PlayPowerDown()
    {
        PlaySound(powerDownSound);
    }

    public void PlayWinningSound()
    {
        PlaySound(winningSound);
    }

    public void PlayLosingSound()
    {
        PlaySound(losingSound);
    }

    public void PlayNewHighscore()
    {
        PlaySound(newHighscoreSound);
    }

    void PlaySound(AudioClip clip)
    {
        // The flag is read on every call, not cached, so turning sound off silences the next clip
        // at once.
        if (infoImportantFromScenesScript.soundPlay)
        {
            audioSource.PlayOneShot(clip);
        }
    }
}
