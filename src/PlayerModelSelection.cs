using UnityEngine;
using UnityEngine.UI;
using TMPro;

//This script is basically responsible for choosing player model (sprite) and changing it in play
public class PlayerModelSelection : MonoBehaviour {

    GameObject selectionPreview;  //variable that holds gameObject with selected player Image component
    string spriteName;            //variable that holds player image name or player's model
    string selectLabel = "Select";   //label for select button
    string selectedLabel = "Selected"; //label for select button

    /// <summary>
    /// Loads the saved model name and shows that sprite in the preview. The select button starts as
    /// "Selected" because the preview opens on the saved choice.
    /// </summary>
    void Start ()
    {
        //spriteName holds name of a sprite that was selected last time
        spriteName = PlayerPrefs.GetString("playerModelName", "playerSprite");

        //selectionPreview set to an object in a scene with a tag "Selected Player Model" so in the scene no need to assign it
        selectionPreview = GameObject.FindWithTag("Selected Player Model");
        // Resources.Load looks the sprite up by name, so a saved name must match a sprite under a
        // Resources folder. "playerSprite" is the fallback before anything has been saved.
        selectionPreview.GetComponent<Image>().sprite = Resources.Load<Sprite>(spriteName);

        //variable that holds reference to a select button in a scene and getting a selection label a sets selected label
        //relative to player model selected last time
        Transform buttonTransform = transform.parent.GetComponent<Canvas>().transform.Find("Select Button");
        buttonTransform.GetComponentInChildren<TextMeshProUGUI>().text = selectedLabel;
    }

    /// <summary>
    /// Compares sprite names, the same key SelectPlayerModel saves, so the button label follows the
    /// saved choice. The clicked object must sit two levels below the parent that holds "Select
    /// Button".
    /// </summary>
    public void ViewPlayerModel(GameObject gameObject) {//public method that is triggered by Onclick event from model inspection script on an image
        //handles preview updates on player model inspection
        //checks if what player clicked in not the same as his selected player model is
        if (spriteName != gameObject.GetComponent<Image>().sprite.name) {
            //if its not, set the text on select button to say "Select" and show the image in the player model preview window
            gameObject.transform.parent.parent.Find("Select Button").GetComponentInChildren<TextMeshProUGUI>().text = selectLabel;
            // The preview shows the clicked sprite in both branches; only the button label
            // differs.
            selectionPreview.GetComponent<Image>().sprite = gameObject.GetComponent<Image>().sprite;
        } else if(spriteName == gameObject.GetComponent<Image>().sprite.name) {
            //if it is what currently player has selected, set the text of the select button to "Selected"
            //and show the image of current player model in preview window
            gameObject.transform.parent.parent.Find("Select Button").GetComponentInChildren<TextMeshProUGUI>().text = selectedLabel;
            selectionPreview.GetComponent<Image>().sprite = gameObject.GetComponent<Image>().sprite;
        }
    }

    //public method that is triggered by Onclick event from select button
    public void SelectPlayerModel(GameObject gameObject) {
        //sets text on select button to "Selected"
        gameObject.GetComponentInChildren<TextMeshProUGUI>().text = selectedLabel;

        //sets to a last selected sprite model
        spriteName = gameObject.transform.parent.Find("Player Selection").GetChild(0).GetComponent<Image>().sprite.name;

        //saves new selected sprite model name immediately after user clicks on "Select" button
        PlayerPrefs.SetString("playerModelName", spriteName);
    }
}
