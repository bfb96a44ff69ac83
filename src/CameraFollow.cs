/*
 * While the player is alive and not moving, eases the camera vertically toward the object the
 * player is parented to, keeping a fixed offset, and clears the player's shredderOff flag.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [SerializeField] Player player;

    Vector2 offset;
    Vector3 velocity = Vector3.zero;
    [SerializeField] float playerOnCamPoint = -2.1f;

    void Start()
    {
        player = FindObjectOfType<Player>();
        // With the camera starting at y 0 and the default -2.1, offset.y is 2.1, so the camera
        // aims 2.1 above that parent.
        offset = transform.position - new Vector3(0, playerOnCamPoint, 0);
    }

    void FixedUpdate()
    {
        if (!(player.DoesPlayerMove()) && player.isPlayerLive)
        {
            Transform playerParent = player.transform.parent;
            GameObject currentLevel = playerParent.gameObject;
            if (currentLevel)
            {
                float nextY = currentLevel.transform.position.y + offset.y;

                Vector3 chasePoint = new Vector3(transform.position.x, nextY, -10f);
                transform.position = Vector3.SmoothDamp(transform.position, chasePoint, ref velocity, 0.3f);
                player.shredderOff = false;
            }
        }
    }
}
