using UnityEngine;

//This script constructs route of enemy(change scenes and shop in context of this game) based on 4 points(control points)
//by drawing bezier curve.
public class Route : MonoBehaviour
{
	/// <summary>
	/// Needs at least four entries; only indices 0 to 3 are used.
	/// </summary>
	[SerializeField] Transform[] controlPoints;
	Vector2 gizmosPosition;

	/// <summary>
	/// Editor-only drawing of a cubic Bezier curve. t = 0 lands on point 0 and t = 1 on point 3; a
	/// 0.05 step gives about 21 spheres.
	/// </summary>
	private void OnDrawGizmos()
	{
		//by using these four control points draws bezier cure that we usually draw in corel draw.
		for (float t = 0; t <= 1; t += 0.05f)
		{
			//calculates every vector of this bezier curve
			gizmosPosition = Mathf.Pow(1 - t, 3) * controlPoints[0].position +
							3 * Mathf.Pow(1 - t, 2) * t * controlPoints[1].position +
							3 * (1 - t) * Mathf.Pow(t, 2) * controlPoints[2].position +
							Mathf.Pow(t, 3) * controlPoints[3].position;

			//draws this bezier curve
			Gizmos.DrawSphere(gizmosPosition, 0.25f);
		}

		//draws straight two lines between 1st and 2nd points and 3rd and 4th points
		Gizmos.DrawLine(new Vector2(controlPoints[0].position.x, controlPoints[0].position.y), new Vector2(controlPoints[1].position.x, controlPoints[1].position.y));
		Gizmos.DrawLine(new Vector2(controlPoints[2].position.x, controlPoints[2].position.y), new Vector2(controlPoints[3].position.x, controlPoints[3].position.y));
	}
}
