using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Returns to the start scene when the "Right" button is pressed.
/// </summary>
public class CreditMaganer : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetButtonDown("Right"))
        {
            SceneManager.LoadScene("startGame");
        }
    }
}
