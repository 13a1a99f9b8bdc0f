/*
 * Shows the ad ManagerGoogle holds, or nothing before one exists.
 */
using UnityEngine;

public class Game_1_Controller : MonoBehaviour
{
    public static void f_StartInter()
    {
        if (ManagerGoogle.Inter != null)
        {
            ManagerGoogle.Inter.Show();
        }
    }
}
