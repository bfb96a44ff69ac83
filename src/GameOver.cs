/*
 * On start, shows the rounded current score, requests an interstitial ad and submits that score;
 * RestartGame clears the saved progress before loading the start scene.
 */
using UnityEngine;
using TMPro;

public class GameOver : MonoBehaviour
{
    SceneController sceneController;
    [SerializeField] TMP_Text scoreText;
    GameStatus gameStatus;

	// Use this for initialization
	void Start ()
    {
        gameStatus = FindObjectOfType<GameStatus>();
        scoreText.text = Mathf.RoundToInt(gameStatus.GetCurrentScore()).ToString();
        AdController.DisplayInterstitial();
        PGS.SubmitScore(Mathf.RoundToInt(gameStatus.GetCurrentScore()));

    }
    public void RestartGame()
    {
        gameStatus.ResetGame();
        sceneController = FindObjectOfType<SceneController>();
        sceneController.LoadStartScene();
    }
}
