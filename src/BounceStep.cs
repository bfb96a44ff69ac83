/*
 * Defines a component whose Start and Update are empty, so it does no work.
 */
using UnityEngine;

public class BounceStep : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
