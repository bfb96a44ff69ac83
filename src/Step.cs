using UnityEngine;
using TMPro;

/// <summary>
/// A platform that spins until the player becomes its child, then swings back and forth and costs
/// one health at each end of a swing.
/// </summary>
public class Step : MonoBehaviour {

    Player player;

    [SerializeField] TMP_Text valueLabel;

    GameObject scoreAnimPref;
    GameObject scoreIncAnimPref;

    /// <summary>
    /// 1 or -1 while swinging; set to 0 once stepValue reaches zero, which stops the swing.
    /// </summary>
    int direction = 1;                 //direction of step relative to player
    float angle;

    [SerializeField]
    [Range(-5, 5)]
    float horizontalPos;

    [SerializeField] float minDistanceToStep = 6f;
    [SerializeField] float maxDistanceToStep = 12f;

    [SerializeField] float swingSpeed = 3f;

    [SerializeField] int stepValue = 2;

    int stepIndexInList;
    /// <summary>
    /// Palette for the floating score text; one colour is picked at random for each popup.
    /// </summary>
    Color[] colors = new Color[5];

    // Use this for initialization
    void Start () {
        scoreAnimPref = Resources.Load<GameObject>("Score Dec Holder");
        scoreIncAnimPref = Resources.Load<GameObject>("Score Inc Holder");

        player = FindObjectOfType<Player>();

        colors[0] = new Color32(3, 47, 160, 255);
        colors[1] = new Color32(252, 3, 5, 255);
        colors[2] = Color.yellow;
        colors[3] = Color.white;
        colors[4] = Color.black;
    }

    // Update is called once per frame
    void Update () {

        //rotates unpicked steps
        if (!GetComponentInChildren<Player>()){
            // A Player among the children is how a step knows it has been picked.
            StepRotate();
        //swings picked steps
        }else if(GetComponentInChildren<Player>())
        {
            StepSwing();
        }

        //changes value of a step
        ValueLabelManagement();
    }

    void ValueLabelManagement()
    {
        //reads the text component 
        valueLabel = transform.parent.GetComponentInChildren<TMP_Text>();

        //if it exists sets the step value in the text component
        if(valueLabel)
        {
            valueLabel.text = stepValue.ToString();
        }
    }

    void StepRotate() //method that rotates unpicked steps
    {
        // Turns 20 degrees per second per unit of swingSpeed; the default of 3 gives 60 degrees
        // per second.
        transform.Rotate(new Vector3(0, 0, 20) * Time.deltaTime * swingSpeed);
    }

    void StepSwing()
    {
        //rotates step around its position, starts inside the step and ends right at the last point on step
        Player stepPlayer = GetComponentInChildren<Player>();   //holds the player in the step's scene

        // Same rate as the idle spin, with the sign taken from direction.
        float swingAngle = direction * swingSpeed * 20 * Time.deltaTime; //calculated swing angle

        angle += swingAngle; //sums up the total angle.

        //rotate is called to rotate a starting step
        transform.Rotate(new Vector3(0, 0, swingAngle));

        //decrease player health if passed the angle limit
        if (angle >= 180f && stepPlayer && direction == 1){
            // The swing reverses at an accumulated 180 degrees and again at 0. At 60 degrees per
            // second each half-turn takes 3 seconds and costs one health.
            direction = -1;

            GameObject instance = Instantiate(scoreAnimPref);

            instance.transform.GetChild(0).GetComponent<TextMeshPro>().color = colors[UnityEngine.Random.Range(0, colors.Length)];

            //places animation bot with the score value of how many points character lost
            instance.transform.position = new Vector2(player.transform.position.x, player.transform.position.y);

            // The popup takes the parent's rotation so it lines up with the level.
            instance.transform.rotation = transform.parent.rotation;

            Destroy(instance, 1f);

            player.DecreaseHealth(1);
            // The step value follows the remaining health, so the label counts health down.
            stepValue = player.GetPlayerHealth();
        }

        if (angle <= 0f && stepPlayer && direction == -1){
            direction = 1;

            GameObject instance = Instantiate(scoreAnimPref);

            instance.transform.GetChild(0).GetComponent<TextMeshPro>().color = colors[UnityEngine.Random.Range(0, colors.Length)];

            //places animation bot with the score value of how many points character lost
            instance.transform.position = new Vector2(player.transform.position.x, player.transform.position.y);

            instance.transform.rotation = transform.parent.rotation;

            Destroy(instance, 1f);

            player.DecreaseHealth(1);
            stepValue = player.GetPlayerHealth();
        }

        //if step value 0 the player inside the step dies
        if (stepValue <= 0){
            // A direction of 0 makes swingAngle 0. PlayerDies is called on every frame while
            // stepValue stays at or below 0.
            direction = 0;
            player.PlayerDies();
        }

    }

    //player always stays at the same position on a step. in this music level it is a rhythm of a music, a beat, so players
    //goes to single beat isnead of going linear.
    public void SetFinalPos(){

        // Steps with these tags snap the player to child markers whose names contain "Point".
        // Other steps are treated as circles.
        if(this.gameObject.tag == "TriangleStep" || this.gameObject.tag == "RectangularStep")
        {

            // Child 0 seeds the search. The loop checks children 1 through childCount − 2, so the
            // last child is never a candidate.
            Vector3 min = this.transform.GetChild(0).position;
            float distance = Vector3.Distance(this.transform.GetChild(0).position, player.transform.position);

            //find a closest point to enter the step,
            for(int i = 1; i < this.transform.childCount - 1; i++)
            //childs of steps represent the beat and each step has its own number of beats, so
            //basically we call different amounts of childs for that
            {
                if(this.transform.GetChild(i).name.Contains("Point"))
                {
                    float tempDistance = Vector3.Distance(this.transform.GetChild(i).position, player.transform.position);
                    if (distance > tempDistance)
                    {
                        min = this.transform.GetChild(i).position;
                        distance = tempDistance;
                    }
                }
            }

            //moves the player to the closest point
            player.transform.position = min;

            //find local magnitude of enter vector
            float localMagnitude = Vector3.Distance(player.transform.position, transform.position);

            //find local point of radius periphery
            float radiusMagnitude = player.GetComponent<CircleCollider2D>().radius;

            //divide the radius of the player to magnitude plus magnitude and thats the value that will stretch enter vector to the

            float stretchScale = (radiusMagnitude + localMagnitude) / localMagnitude * 1.02f;

            //We stretch enter vector to local magnitude player radius, so at the moment of collission 
            //player touches the line to the center of the step rather than goes inside the boundaries of the step
            player.transform.localPosition *= stretchScale;
        }

        else {
            // Moves the player out to the sum of both radii. Example: 0.5 + 1.5 over a distance of
            // 1 gives ×2, so distance 1 becomes 2.
            player.transform.localPosition *= (player.GetComponent<CircleCollider2D>().radius + GetComponent<CircleCollider2D>().radius) / (Vector2.Distance(player.transform.position, transform.position));
        }

        //enter angle is calculated relative to enter position
        angle = Vector3.Angle(transform.position - player.transform.position, Vector3.right);

        //if angle is more than 90 degree than step swing direction is changed
        if (angle >= 90){
            // Vector3.Angle returns 0 to 180. The entry angle also seeds the running sum StepSwing
            // uses, so the swing starts from the entry point.
            direction *= -1;
        }
        
    }

    public void SetStepIndexInList(int index)
    {
        stepIndexInList = index;
    }

    public int GetStepIndexInList ()
    {
        return stepIndexInList;
    }

    //if player touches the step scoring happens, animations sounds and fonts sets
    private void OnTriggerEnter2D(Collider2D collision)
    {

        // Matches the player by object name, not by tag, and only while the step does not hold the
        // player yet.
        if (!GetComponentInChildren<Player>() && collision.gameObject.name == "Player" ){

            GetComponentInChildren<AudioSource>().Play();

            // Keeps the shredders from killing the player while it is on a step.
            player.shredderOff = true;

            SpriteRenderer rend = GetComponent<SpriteRenderer>();
            // Color takes 0 to 1 floats, so 255 is far above full intensity. Alpha starts at 1,
            // and the next line drops it to 0.5.
            Color color = new Color(255f, 255f, 255f);

            color.a -= 0.5f;

            rend.color = color;

            // Paired with the −1 in OnPlayerExitFadeIn; the two have to stay balanced or the label
            // size drifts.
            valueLabel.fontSize += 1;

            valueLabel.enabled = false;

            //slow mo process
            if (transform.parent.GetComponentInChildren<SlowMotion>()) {
                // Time.timeScale is global and stays set across scene loads until something
                // changes it; every step entry sets it again.
                Time.timeScale = 0.65f;
            }

            if (!transform.parent.GetComponentInChildren<SlowMotion>()){
                Time.timeScale = 1f;
            }


            GameObject instance = Instantiate(scoreIncAnimPref);

            // Shows the step's value at the moment the player enters.
            instance.transform.GetChild(0).GetComponent<TextMeshPro>().text = "+" + stepValue.ToString();

            instance.transform.GetChild(0).GetComponent<TextMeshPro>().color = colors[UnityEngine.Random.Range(0, colors.Length)];

            //places animation bot with the score value of how many points character gained
            instance.transform.position = new Vector2(player.transform.position.x, player.transform.position.y + player.GetComponent<CircleCollider2D>().radius);

            instance.transform.rotation = transform.parent.rotation;

            Destroy(instance, 1f);
        }

    }

    //steps fades when player exits step
    public void OnPlayerExitFadeIn()
    {
        SpriteRenderer rend = GetComponent<SpriteRenderer>();
        Color color = new Color(255f, 255f, 255f);

        rend.color = color;

        // Reverses the +1 made on entry.
        valueLabel.fontSize -= 1;
    }


    public void SetStepValue(int randomStepValue) //set recently calculated step value
    {
        stepValue = randomStepValue;

    }

    public void SetSwingSpeed(float swingSpeedValue)//set recently calculated swing speed
    {
        swingSpeed = swingSpeedValue;

    }

    public void SetHorizontalPos(float horizontalPosValue)//set recently calculated horizontal pos
    {
        horizontalPos = horizontalPosValue;

    }


    public void SetMaxDistanceToStep(float maxDistanceToStepValue)//set recently calculated max distance
    {
        maxDistanceToStep = maxDistanceToStepValue;

    }

    public void SetMinDistanceToStep(float minDistanceToStepValue)//set recently calculated min distance
    {
        minDistanceToStep = minDistanceToStepValue;

    }

    public float ReturnMaxDistance()
    {
        return maxDistanceToStep;

    }

    public float ReturnMinDistance()
    {
        return minDistanceToStep;

    } 

    public float ReturnHorizontalPos()
    {
        return horizontalPos;

    }

    public int ReturnStepValue()
    {
        return stepValue;

    }

    public float ReturnSwingSpeedValue()
    {
        return swingSpeed;

    }


}
