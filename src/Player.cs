using UnityEngine;

//This script is responsible for the player: resting on a step, jumping off it, landing on the next one and dying.
public class Player : MonoBehaviour
{
    public int playerHealth = 3;
    public bool isPlayerLive = true;
    public bool shredderOff;

    [SerializeField] float jumpSpeed = 2.5f;     //speed along the aim line when the player jumps
    [SerializeField] float gravityScale = 1f;  //gravity the player falls with while flying

    Rigidbody2D body;
    GameObject parentOfPlayer;   //step the player rests on
    Step landingStep;            //step that caught the player, taken over in Update
    GameObject pointer;
    GameStatus gameStatus;

    /// <summary>
    /// The stored health wins when positive, the same rule LevelController's first step follows.
    /// </summary>
    void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        pointer = GetComponentInChildren<PlayerPointer>().gameObject;
        if (PlayerPrefs.GetInt("playerHealth") > 0)
        {
            playerHealth = PlayerPrefs.GetInt("playerHealth");
        }
    }

    void Start()
    {
        gameStatus = FindObjectOfType<GameStatus>();
    }

    void Update()
    {
        if (landingStep)
        {
            Land();
        }
        else if (Input.GetMouseButtonDown(0) && isPlayerLive && transform.parent)
        {
            Jump();
        }
    }

    //leaves the step along the aim line, from the step's centre through the player
    void Jump()
    {
        Vector2 aim = transform.position - transform.parent.position;
        transform.parent = null;
        parentOfPlayer.GetComponentInChildren<Step>().OnPlayerExitFadeIn();

        //the pointer needs the step above the player, so it hides while the player flies
        pointer.SetActive(false);
        body.isKinematic = false;
        body.gravityScale = gravityScale;
        body.velocity = aim.normalized * jumpSpeed;
        gameStatus.SetGameActive();
    }

    public bool DoesPlayerMove()
    {
        return body.velocity.magnitude > 0;
    }

    /// <summary>
    /// Stops on the step at once; the step takes the player over in Update, so its own
    /// OnTriggerEnter2D has seen the player arrive whichever of the two is called first.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!transform.parent && isPlayerLive && collision.GetComponent<Step>())
        {
            landingStep = collision.GetComponent<Step>();
            StopBody();
        }
    }

    void Land()
    {
        Step step = landingStep;
        landingStep = null;
        transform.parent = step.transform;
        step.SetFinalPos();
        playerHealth += step.ReturnStepValue();
        pointer.SetActive(true);
        SetParentOfPlayer(step.transform.parent.gameObject);
        gameStatus.Save();
        FindObjectOfType<LevelController>().PlayerStepIndexControl(step.GetStepIndexInList());
    }

    void StopBody()
    {
        body.velocity = Vector2.zero;
        body.gravityScale = 0;
        body.isKinematic = true;
    }

    public void DecreaseHealth(int amount)
    {
        playerHealth -= amount;
    }

    public int GetPlayerHealth()
    {
        return playerHealth;
    }

    /// <summary>
    /// Acts once: Step calls it every frame at zero health and shredders on each contact.
    /// </summary>
    public void PlayerDies()
    {
        if (!isPlayerLive)
        {
            return;
        }
        isPlayerLive = false;
        StopBody();
        gameStatus.SetGamePasive();
        gameStatus.Save();
        gameStatus.retryScene.SetActive(true);
    }

    public void SetParentOfPlayer(GameObject step)
    {
        parentOfPlayer = step;
    }

    //the trail left while flying takes the player's colour and fades to clear at its end
    public void SetGhostMoveAnimColor()
    {
        TrailRenderer trail = GetComponent<TrailRenderer>();
        trail.startColor = GetComponent<SpriteRenderer>().color;
        trail.endColor = Color.clear;
    }
}
