/*
 * Hides its object destroyTime seconds after Awake by deactivating it rather than destroying it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroySelf : MonoBehaviour
{
    public float destroyTime;

    void Awake()
    {
        StartCoroutine("DeferredDestroy");
    }

    IEnumerator DeferredDestroy()
    {
        yield return new WaitForSeconds(destroyTime);
        this.gameObject.SetActive(false);
    }
}
