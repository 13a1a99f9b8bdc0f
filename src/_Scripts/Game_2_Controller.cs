/*
 * Runs a round in which picture pieces are dragged onto matching places. Start records the scene
 * positions of the four pieces and four places once, then calls NextLevel. NextLevel picks two to
 * four items, restores that layout through GetStartPlace, shuffles the places with Mix, and loads
 * background, piece and place sprites from paths built by the nested Levels class. Unused pieces
 * and places are hidden and their colliders turned off. CountItem is shared state:
 * Scen_2_CameraController decrements it on each correct drop, and PuzzleElementController calls
 * NextLevel once it reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class Game_2_Controller : MonoBehaviour
{
    public Image fon, insert1, insert2, insert3, insert4, place1,
        place2, place3, place4;
    /// <summary>
    /// Number of pieces still to place this round; NextLevel sets it to 2, 3 or 4, and each correct
    /// drop lowers it by one.
    /// </summary>
    public int CountItem { get; set; }
    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        // Entries 0 to 3 hold the piece positions and 4 to 7 the place positions as laid out in
        // the scene; every later round resets from and shuffles among these, so they are captured
        // before anything moves.
        startPos = new Vector3[8];
        startPos[0] = insert1.transform.position;
        startPos[1] = insert2.transform.position;
        startPos[2] = insert3.transform.position;
        startPos[3] = insert4.transform.position;
        startPos[4] = place1.transform.position;
        startPos[5] = place2.transform.position;
        startPos[6] = place3.transform.position;
        startPos[7] = place4.transform.position;
        NextLevel();
        
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void PrivScen()
    {
        Game_1_Controller.f_StartInter();
        Application.LoadLevel ("Menu");
        ManagerGoogle.f_InterLoad();
    }
    public void NextLevel()
    {
        // Random.Range with integer bounds excludes the maximum, so this yields 2, 3 or 4.
        CountItem = UnityEngine.Random.Range(2,5);
        // GetStartPlace must run before Mix: it puts everything back on its recorded slot and
        // re-enables what an earlier round hid, and Mix then overwrites the place positions.
        GetStartPlace ();
        Mix ();
        // GetNext runs with its default of four images, so all four piece and place paths are
        // filled even when fewer items are shown.
        Levels.Level pic = Levels.GetNext();
        fon.sprite = Resources.Load(pic.l_fon, typeof(Sprite)) as Sprite;
        if (CountItem == 4) 
        {
            insert1.sprite = Resources.Load(pic.l_in1, typeof(Sprite)) as Sprite;
            insert2.sprite = Resources.Load(pic.l_in2, typeof(Sprite)) as Sprite;
            insert3.sprite = Resources.Load(pic.l_in3, typeof(Sprite)) as Sprite;
            insert4.sprite = Resources.Load(pic.l_in4, typeof(Sprite)) as Sprite;
            place1.sprite = Resources.Load(pic.l_pl1, typeof(Sprite)) as Sprite;
            place2.sprite = Resources.Load(pic.l_pl2, typeof(Sprite)) as Sprite;
            place3.sprite = Resources.Load(pic.l_pl3, typeof(Sprite)) as Sprite;
            place4.sprite = Resources.Load(pic.l_pl4, typeof(Sprite)) as Sprite;
        }
           
        // With three items the fourth piece and place are hidden, and that place's collider is
        // turned off so a dragged piece cannot trigger it.
        if (CountItem == 3) 
        {
            insert1.sprite = Resources.Load(pic.l_in1, typeof(Sprite)) as Sprite;
            insert2.sprite = Resources.Load(pic.l_in2, typeof(Sprite)) as Sprite;
            insert3.sprite = Resources.Load(pic.l_in3, typeof(Sprite)) as Sprite;
            insert4.enabled = false;
            place1.sprite = Resources.Load(pic.l_pl1, typeof(Sprite)) as Sprite;
            place2.sprite = Resources.Load(pic.l_pl2, typeof(Sprite)) as Sprite;
            place3.sprite = Resources.Load(pic.l_pl3, typeof(Sprite)) as Sprite;
            place4.enabled = false;
            place4.collider.enabled = false;
        }
           
        // With two items, pieces and places 3 and 4 are hidden in the same way.
        if (CountItem == 2) 
        {
            insert1.sprite = Resources.Load(pic.l_in1, typeof(Sprite)) as Sprite;
            insert2.sprite = Resources.Load(pic.l_in2, typeof(Sprite)) as Sprite;
            insert3.enabled = false;
            insert4.enabled = false;
            place1.sprite = Resources.Load(pic.l_pl1, typeof(Sprite)) as Sprite;
            place2.sprite = Resources.Load(pic.l_pl2, typeof(Sprite)) as Sprite;
            place3.enabled = false;
            place4.enabled = false;
            place3.collider.enabled = false;
            place4.collider.enabled = false;

        }
    }

    /// <summary>
    /// Gives the places a random order. m_Rand starts at -1 so Array.IndexOf sees every index as
    /// free, and each loop keeps drawing until a draw is unused. For four items, draws 2, 2, 0, 3,
    /// 1 give m_Rand {2, 0, 3, 1}, so place1 moves to startPos[6].
    /// </summary>
    private void Mix()
    {
        int[] m_Rand = new int[4];
        for (int i = 0; i < m_Rand.Length; i++) 
        {
            m_Rand[i] = -1;    
        }
        int num = 0;
        if (CountItem == 4) 
        {
            int counter = 0;
            while (counter < 4)
            {
                num = UnityEngine.Random.Range(0, 4);
                if (Array.IndexOf(m_Rand, num) == -1)
                {
                    m_Rand[counter] = num;
                    counter += 1;
                }
            }
            place1.transform.position = startPos[4 + m_Rand[0]];
            place2.transform.position = startPos[4 + m_Rand[1]];
            place3.transform.position = startPos[4 + m_Rand[2]];
            place4.transform.position = startPos[4 + m_Rand[3]];
            return;
        }
        if (CountItem == 2) 
        {
            // num is 0 or 1 and rem is the other one: num 1 gives rem 0, so place1 takes slot 4
            // and place2 slot 5, each with its y divided by three.
            num = UnityEngine.Random.Range(0, 2);
            int rem =0;
            if(num == 0)
            {
                rem=1;
            }
            place1.transform.position = new Vector3(startPos[0+4+rem].x, startPos[0+4+rem].y/3, startPos[0+rem].z);
            place2.transform.position = new Vector3(startPos[0+4+num].x, startPos[0+4+num].y/3, startPos[0+num].z);
            return;
        }
        if (CountItem == 3) 
        {
            Vector3[] pos_arr = new Vector3[3];
            // The first candidate sits halfway in x between place slots 4 and 5, and the others
            // are slots 6 and 7; only m_Rand[0] to m_Rand[2] get filled here.
            pos_arr[0] = new Vector3((startPos[0+4].x + startPos[1+4].x)/2,startPos[0+4].y,startPos[0+4].z);
            pos_arr[1] = startPos[2+4];
            pos_arr[2] = startPos[3+4];
            int counter = 0;
            while (counter < 3)
            {
                num = UnityEngine.Random.Range(0, 3);
                if (Array.IndexOf(m_Rand, num) == -1)
                {
                    m_Rand[counter] = num;
                    counter += 1;
                }
            }
            place1.transform.position = pos_arr[m_Rand[0]];
            place2.transform.position = pos_arr[m_Rand[1]];
            place3.transform.position = pos_arr[m_Rand[2]];
            return;
        } 
    }
    
    /// <summary>
    /// Puts every piece and place back on its recorded position and sets the pieces to 0.7 scale.
    /// It also reactivates places hidden after a match and re-enables the images and colliders
    /// turned off for shorter rounds. Clearing each piece's m_SetInTrue lets it be picked up again.
    /// </summary>
    private void GetStartPlace()
    {
        insert1.transform.position = startPos[0];
        insert2.transform.position = startPos[1];
        insert3.transform.position = startPos[2];
        insert4.transform.position = startPos[3];
        place1.transform.position = startPos[4];
        place2.transform.position = startPos[5];
        place3.transform.position = startPos[6];
        place4.transform.position = startPos[7];
        insert1.transform.localScale = new Vector3(0.7f, 0.7f);
        insert2.transform.localScale = new Vector3(0.7f, 0.7f);
        insert3.transform.localScale = new Vector3(0.7f, 0.7f);
        insert4.transform.localScale = new Vector3(0.7f, 0.7f);

        place1.gameObject.SetActive(true);
        place2.gameObject.SetActive(true);
        place3.gameObject.SetActive(true);
        place4.gameObject.SetActive(true);

        place4.enabled = true;
        insert4.enabled = true;

        place3.enabled = true;
        insert3.enabled = true;

        PuzzleElementController in1 = insert1.GetComponent<PuzzleElementController>();
        in1.m_SetInTrue = false;
        PuzzleElementController in2 = insert2.GetComponent<PuzzleElementController>();
        in2.m_SetInTrue = false;
        PuzzleElementController in3 =insert3.GetComponent<PuzzleElementController>();
        in3.m_SetInTrue = false;
        PuzzleElementController in4 =insert4.GetComponent<PuzzleElementController>();
        in4.m_SetInTrue = false;

        place3.collider.enabled = true;
        place4.collider.enabled = true;
    }

    Vector3[] startPos;
    /// <summary>
    /// inUse is static, so draws from the constructor and from GetNext share one history of picture
    /// numbers, which keeps them from repeating between rounds.
    /// </summary>
    class Levels
    {
        List<Level> levels;
        int countImage;
        public Levels(byte count, int countImage = 42)
        {
            levels = new List<Level>();
            string fon, im1, im2, im3, im4;
            Level level;
            for (byte i = 0; i < count; i++)
            {
                fon = random.Next(4).ToString();
                if (inUse.Count + 4 > countImage) inUse = new List<byte>();
                SetImg(out im1, countImage);
                SetImg(out im2, countImage);
                SetImg(out im3, countImage);
                SetImg(out im4, countImage);

                level = new Level(i, fon, im1, im2, im3, im4);
                levels.Add(level);
            }
        }

        static List<byte> inUse = new List<byte>();
        static System.Random random = new System.Random();
        public static Level GetNext(int numImg=4, int NumPict=42)
        {
            // random.Next excludes its upper bound, so the background is 1, 2 or 3.
            string fon= random.Next(1, 4).ToString();
            string im1=null, im2=null, im3=null, im4=null;
            // The history is cleared once it cannot supply the images still needed: with 42
            // pictures and 4 per round, 40 entries after ten rounds plus 4 exceeds 42, so the
            // eleventh round starts fresh.
            if (inUse.Count + numImg > NumPict) inUse = new List<byte>();
            if(numImg>=1)SetImg(out im1, NumPict);
            if(numImg>=2)SetImg(out im2, NumPict);
            if(numImg>=3)SetImg(out im3, NumPict);
            if(numImg>=4)SetImg(out im4, NumPict);

            return new Level (0, fon, im1, im2, im3, im4);
        }



        /// <summary>
        /// Picks an unused picture number from 1 to count; count is raised by one because Next
        /// excludes its upper bound, so 42 gives Next(1, 43). Each accepted number goes into inUse.
        /// After more than 250 attempts the history is cleared so later draws can succeed.
        /// </summary>
        static void SetImg(out string img, int count)
        {
            count += 1;
            int a;
	        int goOut=0;
            while (true)
            {
		        goOut++;
               a= random.Next(1, count);
               if (!InUse((byte)a))
               {
                   img = a.ToString();
                   inUse.Add((byte)a);
                   return;
               }
		    if(goOut>250)
		    {
		    	inUse = new List<byte>();
                    	a= random.Next(1, count);
                    	img = a.ToString();
                    	inUse.Add((byte)a);
		    }
            }
           
        }

        static bool InUse(byte num)
        {
            bool isUsed = false;
            foreach (byte used in inUse)
            {
                if (used == num)
                    isUsed = true;
            }
            return isUsed;
        }


        /// <summary>
        /// Holds one round's level number and resource paths: a background, four piece images and
        /// four place images, each null when no number was supplied.
        /// </summary>
        public class Level
        {
            public int l;
            public string l_fon;
            public string l_in1, l_in2, l_in3, l_in4;
            public string l_pl1, l_pl2, l_pl3, l_pl4;
            public Level()
            {
                l = 0;
                l_fon = null;
                l_in1 = null;
                l_in2 = null;
                l_in3 = null;
                l_in4 = null;
                l_pl1 = null;
                l_pl2 = null;
                l_pl3 = null;
                l_pl4 = null;
            }
            /// <summary>
            /// Builds the paths: image1 "7" gives l_in1 "image/data/fig/img7" and l_pl1
            /// "image/data/fig/ptr7", so a piece and its place share a number.
            /// </summary>
            public Level(int level, string fon, string image1, string image2, string image3, string image4)
            {
                string strfon = "image/bg/{0}";
                string strimg = "image/data/fig/img{0}";
                string strptr = "image/data/fig/ptr{0}";

                l = level;
                l_fon = (fon != null) ? String.Format(strfon, fon) : null;
                l_in1 = (image1 != null) ? String.Format(strimg, image1) : null;
                l_in2 = (image2 != null) ? String.Format(strimg, image2) : null;
                l_in3 = (image3 != null) ? String.Format(strimg, image3) : null;
                l_in4 = (image4 != null) ? String.Format(strimg, image4) : null;
                l_pl1 = (image1 != null) ? String.Format(strptr, image1) : null;
                l_pl2 = (image2 != null) ? String.Format(strptr, image2) : null;
                l_pl3 = (image3 != null) ? String.Format(strptr, image3) : null;
                l_pl4 = (image4 != null) ? String.Format(strptr, image4) : null;
            }

            public override string ToString()
            {
                return String.Format("Leavel = {0} \n\t fon = {1} \n\t im1 = {2} \n\t im2 = {3} \n\t im3 = {4} \n\t im4 = {5}",l,l_fon,l_in1,l_in2,l_in3,l_in4);
            }
        }
    }
}
