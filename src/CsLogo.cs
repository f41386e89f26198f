/*
 * Runs the logo scene: it hides the title and the logo sprite, plays the prologue movie the first
 * time the game runs, then shows the title, sets load and shows the blocking text. The PlayMovie
 * PlayerPrefs key records that the movie has been played.
 */
using UnityEngine;
using System.Collections;

public class CsLogo : MonoBehaviour {

	const string PLAY_MOVIE = "PlayMovie";
    
	CsBlocknText csBlocknText;

    GameObject title;

    bool load;

	tk2dSprite sprite;

    void Awake()
    {
        // Keeps the screen from sleeping during startup.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

	// Use this for initialization
	void Start () 
    {
		csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
        title = GameObject.Find("UI Root (2D)/Camera/Anchor_Center/Title");

        if (title != null)
        {
            title.SetActive(false);
        }
        else
        {
            Debug.LogError("title gameobject is null");
        }

        UISprite sp;
        
        if (title != null)
        {
            sp = title.GetComponent<UISprite>();
            
            if (sp != null)
            {
                sp.enabled = false;
            }
        }

		sprite = gameObject.GetComponent<tk2dSprite>();
		Color spriteColor = sprite.color;
		// An alpha of 0 hides the logo sprite until it is faded in.
		spriteColor.a = 0;
		sprite.color = spriteColor;

        title.active = false;
        load = false;
		
		StartCoroutine(MoviePlay());
	}
	
	// Update is called once per frame
	void Update () 
    {

	}

    public bool GetIsLoad()
    {
        return load;
    }

	IEnumerator MoviePlay()
	{
		// An empty PlayMovie key means the movie has not played yet. The key is set and saved
		// afterwards, so later runs skip the movie.
		if(string.IsNullOrEmpty(PlayerPrefs.GetString(PLAY_MOVIE)))
		{
			Handheld.PlayFullScreenMovie("prolog.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
			yield return new WaitForEndOfFrame();

			PlayerPrefs.SetString(PLAY_MOVIE, PLAY_MOVIE);
			PlayerPrefs.Save();
		}

			title.SetActive(true);

			UISprite sp = title.GetComponent<UISprite>();

			if (sp != null)
			{
				sp.enabled = true;
			}			

			load = true;
			csBlocknText.BlocknText("Data");
	}


	IEnumerator LogoFade()
	{

		yield return null;

		Color color = sprite.color;

		// Alpha is 1 - ftime, so it starts at 0 and rises by 0.03 on each fixed update, over about
		// 67 steps.
		for (float ftime = 1f; ftime >= -1f; ftime -= 0.03f)
		{
			color.a = 1 - ftime;
			sprite.color = color;
			
			yield return new WaitForFixedUpdate();
		}

		yield return new WaitForSeconds(0.1f);

		if(string.IsNullOrEmpty(PlayerPrefs.GetString(PLAY_MOVIE)))
		{
			Handheld.PlayFullScreenMovie("prolog.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
			yield return new WaitForEndOfFrame();

			PlayerPrefs.SetString(PLAY_MOVIE, PLAY_MOVIE);
			PlayerPrefs.Save();
		}

		title.SetActive(true);

        UISprite sp = title.GetComponent<UISprite>();

        if (sp != null)
        {
            sp.enabled = true;
        }			

		load = true;
		csBlocknText.BlocknText("Data");
	}
}
