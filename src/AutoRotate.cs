using UnityEngine;

public class AutoRotate : MonoBehaviour
{
    public Vector3 speed;

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        // speed is degrees per second on each axis. Multiplying by deltaTime keeps the rotation
        // rate independent of frame rate.
        this.gameObject.transform.Rotate(speed * Time.deltaTime);
    }
}
