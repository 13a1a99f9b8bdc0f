using UnityEngine;

public class dontdestroyonload : MonoBehaviour
{
    static int a = 0;
    void Awake()
    {
        // The static counter lets at most two copies persist. A third destroys itself and takes
        // back its count.
        a++;
        if (a > 2)
        {
            Destroy(this.gameObject);
            a--;
            return;
        }
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
