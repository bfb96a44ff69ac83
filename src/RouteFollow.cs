using System.Collections;
using UnityEngine;

//This script manages the route of enemy told by "Route" script 
public class RouteFollow : MonoBehaviour
{
    /// <summary>
    /// Each route's first four children are its control points, in the same order Route draws them.
    /// </summary>
    [SerializeField] Transform[] routes;              //array of routes. number of routes is setupped in inspector
    int routeToGo;                                    //determines what route is needed to go
    float tParam;                                     //determines actually how fast enemy follow the route. not a speed!
    Vector2 itemPosition;                             //from 0 tParam to 1 point of object on the route

    [SerializeField] float speedModifier = 0.3f;       //speed multiplier

    /// <summary>
    /// Keeps Update from starting a second coroutine while one is still moving the object.
    /// </summary>
    bool coroutineAllowed = true;


    // Update is called once per frame
    void Update()
    {
        //starts enemy fly back and force
        if (coroutineAllowed){
            StartCoroutine(GoByTheRoute(routeToGo));
        }

    }

    /// <summary>
    /// Moves along one route, then advances routeToGo and re-enables the flag so Update starts the
    /// next route.
    /// </summary>
    IEnumerator GoByTheRoute(int routeNumber)
    {
        //starts coroutine, so enemy goes only one route per time
        coroutineAllowed = false;

        //saves each vector of a bezier curve into 4 variables. they handle the points to which bezier route will be constructed
        Vector2 p0 = routes[routeNumber].GetChild(0).position;
        Vector2 p1 = routes[routeNumber].GetChild(1).position;
        Vector2 p2 = routes[routeNumber].GetChild(2).position;
        Vector2 p3 = routes[routeNumber].GetChild(3).position;

        //enemy goes by route
        while (tParam < 1)
        {
            // At speedModifier 0.3 one route takes about 1 / 0.3 ≈ 3.3 seconds of scaled time. The
            // last step can carry tParam slightly past 1.
            tParam += Time.deltaTime * speedModifier;
            itemPosition = Mathf.Pow(1 - tParam, 3) * p0 +
                            3 * Mathf.Pow(1 - tParam, 2) * tParam * p1 +
                            3 * (1 - tParam) * Mathf.Pow(tParam, 2) * p2 +
                            Mathf.Pow(tParam, 3) * p3;
            transform.position = itemPosition;
            // Resumes once per frame, so the position updates once per frame.
            yield return new WaitForEndOfFrame();
        }

        //starts over when tparam equals 1
        tParam = 0f;
        // After the last route it wraps to route 0, so routes repeat in order.
        routeToGo += 1;
        if (routeToGo > routes.Length - 1)
        {
            routeToGo = 0;
        }

        //allows the next route to start
        coroutineAllowed = true;
    }

}
