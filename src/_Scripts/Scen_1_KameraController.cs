using UnityEngine;

public class Scen_1_KameraController : MonoBehaviour 
{
    public Canvas canvas;

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}
}
