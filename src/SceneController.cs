using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//This script is responsible for scene's buttons and object positioning assigning. Basically, whats on a screen
public class SceneController : MonoBehaviour {

    /// <summary>
    /// StartGame and LoadNextScene read this field; LoadNextScene loads the build index right after
    /// it.
    /// </summary>
    public int currentSceneIndex;
    GameStatus gameStatus;

    [SerializeField] GameObject tutorialScreen;      //game object that holds a tutorial canvas
    bool tutorial = false;                           //determines what tutorial potision is active or not

    [SerializeField] GameObject creditsScreen;       //game object that holds a credits canvas
    bool credits = false;                            //determines what credits position is active or not

    [SerializeField] GameObject audioOnIconHolder, audioOffIconHolder;   //holds audio icons that indicates audio is on and off

    public GameObject noadsButton;     //holds removeadsbutton

    bool audioOn = true;

    void Start()
    {
        //defines current scene number
        currentSceneIndex = SceneManager.GetActiveScene().buildIndex;

        //reference for gamestatus class
        gameStatus = FindObjectOfType<GameStatus>();

        //defines game's audio state
        AudioIconSetter();

        //removes the no ads button if the player already bought ads removal
        if(PlayerPrefs.GetInt("noads", 0) == 1)
        {
            // A "noads" value of 1 in PlayerPrefs marks the purchase. Destroy affects only this
            // scene's button, so the check runs again on every Start.
            Destroy(noadsButton);
        }
    }

    //different public methods that get attached to buttons. they load different scenes and calls other methods that do not use scene loading.
    public void LoadStartScene(){
        gameStatus.ResetGame();
        // Build index 0 has to stay the start scene in the build settings.
        SceneManager.LoadScene(0);    //it means that start scene index is zero and it always the first scene in buildsettings scene list
    }

    public void StartGame(){
        // Only the scene with index 0 moves on to the next build index here.
        if (currentSceneIndex == 0){
            LoadNextScene();          //loads a scene from scene index from hirarchy of scenes
        }
    }

    public void LoadGameOverScene(){
        SceneManager.LoadScene("Game Over");
    }

    public void LoadWinScene(){
        SceneManager.LoadScene("Win Scene");
    }

    public void LoadPlayerSelectionScene()
    {
        SceneManager.LoadScene("Player Selection Scene");
    }

    public void LoadNextScene(){
        SceneManager.LoadScene(currentSceneIndex + 1);
    }

    public void LoadRetryScene(){
        //shows a rewarded ad and continues the game once the reward is given
        AdController.DisplayRewarded(new AdController.OnAdRewarded(() => {
            SceneManager.LoadScene("Game Scene");
            // LoadScene finishes on a later frame, so gameStatus is still reachable on this line.
            gameStatus.retryScene.SetActive(false);
        }));
    }

    public void QuitGame(){
        Application.Quit();
    }

    //different public methods that get attached to buttons. they does not load different scenes and does only interactions between objects.
    void AudioIconSetter(){

        //scenes without audio icons skip the icon setup
        if (audioOffIconHolder == null)
        {
            // Scenes without the icons leave the field empty and skip this setup.
            return;
        }

        // Only the exact volumes 0 and 1 are recognized; any other value leaves the icons and
        // audioOn as they are.
        if (AudioListener.volume == 0){
            audioOn = false;
            audioOffIconHolder.gameObject.SetActive(true);
            audioOnIconHolder.gameObject.SetActive(false);
        } else if (AudioListener.volume == 1){
            audioOn = true;
            audioOffIconHolder.gameObject.SetActive(false);
            audioOnIconHolder.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Switches between exactly 0 and 1, the two values AudioIconSetter recognizes.
    /// AudioListener.volume is global, so the next scene reads the same state.
    /// </summary>
    public void AudioOnOff(){
        //method that sets game's audio on and off and changes icons sprites.
        if (audioOn == true){
            AudioListener.volume = 0;
            audioOn = false;
            audioOffIconHolder.gameObject.SetActive(true);
            audioOnIconHolder.gameObject.SetActive(false);
        
        } else if (audioOn == false){
            AudioListener.volume = 1;
            audioOn = true;
            audioOffIconHolder.gameObject.SetActive(false);
            audioOnIconHolder.gameObject.SetActive(true);
        }
    }

    public void NoAdsButton(){
        // The product id "noads" has to match the id in the IAP product catalog.
        IAP.instance.BuyProductID("noads");
    }

    public void LeaderboardsButton(){
        PGS.DisplayLeaderBoards();
    }

    /// <summary>
    /// The flag starts false, so the tutorial screen should start inactive in the scene for the
    /// toggle to match.
    /// </summary>
    public void GameTutorial(){
        if (tutorial == true){
            tutorial = false;
            tutorialScreen.SetActive(false);
        }else if (tutorial == false){
            tutorial = true;
            tutorialScreen.SetActive(true);
        }
        
    }

    public void GameCredits(){
        if (credits == true){
            credits = false;
            creditsScreen.SetActive(false);
        }else if (credits == false){
            credits = true;
            creditsScreen.SetActive(true);
        }

    }

}
