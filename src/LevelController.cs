/*
 * Builds levels as vertical chains of step prefabs, using the per-step settings in the levels
 * list. Start loads the saved level index, picks the player sprite and spawns that level.
 * PlayerStepIndexControl receives a step index, advances the level, spawns the following level
 * once per level and loads the win scene after the last one. SpawnStep drops each step a random
 * distance below the previous one, turns the first step into the player's platform and lays a
 * tinted background under each level.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Per-step settings; zero or negative distances, speed and value leave the prefab's existing Step
/// values in place.
/// </summary>
[System.Serializable]
public class StepType
{
    public float minDistance;
    public float maxDistance;
    public float speed;
    [Range(-1f, 1f)] public float horizontalPos;
    public int stepValue;
    public GameObject prefab;
}

[System.Serializable]
public class Level
{
    public string name;
    public List<StepType> steps;
    public Color color;
}

public class LevelController : MonoBehaviour
{

    public List<Level> levels;

    [SerializeField] TMP_Text levelText;
    [SerializeField] TMP_Text levelSignText;
    [SerializeField] Player player;
    /// <summary>
    /// Set once the following level has been spawned, and cleared when the player is on step 0 or
    /// 1.
    /// </summary>
    bool nextLevelProgressCheck;
    GameStatus gameStatus;

    float camXMin;
    float camXMax;
    float camYMin;
    /// <summary>
    /// The y from which the next step's random drop is measured; it starts at 0 and moves below
    /// each spawned step.
    /// </summary>
    float indexPosY;
    float padding;
    float stepPosX;
    float yTop;
    float yBottom;

    /// <summary>
    /// Stays false until the first step this controller spawns has been turned into the player's
    /// starting platform.
    /// </summary>
    bool gameReady;
    [SerializeField] GameObject bg;
    [SerializeField] GameObject groundParent;
    private void Start()
    {
        player = FindObjectOfType<Player>();
        gameStatus = FindObjectOfType<GameStatus>();
        gameStatus.Load();
        // Each time this scene starts, it counts as one attempt and is saved.
        gameStatus.IncreaseAttempt();
        // An empty saved name falls back to the playerSprite resource.
        if(PlayerPrefs.GetString("playerModelName") == string.Empty)
        {
            player.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("playerSprite");
        }
        else
        {
            player.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString("playerModelName"));
        }
        // Shown 1-based, so index 0 of 5 levels reads 1/5.
        levelText.text = (gameStatus.GetCurrentLevelIndex() + 1).ToString() + "/" + levels.Count.ToString();
        SpawnStep(gameStatus.GetCurrentLevelIndex());
    }

    public void PlayerStepIndexControl(int playerStepIndex)
    {
        // Reaching the last step of the current level advances the index, and the checks below
        // then see the new level.
        if(playerStepIndex >= levels[gameStatus.GetCurrentLevelIndex()].steps.Count - 1)
        {
            gameStatus.IncreaseLevel();
            levelText.text = (gameStatus.GetCurrentLevelIndex() + 1).ToString() + "/" + levels.Count.ToString();
            FBController.LevelReached(gameStatus.GetCurrentLevelIndex() + 1);
        }
        // Steps 0 and 1 re-arm the flag, and step 2 onward spawns the next level once per level,
        // while there is a next level.
        if(playerStepIndex == 0 || playerStepIndex == 1)
        {
            nextLevelProgressCheck = false;
        }
        if(playerStepIndex >= 2 && nextLevelProgressCheck == false && gameStatus.GetCurrentLevelIndex() + 1 < levels.Count)
        {
            nextLevelProgressCheck = true;
            SpawnStep(gameStatus.GetCurrentLevelIndex() + 1);
            
        }
        // With 3 levels and 5 steps in the last, step index 4 on level 2 raises the index to 3,
        // which equals Count, so the win scene loads in that same call.
        if(gameStatus.GetCurrentLevelIndex() == levels.Count && playerStepIndex == levels[(levels.Count -1)].steps.Count - 1)
        {
            FindObjectOfType<SceneController>().LoadWinScene();
        }
    }

    public void SpawnStep(int currentLevelIndex)
    {
        for(int i = 0; i < levels[currentLevelIndex].steps.Count; i++)
        {

            GameObject step = levels[currentLevelIndex].steps[i].prefab;

            float stepSizeX = step.GetComponentInChildren<SpriteRenderer>().bounds.size.x;
            float playerSizeX = player.GetComponent<SpriteRenderer>().bounds.size.x;
            // The padding is the step width plus the player width; narrowing the camera bounds by
            // it sets the x span used below.
            padding = stepSizeX + playerSizeX;
            SetupBounderies(padding);
            float horizontalPos = levels[currentLevelIndex].steps[i].horizontalPos;
            float stepSpeed = levels[currentLevelIndex].steps[i].speed;
            int stepValue = levels[currentLevelIndex].steps[i].stepValue;
            float maxDistance = levels[currentLevelIndex].steps[i].maxDistance;
            float minDistance = levels[currentLevelIndex].steps[i].minDistance;

            if (horizontalPos >= -1 && horizontalPos <= 1)
            {
                step.GetComponentInChildren<Step>().SetHorizontalPos(horizontalPos);
            }
            if (stepSpeed >= Mathf.Epsilon)
            {
                step.GetComponentInChildren<Step>().SetSwingSpeed(stepSpeed);
            }
            // stepValue is an int, so any value of 1 or more is applied and 0 or less is skipped.
            if(stepValue >= Mathf.Epsilon)
            {
                step.GetComponentInChildren<Step>().SetStepValue(stepValue);
            }
            if(maxDistance >= Mathf.Epsilon)
            {
                step.GetComponentInChildren<Step>().SetMaxDistanceToStep(maxDistance);
            }
            if(minDistance >= Mathf.Epsilon)
            {
                step.GetComponentInChildren<Step>().SetMinDistanceToStep(minDistance);
            }
            // Picks a random y between minDistance and maxDistance below indexPosY: with indexPosY
            // 0, min 2 and max 4, the step lands between -4 and -2.
            float randPosY = Random.Range(indexPosY - step.GetComponentInChildren<Step>().ReturnMinDistance(), indexPosY - step.GetComponentInChildren<Step>().ReturnMaxDistance());
            // With a right edge at 3 and padding 1.5, camXMax is 1.5 and the span is about 2.06,
            // so horizontalPos 0.5 gives an x of about 1.03.
            stepPosX = step.GetComponentInChildren<Step>().ReturnHorizontalPos() * (camXMax + (padding / 2.7f));
            Vector2 stepPos = new Vector2(stepPosX, randPosY);
            GameObject spawnedStep = Instantiate(step, stepPos, transform.rotation);
            // Only the first step becomes the starting platform. Its value is the saved health
            // when that is above 0, or else the player's current health.
            if (spawnedStep && gameReady == false)
            {
                spawnedStep.transform.GetChild(0).rotation = Quaternion.Euler(0, 0, -270);
                if(PlayerPrefs.GetInt("playerHealth") > 0)
                {
                    spawnedStep.GetComponentInChildren<Step>().SetStepValue(PlayerPrefs.GetInt("playerHealth"));
                }
                else
                {
                    spawnedStep.GetComponentInChildren<Step>().SetStepValue(player.GetPlayerHealth());
                }
                player.SetParentOfPlayer(spawnedStep);
                spawnedStep.GetComponentInChildren<TMP_Text>().enabled = false;
                player.transform.parent = spawnedStep.transform.GetChild(0);
                // Places the player on top of the step: with a step width of 1 and a player width
                // of 0.5, local y is 0.5 + 0.26, about 0.76.
                player.transform.localPosition = new Vector2(0, ((stepSizeX / 2)) + (playerSizeX / 1.9f));
                player.SetGhostMoveAnimColor();
                gameReady = true;
            }
            if(spawnedStep)
            {
                spawnedStep.GetComponentInChildren<Step>().SetStepIndexInList(i);
                indexPosY = spawnedStep.transform.position.y - padding;
                // Restores the full camera width so that the background spans the whole screen.
                SetupBounderies(0);

                #region Level Background Establishment
                // Level 0's background runs from the camera's bottom edge down to its last step;
                // later levels run from yTop, the previous level's last step, down to their own
                // last step.
                if (currentLevelIndex == 0)
                {
                    if(i == 0)
                    {
                        yTop = spawnedStep.transform.position.y;
                    }
                    if(i == levels[currentLevelIndex].steps.Count - 1)
                    {
                        yBottom = spawnedStep.transform.position.y;
                        GameObject background = Instantiate(bg, new Vector2(0, camYMin), transform.rotation);
                        background.transform.SetParent(groundParent.transform, false);
                        background.GetComponent<SpriteRenderer>().color = levels[currentLevelIndex].color;
                        background.transform.localScale = new Vector3(Mathf.Abs((camXMax - camXMin) / background.GetComponent<RectTransform>().rect.width), Mathf.Abs((camYMin - yBottom ) / bg.GetComponent<RectTransform>().rect.height), 1);
                        levelSignText = background.GetComponentInChildren<TextMeshPro>();
                        // The sign reads currentLevelIndex + 2, so level 0's background is labeled
                        // 2.
                        levelSignText.text = (currentLevelIndex + 2).ToString();
                    }

                }
                else if(currentLevelIndex > 0 && currentLevelIndex < (levels.Count - 1))
                {
                    if(i == 0)
                    {
                        // Relies on the yBottom set by the previous level's SpawnStep; when a
                        // session starts at a later level, it is still 0.
                        yTop = yBottom;
                    }
                    if(i == levels[currentLevelIndex].steps.Count - 1)
                    {
                        yBottom = spawnedStep.transform.position.y;
                        GameObject background = Instantiate(bg, new Vector2(0, yTop), transform.rotation);
                        background.transform.SetParent(groundParent.transform, false);
                        background.GetComponent<SpriteRenderer>().color = levels[currentLevelIndex].color;
                        background.transform.localScale = new Vector3(Mathf.Abs((camXMax - camXMin) / background.GetComponent<RectTransform>().rect.width), Mathf.Abs((yBottom - yTop) / background.GetComponent<RectTransform>().rect.height), 1);
                        levelSignText = background.GetComponentInChildren<TextMeshPro>();
                        levelSignText.text = (currentLevelIndex + 2).ToString();
                    }
                }
                else if(currentLevelIndex == (levels.Count - 1) && currentLevelIndex > 0)
                {
                    if (i == 0)
                    {
                        yTop = yBottom;
                    }
                    if (i == levels[currentLevelIndex].steps.Count - 1)
                    {
                        yBottom = spawnedStep.transform.position.y;
                        GameObject background = Instantiate(bg, new Vector2(0, yTop), transform.rotation);
                        background.transform.SetParent(groundParent.transform, false);
                        background.GetComponent<SpriteRenderer>().color = levels[currentLevelIndex].color;
                        background.transform.localScale = new Vector3(Mathf.Abs((camXMax - camXMin) / background.GetComponent<RectTransform>().rect.width), Mathf.Abs((yBottom - yTop) / background.GetComponent<RectTransform>().rect.height), 1);
                        levelSignText = background.GetComponentInChildren<TextMeshPro>();
                        // The last level's background is labeled PERFECT instead of a number.
                        levelSignText.text = "PERFECT";
                    }
                }
                #endregion
            }
        }
    }
    /// <summary>
    /// Stores the camera's x limits moved inward by padding, and its bottom edge y, in world units.
    /// </summary>
    private void SetupBounderies(float padding)
    {
        Camera gameCamera = Camera.main;
        camXMin = gameCamera.ViewportToWorldPoint(new Vector3(0, 0, 0)).x + padding;
        camXMax = gameCamera.ViewportToWorldPoint(new Vector3(1, 0, 0)).x - padding;
        camYMin = gameCamera.ViewportToWorldPoint(new Vector3(1, 0, 0)).y;
    }


}
