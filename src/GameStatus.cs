/*
 * Keeps the score, level index, health and retry counters for a run and persists them under
 * PlayerPrefs keys. Awake reads the saved values, Update adds score while gameActive is set, and
 * Save, IncreaseAttempt and ResetGame write values back; Load builds a PlayerData snapshot from
 * prefs without touching the fields. PauseGame toggles the global time scale.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// A plain serializable carrier for the values that move between the GameStatus fields and
/// PlayerPrefs.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public int currentLevelIndex;
    public int playerHealth;
    public float score;
    public string playerModelName;
    public int attempt;
    public int retryCount;
    public float bestScore;
}

public class GameStatus : MonoBehaviour
{

    public TMP_Text scoreText;
    public int playerHealth;
    public float score;
    public bool gameActive;
    public GameObject retryScene;
    public int attempt = 0;
    public int retryCount = 0;
    public float bestScore;
    public int currentLevelIndex = 0;
    
    [SerializeField] bool selfLevelManage = false;
    public bool gamePause = false;
    [SerializeField] GameObject pauseImage;
    public string playerModelName = "playerSprite";
    // Use this for initialization
    void Awake()
    {
        // Score always comes from prefs, but the other values load only when selfLevelManage is
        // false; otherwise the inspector values stand. Missing keys read as 0.
        score = PlayerPrefs.GetFloat("score");
        if(selfLevelManage == false)
        {
            currentLevelIndex = PlayerPrefs.GetInt("currentLevelIndex");
            attempt = PlayerPrefs.GetInt("attempt");
            retryCount = PlayerPrefs.GetInt("retryCount");
            playerHealth = PlayerPrefs.GetInt("playerHealth");
            bestScore = PlayerPrefs.GetFloat("bestScore");
        }
    }
    void Start()
    {
        if (scoreText)
        {
            scoreText.text = Mathf.RoundToInt(score).ToString();
        }
    }
    void Update ()
    {
        if(gameActive == true)
        {
            // Adds 8 points per second of scaled time, so 2.5 s gives 20 and a paused game adds
            // nothing; scoreText must be assigned here.
            score += Time.deltaTime * 8f;
            scoreText.text = Mathf.RoundToInt(score).ToString();
        }
	}
    public void Save()
    {
        PlayerData data = new PlayerData();
        data.currentLevelIndex = this.currentLevelIndex;
        // Health comes from the scene's Player rather than from the playerHealth field, so a
        // Player must exist when Save runs.
        data.playerHealth = FindObjectOfType<Player>().playerHealth;
        // The best score is written only when it is beaten; otherwise the stored value is kept.
        if(score > PlayerPrefs.GetFloat("bestScore"))
        {
            data.bestScore = score;
            PlayerPrefs.SetFloat("bestScore", data.bestScore);

        }
        data.score = score;

        PlayerPrefs.SetInt("currentLevelIndex", data.currentLevelIndex);
        PlayerPrefs.SetInt("playerHealth", data.playerHealth);
        PlayerPrefs.SetFloat("score", data.score);
    }
    public void LoadPlayerSprite()
    {
        PlayerData data = new PlayerData();
        data.playerModelName = PlayerPrefs.GetString("playerModelName");
    }
    public PlayerData Load()
    {
        PlayerData data = new PlayerData();
        data.currentLevelIndex = PlayerPrefs.GetInt("currentLevelIndex");
        data.playerHealth = PlayerPrefs.GetInt("playerHealth");
        data.score = PlayerPrefs.GetFloat("score");
        data.bestScore = PlayerPrefs.GetFloat("bestScore");
        data.playerModelName = PlayerPrefs.GetString("playerModelName");
        return data;
    }
    public void SetGameActive()
    {
        gameActive = true;
    }
    public void SetGamePasive()
    {
        gameActive = false;
    }
    public void IncreaseAttempt()
    {
        attempt++;
        retryCount++;
        PlayerData data = new PlayerData();
        data.attempt = attempt;
        data.retryCount = retryCount;

        PlayerPrefs.SetInt("attempt", data.attempt);
        PlayerPrefs.SetInt("retryCount", data.retryCount);

    }
    public void ResetGame()
    {
        // Only prefs change here: attempt and bestScore keep their saved values, and this
        // instance's fields stay as they are.
        PlayerPrefs.SetInt("currentLevelIndex", 0);
        PlayerPrefs.SetInt("playerHealth", 0);
        PlayerPrefs.SetInt("retryCount", 0);
        PlayerPrefs.SetFloat("score", 0);
    }
    public void IncreaseLevel()
    {
        currentLevelIndex++;
    }
    public int GetCurrentLevelIndex()
    {
        return currentLevelIndex;
    }
    public float GetCurrentScore()
    {
        return score;
    }
    public void PauseGame()
    {
        // Each call flips the state; timeScale 0 also halts Update's score growth, and resuming
        // restores it to 1.
        if (gamePause)
        {
            gamePause = false;
            pauseImage.SetActive(false);
            Time.timeScale = 1;
        }
        else if(gamePause == false)
        {
            gamePause = true;
            Time.timeScale = 0;
            pauseImage.SetActive(true);
        }
    }
}
