/*
 * Main menu: Up stops the menu music, plays the selection sound and loads gameScene after two
 * seconds, while Left loads creditScene immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour {


    public AudioSource menu;
    public AudioSource selected;

    /// <summary>
    /// Set on the first Up press so further presses during the two-second wait do not start
    /// ChangeScene again.
    /// </summary>
    private bool option_selected = false;

    // Use this for initialization
    void Start () {
		
	}

    IEnumerator ChangeScene()
    {
        menu.Stop();
        selected.volume = 0.5f;
        selected.Play();
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("gameScene");
    }

    // Update is called once per frame
    void Update () {

        if (Input.GetButtonDown("Up") && !option_selected)
        {
            option_selected = true;
            StartCoroutine(ChangeScene());
        }

        if (Input.GetButtonDown("Left"))
        {
            SceneManager.LoadScene("creditScene");
        }
    }
}
