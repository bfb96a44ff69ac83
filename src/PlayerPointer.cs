using UnityEngine;

//This script is responsible for object that shows in what way player will fly mid game.
public class PlayerPointer : MonoBehaviour {

    LineRenderer lineRenderer;

    /// <summary>
    /// The pointer is drawn in world coordinates, so both line points are given as world positions.
    /// </summary>
    void Start ()
    {
        //line renderer component that shows the pointer on the canvas
        lineRenderer = GetComponent<LineRenderer>();

        //enables renderer component to draw on the canvas
        lineRenderer.enabled = true;

        //we use World space for our line renderer
        lineRenderer.useWorldSpace = true;
    }
	
	/// <summary>
	/// The ray starts below the parent by the sprite's width. With no hit, the line's end goes out
	/// along the direction.
	/// </summary>
	void Update ()
    {
        //creates the direction vector of the object based on the beggining(default) and the end of the object
        //thats then used as a direction vector of the pointer
        Vector2 positionBegin = new Vector2(transform.parent.position.x, transform.parent.position.y - transform.parent.GetComponent<SpriteRenderer>().bounds.size.x);
        // Points from the grandparent out through the parent. The ray has no distance limit, so
        // the factor 14 does not change what it hits.
        Vector2 direction = (transform.parent.position - transform.parent.parent.position)*14;

        //casts a straight line from an object to a direction specified and saves all objects ray hit as a Hit2D object
        //thats then used to set the second position of the line as a target point of the ray, thats Hit2D.point
        RaycastHit2D hit2D = Physics2D.Raycast(positionBegin, direction);

        //sets the point of the line the first position of which is the where the object is
        lineRenderer.SetPosition(0, positionBegin);

        //sets the point of the line the second position of which is the where the ray hit the collider of some object
        lineRenderer.SetPosition(1, hit2D.collider != null ? hit2D.point : positionBegin + direction);

        //colors every object in way of ray to black as a part of the pointer picture
        if (hit2D.collider != null)
        {
            // The hit object or one of its children is expected to carry a Step, whose sprite gets
            // tinted black.
            hit2D.collider.GetComponentInChildren<Step>().GetComponent<SpriteRenderer>().color = Color.black;
        }
    }
}
