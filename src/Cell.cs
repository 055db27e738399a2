using UnityEngine;

public class Cell : MonoBehaviour {

    /// <summary>
    /// Start resets this to 0, overriding any Inspector value.
    /// </summary>
    public int selectedClrCode;
	// Use this for initialization
	void Start ()
    {
        selectedClrCode = 0;

    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
