using UnityEngine;

/// <summary>
/// Trigger on the wall: an "Enemy" that reaches it counts as a missed prompt.
/// </summary>
public class DetectaColisao : MonoBehaviour {
    
    public GameController controller;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        // CompareTo returns 0 when the tag equals "Enemy".
        if (other.tag.CompareTo("Enemy") == 0)
        {
            controller.updateInfoDestroyed();
        }
    }
}
