/*
 * Drives one draggable piece. f_ScaleUp enlarges it unless it is already placed, and f_Move eases
 * it toward the cursor. Assigning StartPlace moves it through a coroutine, during which
 * IsAvailable is false. On arrival it reads PlaceElement's shared state to choose between a
 * placement and a return. When Game.CountItem is zero it plays the win effects, waits four seconds
 * and starts the next level.
 */
using UnityEngine;
using System.Collections;

public class PuzzleElementController : MonoBehaviour
{
    public bool m_SetInTrue;
    /// <summary>
    /// Reading gives the current position; writing stores nothing and starts the move toward the
    /// value instead.
    /// </summary>
    public Vector3 StartPlace { get { return this.transform.position; } set { StartCoroutine(_returnToStart(value)); } }

    public Game_2_Controller Game;
    public ParticleSystem ps;

    public AudioSource audioSource =null;

    public bool IsAvailable = true;
// Use this for initialization
	void Start () 
    {
        m_SetInTrue = false;
	}

    void Update () 
    {
	}

    
    public PuzzleElementController f_ScaleUp()
    {
        if (m_SetInTrue)
        {
            return null;
        }
      
        transform.localScale = new Vector3(1.2f, 1.2f, 1.4f);
        return this;
    }

    public void f_Move()
    {
        Vector3 pos0 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = Vector3.Lerp(transform.position, new Vector3(pos0.x, pos0.y, transform.position.z), Time.deltaTime * 10);
    }

    private IEnumerator _returnToStart(Vector3 m_posOnStart)
    {
        Scen_2_CameraController.Go = false;
        IsAvailable = false;
        while (Mathf.Abs(Vector3.Distance(m_posOnStart, transform.position)) > 0.1)
        {
            transform.position = Vector3.MoveTowards(transform.position, m_posOnStart, Time.deltaTime *10);
            yield return null;
        }
        if (!PlaceElement.InElement)
        {
            transform.localScale = new Vector3(0.7f, 0.7f, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
            PlaceElement.gameObj.SetActive(false);
        
        }
        PlaceElement.InElement = false;
         transform.position = m_posOnStart;
         IsAvailable = true;

        if(Game.CountItem==0)
        {
            if(audioSource!=null)
            {
                audioSource.Play();
            }
            ps.Play();
            yield return new WaitForSeconds(4);
            Game.NextLevel();
            Game_1_Controller.f_StartInter();
        }
            
    }
    public void Disable()
    {
        m_SetInTrue = true;
    }
}
