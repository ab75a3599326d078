/*
 * Spawns boomObject at boomDummy's position, unrotated; does nothing if either reference is
 * unassigned.
 */
using UnityEngine;

public class Boom : MonoBehaviour
{
    public GameObject boomObject;
    public Transform boomDummy;
	
    public void ShowBoom()
    {
        if (boomDummy != null && boomObject != null)
        {
            Instantiate(boomObject, boomDummy.position, Quaternion.identity);
        }
    }
}
