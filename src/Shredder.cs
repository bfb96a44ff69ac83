using UnityEngine;

//This script is responsible for disabling object out of camera view and detecting player's death
public class Shredder : MonoBehaviour {

    Player player;

    float camXMin, camXMax;
    float colliderWidth;    //width of a collider

    void Start ()
    {
        //references player class
        player = FindObjectOfType<Player>();

        //variables that holds camera main edges position by X axis
        Camera camera = Camera.main;
        // Viewport x of 0 and 1 gives the camera's world edges when this starts; later camera
        // moves are not followed.
        camXMin = camera.ViewportToWorldPoint(new Vector3(0, 0, 0)).x;
        camXMax = camera.ViewportToWorldPoint(new Vector3(1, 0, 0)).x;

        //width of a collider
        colliderWidth = GetComponent<BoxCollider2D>().size.x;

        SetShredderPos();
    }

    //sets two shedders to the left and to the right so we can change level's side via them.
    //these shredders basically just changes side of a game
    void SetShredderPos()
    {
        if (tag == "RightShredder")
        {
            // Moves the collider out by width / 1.2, about 0.83 of its width, past the screen
            // edge. Example: width 1.2 puts the center 1 unit outside the edge.
            transform.position = new Vector2(camXMax + colliderWidth / 1.2f, transform.position.y);
        }
        else if (tag == "LeftShredder")
        {
            transform.position = new Vector2(camXMin - colliderWidth / 1.2f, transform.position.y);
        }
    }

    //detects collisions with the shredder
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //if bottom shredder touches player's collider and shredder is employed player dies andgame restarts
        if (tag == "BottomShredder" && collision.gameObject.tag == "Player" && player.shredderOff == false)
        {
            player.PlayerDies();
        } else if (collision.gameObject.tag == "Player" && player.shredderOff == false)
        {
            // Reached for any shredder tag, so every shredder kills the player while shredderOff
            // is false.
            player.PlayerDies();
        }

        //if top shredder touches player's collider player get absorbed and its on new level
        if (tag == "TopShredder")
        {
            // Removes the parent object of anything that enters the top shredder, whatever its
            // tag.
            Destroy(collision.transform.parent.gameObject);
        }
    }
}
