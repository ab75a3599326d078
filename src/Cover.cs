/*
 * Title screen: any click or tap loads MainGame. On the first load only, a logo panel is shown,
 * fades toward black and is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Cover : MonoBehaviour
{
    public GameObject panel_logo;
    Image companyLogo;

    /// <summary>
    /// Static, so it survives scene reloads and the logo shows once per run.
    /// </summary>
    public static bool isVery1st = true;
    public static bool isSoundOn = true;

	void Start ()
    {
        if (isVery1st)
        {
            isVery1st = false;
            StartCoroutine(ShowCompanyLogo());
        }
    }
	
	void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            SceneManager.LoadScene("MainGame");
        }
    }

    IEnumerator ShowCompanyLogo()
    {
        panel_logo.SetActive(true);
        companyLogo = GameObject.Find("companyLogo").GetComponent<Image>();

        yield return new WaitForSeconds(0.6f);

        // After a 0.6 s pause, RGB darkens by 5% per frame; 0.95^59 ≈ 0.048 ends the loop after
        // about 59 frames.
        float fValue = 1.0f;
        while (true)
        {
            yield return null;
            if (fValue < 0.05f)
                break;
            else
            {
                fValue *= 0.95f;
                companyLogo.color = new Color(fValue, fValue, fValue, 255);
            }
        }

        panel_logo.SetActive(false);
    }
}
