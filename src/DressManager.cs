/*
 * Builds a character's outfit from its child objects tagged with tagName. ApplytDress splits them
 * by "woman" or "man" in their names and hides the other gender. CalculateDress files the rest
 * into hair, shirt, pants and shoes lists with each item hidden, and ActivateDress then shows one
 * item per list. The static indices carry the chosen outfit between scenes, because static fields
 * outlive scene loads, while the Local copies are what ActivateDress reads outside
 * character_settings. On the owning client Start applies the outfit and sends gender and indices
 * as buffered RPCs, so other copies, including those of players joining later, rebuild the same
 * look.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class DressManager:MonoBehaviourPunCallbacks
{
    public string tagName="dress";
    /// <summary>
    /// Decides which name set is kept; Start overwrites it on the owning client and SetState_RPC
    /// overwrites it on the other clients.
    /// </summary>
    public bool man=true;

    /// <summary>
    /// Filled by CalculateDress only for the current gender; the Slide methods and ActivateDress
    /// index into these lists, so they must be built before either runs.
    /// </summary>
    List<GameObject> hairList=new List<GameObject>();
    List<GameObject> shirtList=new List<GameObject>();
    List<GameObject> pantsList=new List<GameObject>();
    List<GameObject> shoesList=new List<GameObject>();

	public bool DressingFinished;
	/// <summary>
	/// Static, so one selection is shared by every DressManager in the process and kept across
	/// scene loads; the Slide methods move it and ActivateDress resets it to 0 in
	/// character_settings.
	/// </summary>
	public static int curentHairDressActivIndex = 0;
	public static int curentShirtDressActivIndex = 0;
	public static int curentPantsDressActivIndex = 0;
	public static int curentShoesDressActivIndex = 0;

	/// <summary>
	/// Per-instance indices used by ActivateDress outside character_settings: copied from the
	/// statics on the owner, or received through ApplyDress_RPC on other clients.
	/// </summary>
	public int curentHairDressActivIndexLocal;
	public int curentShirtDressActivIndexLocal;
	public int curentPantsDressActivIndexLocal;
	public int curentShoesDressActivIndexLocal;

	/// <summary>
	/// Hides the current item and shows the next, wrapping at the end: with three hair items and
	/// index 2, item 2 is hidden, the index becomes 3, wraps to 0 and item 0 is shown. The list
	/// must not be empty.
	/// </summary>
	public void SlideDressHair()
	{
        hairList[curentHairDressActivIndex].SetActive(false);
		curentHairDressActivIndex ++;
		if (curentHairDressActivIndex >= hairList.Count)
			curentHairDressActivIndex = 0;

		hairList[curentHairDressActivIndex].SetActive(true);
	}

    /// <summary>
    /// Same wrap-around cycling as SlideDressHair, applied to the pants list.
    /// </summary>
    public void SlideDressPants()
    {
        pantsList[curentPantsDressActivIndex].SetActive(false);
        curentPantsDressActivIndex++;
        if (curentPantsDressActivIndex >= pantsList.Count)
            curentPantsDressActivIndex = 0;

        pantsList[curentPantsDressActivIndex].SetActive(true);
    }

    public void SlideDressShirt()
    {
        shirtList[curentShirtDressActivIndex].SetActive(false);
        curentShirtDressActivIndex++;
        if (curentShirtDressActivIndex >= shirtList.Count)
            curentShirtDressActivIndex = 0;

        shirtList[curentShirtDressActivIndex].SetActive(true);
    }

    public void SlideDressShoes()
    {
        shoesList[curentShoesDressActivIndex].SetActive(false);
        curentShoesDressActivIndex++;
        if (curentShoesDressActivIndex >= shoesList.Count)
            curentShoesDressActivIndex = 0;

        shoesList[curentShoesDressActivIndex].SetActive(true);
    }

	// Use this for initialization
	void Start () 
	{
		// Only the owner of the networked object picks the outfit; copies owned by other players
		// skip this and wait for the buffered RPCs below.
		if (photonView != null && photonView.IsMine)
		{
            man = CharacterSettingManager.man;

			curentHairDressActivIndexLocal = curentHairDressActivIndex;
			curentShirtDressActivIndexLocal = curentShirtDressActivIndex;
			curentPantsDressActivIndexLocal = curentPantsDressActivIndex;
			curentShoesDressActivIndexLocal = curentShoesDressActivIndex;
            ApplytDress();
            // Gender is sent before the indices so a receiving copy has man set when
            // ApplyDress_RPC rebuilds its lists; OthersBuffered also replays both calls to players
            // who join later.
            photonView.RPC("SetState_RPC",RpcTarget.OthersBuffered, man);

			photonView.RPC ("ApplyDress_RPC", RpcTarget.OthersBuffered, curentHairDressActivIndex, curentShirtDressActivIndex, curentPantsDressActivIndex, curentShoesDressActivIndex);
		}
		else
		if (photonView == null)
		{
			// Without a PhotonView the outfit is applied at once from the current man value and
			// the Local indices as they stand.
			ApplytDress();
		}
    }
	/// <summary>
	/// Runs on the other clients: stores the owner's indices in the Local fields, then builds and
	/// shows the outfit from them.
	/// </summary>
	[PunRPC]
	void ApplyDress_RPC(int _curentHairDressActivIndex, int _curentShirtDressActivIndex, int _curentPantsDressActivIndex, int _curentShoesDressActivIndex)
	{
		curentHairDressActivIndexLocal = _curentHairDressActivIndex;
		curentShirtDressActivIndexLocal = _curentShirtDressActivIndex;
		curentPantsDressActivIndexLocal = _curentPantsDressActivIndex;
		curentShoesDressActivIndexLocal = _curentShoesDressActivIndex;

		ApplytDress();
	}
    [PunRPC]
    void SetState_RPC(bool manWoman)
    {
        man = manWoman;
    }


    /// <summary>
    /// Must run after man is set, because it decides which half of the tagged children stays. Each
    /// call appends to the lists, and DressingFinished is raised at the end so a caller polling it
    /// knows the outfit is ready.
    /// </summary>
    void ApplytDress()
    {
        List<GameObject> manList = new List<GameObject>();
        List<GameObject> womanList = new List<GameObject>();
        //sort sucking objects
        var g = GameObject.FindGameObjectsWithTag(tagName);
        // Only active objects are visited, since GetComponentsInChildren skips inactive ones by
        // default; the root's own transform is included too.
        foreach (Transform dress in GetComponentsInChildren<Transform>())
        {
            if (dress.gameObject.tag == tagName)
            {
                string manPrefix = "man";
                string womanPrefix = "woman";
                GameObject curent = dress.gameObject;
                string currentName = curent.name;
                // "woman" is tested first because every name containing "woman" also contains
                // "man": "woman_shirt" would otherwise land in the man list.
                if (currentName.Contains(womanPrefix))
                {
                    womanList.Add(curent);
                }
                else
                    if (currentName.Contains(manPrefix))
                    {
                        manList.Add(curent);
                    }
                    else
                    {
                        // A tagged object whose name has neither prefix is logged and left as it
                        // is.
                        Debug.LogError("Wrong prefix.");
                    }
            }
        }
        if (man == true)
        {
            for (int i = 0; i < womanList.Count; i++)
            {
                womanList[i].SetActive(false);
            }
            for (int i = 0; i < manList.Count; i++)
            {
                CalculateDress(manList[i]);
            }
        }
        else
        {
            for (int i = 0; i < manList.Count; i++)
            {
                manList[i].SetActive(false);
            }
            for (int i = 0; i < womanList.Count; i++)
            {
                CalculateDress(womanList[i]);
            }
        }

		ActivateDress ();

		DressingFinished = true;
    }
    /// <summary>
    /// Sorts one item of the kept gender by the first word found in its name, checked in the order
    /// body, shirt, pants, shoes, hair. A body is shown at once, clothing is listed and hidden
    /// until ActivateDress picks one, and names matching none are left untouched.
    /// </summary>
    void CalculateDress(GameObject dress)
    {
        string dress_body = "body";
        string dress_shirt = "shirt";
        string dress_pants = "pants";
        string dress_shoes = "shoes";
        string dress_hair = "hair";
        if (dress.name.Contains(dress_body))
        {
            dress.SetActive(true);
        }
        else
        if (dress.name.Contains(dress_shirt))
        {
            shirtList.Add(dress);
            dress.SetActive(false);
        }
        else
        if (dress.name.Contains(dress_pants))
        {
            pantsList.Add(dress);
            dress.SetActive(false);
        }
        else
        if (dress.name.Contains(dress_shoes))
        {
            shoesList.Add(dress);
            dress.SetActive(false);
        }
        else
        if (dress.name.Contains(dress_hair))
        {
            hairList.Add(dress);
            dress.SetActive(false);
        }
    }
	/// <summary>
	/// Shows one item from each non-empty list; the Count checks keep an empty category from
	/// throwing.
	/// </summary>
	void ActivateDress()
	{
		// In character_settings the outfit starts over at the first item of each list and the
		// shared indices are reset to match, so the Slide methods begin from the item on screen.
		if (Application.loadedLevelName == "character_settings") 
		{
			if (hairList.Count > 0)
				hairList [0].SetActive (true);

			if (shirtList.Count > 0)
				shirtList [0].SetActive (true);

			if (pantsList.Count > 0)
				pantsList [0].SetActive (true);

			if (shoesList.Count > 0)
				shoesList [0].SetActive (true);

			curentHairDressActivIndex = 0;
			curentShirtDressActivIndex = 0;
			curentPantsDressActivIndex = 0;
			curentShoesDressActivIndex = 0;
		}
		else 
		{
			// Elsewhere the Local indices choose the item, so they must fall inside the lists
			// built for this gender.
			if (hairList.Count > 0)
				hairList [curentHairDressActivIndexLocal].SetActive (true);

			if (shirtList.Count > 0)
				shirtList [curentShirtDressActivIndexLocal].SetActive (true);

			if (pantsList.Count > 0)
				pantsList [curentPantsDressActivIndexLocal].SetActive (true);

			if (shoesList.Count > 0)
				shoesList [curentShoesDressActivIndexLocal].SetActive (true);
		}
	}
}
