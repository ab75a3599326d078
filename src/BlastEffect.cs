/*
 * When isActing is set, grows the object's scale by 12% per frame from its starting size until x
 * reaches 0.6, then snaps back to the original scale and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlastEffect : MonoBehaviour
{
    public bool isActing;

    Transform tr;

    Vector3 oSize;
    Vector3 vSize;

	// Use this for initialization
	void Start ()
    {
        oSize = this.transform.localScale;
        vSize = oSize;
    }

	// Update is called once per frame
	void Update ()
    {
        if (isActing)
        {
            if (vSize.x < 0.6f)
            {
                this.transform.localScale = vSize;
                vSize *= 1.12f;
            }
            else
            {
                this.transform.localScale = oSize;
                vSize = oSize;
                isActing = false;
            }
        }	
	}
}
