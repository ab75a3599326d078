/*
 * Clears the block's pung flag and hides the object when its effect completes.
 */
using UnityEngine;

public class PungBlock : MonoBehaviour 
{

    public void OnComplate()
    {
        gameObject.GetComponent<Block>().pung = false;
        gameObject.SetActive(false);
    }
}
