using UnityEngine;
using UnityEngine.UI;
using TMPro;

//This script is responsible for retry screen that appears after loose.
public class RetrySceneController : MonoBehaviour {

    [SerializeField] TMP_Text progressText, scoreText;
    [SerializeField] Transform progressBar;
    [SerializeField] TMP_Text bestScoreText;

    SceneController sceneController;
    GameStatus gameStatus;

    /// <summary>
    /// Countdown length in seconds. It has to equal the 9f divisor below so the bar starts full.
    /// </summary>
    float currentAmount = 9f;    
    float speed = 1f;             

    void Start()
    {
        sceneController = FindObjectOfType<SceneController>();
        gameStatus = FindObjectOfType<GameStatus>();

        //shows the bestscore and the current run score on the retry screen
        scoreText.text = Mathf.RoundToInt(gameStatus.score).ToString();
        bestScoreText.text = "BEST " + Mathf.RoundToInt(PlayerPrefs.GetFloat("bestScore")).ToString();
    }

    void Update()
    {
        //starts a path filling up and countdown till 0
        if (currentAmount >= 0)
        {
            // Time.deltaTime follows Time.timeScale, so a slowed time scale stretches the
            // countdown.
            currentAmount -= speed * Time.deltaTime;

            //every second current seconds are changed to the text
            progressText.text = ((int)currentAmount).ToString();
        }

        // Example: 4.5 seconds left gives 4.5 / 9 = 0.5, a half-filled bar.
        progressBar.GetComponent<Image>().fillAmount = currentAmount / 9f;

        //when the countdown is over the start scene is loaded
        if (currentAmount < 0.1){
            // Runs every frame from the moment the count drops below 0.1 until the scene changes.
            sceneController.LoadStartScene();
        }
    }
}
