/*
 * Each frame f_Click handles input. Escape returns to the menu. A press casts a 500-unit ray and
 * picks up a piece tagged "Image_Puzzle". While the button is held the piece follows the cursor.
 * On release it goes to a matching place and is locked, lowering CountItem, or it goes back to
 * where it was picked up.
 */
using UnityEngine;
using Ralvoro.Google.Billing;

public class Scen_2_CameraController : MonoBehaviour {


    Ray m_ray;
    RaycastHit m_RaycastHit;
    PuzzleElementController image;
    Vector3 startPlace;

    public Game_2_Controller Game;

    public static bool Go;

    public AudioSource win;
	public AudioSource put;

	public SoundController click;
	// Use this for initialization
    void Start() 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {	
        f_Click();

	}
    void OnGUI()
    {

    }
    
    #region Methods
	
    /// <summary>
	/// Input Clicks
	/// </summary>
    void f_Click()
    {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel ("Menu");	
			ManagerGoogle.f_InterLoad();
		}
        if (Input.GetMouseButtonDown(0))
        {
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_ray, out m_RaycastHit, 500))
            {
                if (m_RaycastHit.collider.CompareTag("Image_Puzzle"))
                {
                    image = m_RaycastHit.collider.GetComponent<PuzzleElementController>().f_ScaleUp();
                    if(image!=null)
					{
					
						// A piece still moving from an earlier drop is ignored.
						if(!image.IsAvailable)
						{
							image=null;
							return;
						}
						if(click.Volume!=0)click.mPlay();
                        // The getter returns the current position, which is saved for a failed
                        // drop.
                        startPlace = image.StartPlace;
                   
					}
                }
            }
        }
        if (Input.GetMouseButton(0))
        {
            if (image != null) image.f_Move();
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (image != null) 
            {
                if (PlaceElement.InElement) 
                {
                    image.StartPlace = PlaceElement.Pos;
                    image.Disable();
                    // The win sound is given to the piece only when click volume is non-zero, so
                    // muting clicks also mutes the round's win sound.
                    if(click.Volume!=0)image.audioSource = win;
                    Game.CountItem -=1;
                    if(click.Volume!=0)put.Play();
                }
                else
                {
                    image.StartPlace = startPlace;
                }
                image = null;
            }
        }
    }
    #endregion
}
