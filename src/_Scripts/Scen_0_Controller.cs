using UnityEngine;
using Ralvoro.Google.Billing;

public class Scen_0_Controller : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Runs on the first frame, so this scene only forwards to Menu.
        Application.LoadLevel("Menu");
	}
}
