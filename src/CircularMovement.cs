/*
 * Orbits the object around a center transform at a fixed radius, advancing the angle in degrees
 * per second of frame time.
 */
using UnityEngine;

public class CircularMovement : MonoBehaviour {
    [SerializeField] Transform rotationCenter;
    float posX;
    float posY;
    
    [SerializeField] float angle = 0;
    [SerializeField] float rotationRadius = 2;
    [SerializeField] float angularSpeed = 20;
	void Update()
    {
        posX = rotationCenter.position.x + Mathf.Cos(angle * Mathf.PI /180) * rotationRadius;
        posY = rotationCenter.position.y + Mathf.Sin(angle * Mathf.PI /180)* rotationRadius;
        transform.position = new Vector2(posX, posY);
        angle = angle + (Time.deltaTime * angularSpeed);
        // Wraps by snapping to 0, so any overshoot past 360 is dropped; a negative speed never
        // reaches 360 and never wraps.
        if (angle >= 360)
        {
            angle = 0;
        }

    }
}
