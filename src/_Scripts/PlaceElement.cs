/*
 * When a trigger collider enters and the seventh character of its name matches this object's
 * sixth, the object publishes its position and game object in static fields and sets InElement. A
 * non-matching entry clears InElement. Only a matching exit clears it.
 */
using UnityEngine;

public class PlaceElement : MonoBehaviour 
{
    #region Properties 

    public static bool InElement { get; set; }
    public static Vector3 Pos { get; set; }
    #endregion

    // Use this for initialization
    void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void OnTriggerEnter(Collider collider) 
    {
	    if(collider.gameObject.name[6]==this.name[5])
        {
            Pos = this.transform.position;
            gameObj = this.gameObject;
            InElement = true;
        }
        else
        {
            InElement = false;
        }
    }

    void OnTriggerExit(Collider collider) 
    {
        if (collider.gameObject.name[6] == this.name[5])
        {
            InElement = false;
        }
    }

    public static GameObject gameObj;
}
