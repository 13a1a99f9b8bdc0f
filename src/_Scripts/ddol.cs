using UnityEngine;

public class ddol : MonoBehaviour {

	// Use this for initialization
    void Start () 
    {
        // Keeps this object across scene loads.
        DontDestroyOnLoad(this);
	}
	
}
