/*
 * Plays a frame sequence as a texture animation. Start loads number_of_stills textures from the
 * Laught2 folder in Resources. Each Update sets the renderer's main texture to the frame for the
 * time elapsed since startTime. At the end of the sequence, playback restarts if Loop is set and
 * stops otherwise.
 */
using UnityEngine;

public class PlayVideoMobile:MonoBehaviour
{
    /// <summary>
    /// Frame count set before Start; Start lowers it by one after loading, so from then on it holds
    /// the last valid frame index.
    /// </summary>
    public int number_of_stills = 1;
    public int fps = 30;
	Texture[] movie_stills;
    public bool Loop;
    int stills = 0;
    bool play = false;
    bool test = false;
    float startTime;

	void Update ()
    {

        if (fps > 0)
        {
            if (play)
            {
                Player();
            }
        }
        else
            Debug.LogError("'fps' must be set to a value greater than 0.");


    }
    void OnGUI()
    {

    }
    void Player()
    {
        if (movie_stills.Length > number_of_stills-3)
        {
            // Frame index from elapsed time: at fps 30, half a second in gives frame 15. With 30
            // stills (last index 29), index 30 is the first past the end and triggers the reset.
            int iLoop=(int)((Time.time - startTime) * fps);

            if (iLoop > number_of_stills)
            {
                stills = 0;
                startTime = Time.time;
                iLoop = 0;
                // play stays true only when Loop is true, so a non-looping clip stops after one
                // pass.
                play = Loop;
                return;
            }
            Texture newTexture = movie_stills[iLoop];
            
            GetComponent<Renderer>().material.SetTexture("_MainTex", newTexture);
            
            stills++;
        }
    }
    void Start()
    {
        startTime = Time.time;
		GetTexturesArrayFromResources ();
		number_of_stills--;
		startTime = Time.time;
		play = true;

	}
	void GetTexturesArrayFromResources()
	{
		movie_stills = new Texture[number_of_stills];
		string folderInResources = "";
		string nameOfFolderWithFrames = "Laught2/";			
		for (int i = 0; i < number_of_stills; i++)
		{		
			string curentNumber = i.ToString ();
			string strZero = "";
			// Pads the number with zeros to four digits, so frame 7 loads "Laught2/0007".
			for (int j = 0; j < 4 - curentNumber.Length; j++)
			{
				strZero += "0";
			}
			string path = nameOfFolderWithFrames + folderInResources + strZero + curentNumber;
			movie_stills[i] = Resources.Load(path) as Texture;
		}
	}
}
