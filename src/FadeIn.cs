/*
 * Fades a blue sprite panel out over the first fadeInTime seconds after a level loads, then
 * deactivates the object.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour
{
    SpriteRenderer fadeInSprite;
    [SerializeField] float fadeInTime = 2f;
    Color panelColor = new Color(9 / 255f, 156 / 255f, 204 / 255f);
    // Use this for initialization
    void Start ()
    {
        fadeInSprite = GetComponent<SpriteRenderer>();
	}

	// Update is called once per frame
	void Update ()
    {
		if(Time.timeSinceLevelLoad <= fadeInTime)
        {
            // Alpha starts at 1 and drops by deltaTime / fadeInTime each frame, so it nears 0 once
            // fadeInTime has passed.
            panelColor.a -= Time.deltaTime / fadeInTime;
            fadeInSprite.color = panelColor;
        }
        else
        {
            gameObject.SetActive(false);
        }

    }
}
