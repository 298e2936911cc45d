/*
 * Creates, places and clears the stickers and cirkons on the nails. New items are cloned from
 * template objects and parented under the StikerHolder or CirkonHolder child of the current nail,
 * or of a given nail when saved data is restored. Interactive adds and copies move the clone to a
 * free spot found by FindFreePlaceToSetNewItem, hand it to Stikerovanje as the selected item, then
 * snap it onto the nail surface with a raycast on layer 9. Copies also reuse the source's scale,
 * rotation and the shared last z-rotation. The Clear methods empty the holders of one nail or of
 * five objects obtained from Parser.
 */
using UnityEngine;
using System.Collections.Generic;

public class StikerManager : MonoBehaviour {
    public GameObject stiker;
    public GameObject cirkon;
    private Vector3 startPosition;
    /// <summary>
    /// Static, so other code reads the same nail that Start picks: the Mesh under one toe bone.
    /// </summary>
    public static Transform currentNail;

    public CirkonItem currentCirkonData;
    public StikerItem currentStikerData;

    public AnimationSaka animationSaka;
    public float pomerajZaslobodnoMesto = 10f;
    private int count = 0;
	// Use this for initialization
	void Start () {
        currentNail = GameObject.Find("Leg_Toe_Index02_R").transform.FindChild("Mesh");
        startPosition = new Vector3(0f, -0f, -0f);
        // Moves the template 500 units along x; each clone still gets its own position below.
        stiker.transform.position = new Vector3(stiker.transform.position.x - 500, stiker.transform.position.y, stiker.transform.position.z);
	}

    void Update()
    {
        if (count < 7)
        {
            count++;
        }
    }
	
	/// <summary>
	/// Copies an existing sticker. The clone takes the source's scale, rotation and a copy of its
	/// data, starts beside the source if a free spot exists, and ends on the nail surface facing
	/// into it with the shared z-rotation reapplied.
	/// </summary>
	public void AddSticker(Stiker stikerGO)
    {
        GameObject go = (GameObject)Instantiate(stiker, startPosition, stiker.transform.rotation);
        go.name = "Stiker";
        go.transform.parent = currentNail.FindChild("StikerHolder").transform;
        // The clone is placed 0.05 above the holder origin in local space before the free-place
        // search.
        go.transform.localPosition = new Vector3(startPosition.x, startPosition.y + 0.05f, startPosition.z);
        go.transform.localScale = stikerGO.transform.localScale;
        go.transform.localRotation = stikerGO.transform.localRotation;
		go.GetComponent<LastRotation>().lastRotationPosZ = Stikerovanje.lastRotationPosZ;

        go.GetComponent<Stiker>().SetStiker(stikerGO.dataItem.GetCopy());

        // The search starts from the source sticker's position, so the copy lands next to it.
        Vector3 newItemPosition = FindFreePlaceToSetNewItem(go, stikerGO.gameObject);
        go.transform.position = newItemPosition;

        // The command holder is positioned here, using the position from before the surface snap
        // below.
        gameObject.GetComponent<Stikerovanje>().ShowStikerCommandHolder(go);
        RaycastHit pogodak;
        int layerMask = 1 << 9;
        Vector3 screenPos = GameObject.Find("SceneCamera").camera.WorldToScreenPoint(go.transform.position);
        // The ray goes through the item's own screen point and tests only layer 9. On a hit, the
        // item is lifted 0.002 along the surface normal and its forward is turned into the
        // surface; on a miss, it keeps its free-place position.
        if (Physics.Raycast(GameObject.Find("SceneCamera").camera.ScreenPointToRay(screenPos), out pogodak, 500.0f, layerMask))
        {
            go.transform.position = pogodak.point + pogodak.normal * .002f;
            go.transform.forward = -pogodak.normal;
        }
        // Setting forward changes the z angle, so the stored rotation is put back afterwards.
        go.transform.eulerAngles = new Vector3(go.transform.eulerAngles.x, go.transform.eulerAngles.y, Stikerovanje.lastRotationPosZ);
    }

    /// <summary>
    /// Adds a new sticker from catalog data at the template's scale. Unlike a copy, it keeps the
    /// rotation the surface snap gives and logs the final scale.
    /// </summary>
    public void AddSticker(StikerItem data)
    {
        Vector3 statickoStickerScale = stiker.transform.localScale;
        GameObject go = (GameObject)Instantiate(stiker, startPosition, stiker.transform.rotation);
        go.name = "Stiker";
        go.transform.parent = currentNail.FindChild("StikerHolder").transform;
        go.transform.localPosition = new Vector3(startPosition.x, startPosition.y + 0.05f, startPosition.z);
        go.transform.localScale = statickoStickerScale;
        go.GetComponent<Stiker>().SetStiker(data.GetCopy());

        Vector3 newItemPosition = FindFreePlaceToSetNewItem(go, null);
        go.transform.position = newItemPosition;

        gameObject.GetComponent<Stikerovanje>().ShowStikerCommandHolder(go);
        RaycastHit pogodak;
        int layerMask = 1 << 9;
        Vector3 screenPos = GameObject.Find("SceneCamera").camera.WorldToScreenPoint(go.transform.position);
        if (Physics.Raycast(GameObject.Find("SceneCamera").camera.ScreenPointToRay(screenPos), out pogodak, 500.0f, layerMask))
        {
            go.transform.position = pogodak.point + pogodak.normal * .002f;
            go.transform.forward = -pogodak.normal;
        }


        Debug.Log("Scale X: " + go.transform.localScale.x);
        Debug.Log("Scale Y: " + go.transform.localScale.y);
        Debug.Log("Scale Z: " + go.transform.localScale.z);
    }

    /// <summary>
    /// Restores a saved sticker onto a given nail. SetStikerXML applies the saved local position,
    /// scale and rotation, so there is no free-place search or snap.
    /// </summary>
    public void AddSticker(StikerItem data, Transform nailObject)
    {
        GameObject go = (GameObject)Instantiate(stiker, startPosition, stiker.transform.rotation);
        go.name = "Stiker";
        go.transform.parent = nailObject.FindChild("StikerHolder").transform;
        go.GetComponent<Stiker>().SetStikerXML(data.GetCopy());
    }

    /// <summary>
    /// Also points animationSaka at the finger last pressed, as stored in Parser.
    /// </summary>
    public void AddStickere()
    {
        AddSticker(currentStikerData);
        animationSaka.Target = Parser.lastPrstPresed;
    }


    public void AddCirkon(Cirkon cirkonGO)
    {
        GameObject go = (GameObject)Instantiate(cirkon, startPosition, cirkon.transform.rotation);
        go.transform.parent = currentNail.FindChild("CirkonHolder").transform;
        go.transform.localPosition = startPosition;
        go.transform.localRotation = new Quaternion(0, 0, 0, 0);
        go.transform.localScale = cirkonGO.transform.localScale;
        go.transform.localRotation = cirkonGO.transform.localRotation;
		go.GetComponent<LastRotation>().lastRotationPosZ = Stikerovanje.lastRotationPosZ;

        go.GetComponent<Cirkon>().SetCirkon(cirkonGO.dataItem.GetCopy());

		Vector3 newItemPosition = FindFreePlaceToSetNewItem(go, cirkonGO.gameObject);
		go.transform.position = newItemPosition;

        gameObject.GetComponent<Stikerovanje>().ShowStikerCommandHolder(go);
        RaycastHit pogodak;
        int layerMask = 1 << 9;
        Vector3 screenPos = GameObject.Find("SceneCamera").camera.WorldToScreenPoint(go.transform.position);
        if (Physics.Raycast(GameObject.Find("SceneCamera").camera.ScreenPointToRay(screenPos), out pogodak, 500.0f, layerMask))
        {
            go.transform.position = pogodak.point + pogodak.normal * .002f;
            go.transform.forward = -pogodak.normal;
        }
		go.transform.eulerAngles = new Vector3(go.transform.eulerAngles.x, go.transform.eulerAngles.y, Stikerovanje.lastRotationPosZ);
    }

    /// <summary>
    /// Follows the same flow as the new-sticker overload, but sets an identity local rotation and
    /// does not restore the z rotation.
    /// </summary>
    public void AddCirkon(CirkonItem data)
    {
        Vector3 statickoCirkonScale = cirkon.transform.localScale;
        GameObject go = (GameObject)Instantiate(cirkon, startPosition, cirkon.transform.rotation);
        go.transform.parent = currentNail.FindChild("CirkonHolder").transform;
        go.transform.localPosition = startPosition;
        go.transform.localRotation = new Quaternion(0, 0, 0, 1);
        go.transform.localScale = statickoCirkonScale;
        go.GetComponent<Cirkon>().SetCirkon(data.GetCopy());

        Vector3 newItemPosition = FindFreePlaceToSetNewItem(go, null);
        go.transform.position = newItemPosition;

        gameObject.GetComponent<Stikerovanje>().ShowStikerCommandHolder(go);
        RaycastHit pogodak;
        int layerMask = 1 << 9;
        Vector3 screenPos = GameObject.Find("SceneCamera").camera.WorldToScreenPoint(go.transform.position);
        if (Physics.Raycast(GameObject.Find("SceneCamera").camera.ScreenPointToRay(screenPos), out pogodak, 500.0f, layerMask))
        {
            go.transform.position = pogodak.point + pogodak.normal * .002f;
            go.transform.forward = -pogodak.normal;
        }
    }

    public void AddCirkon()
    {
        AddCirkon(currentCirkonData);
        animationSaka.Target = Parser.lastPrstPresed;
    }

    /// <summary>
    /// Restores saved cirkon data on the given nail; its placement comes from SetCirkonXML.
    /// </summary>
    public void AddCirkon(CirkonItem data, Transform nailObject)
    {
        GameObject go = (GameObject)Instantiate(cirkon, startPosition, cirkon.transform.rotation);
        go.transform.parent = nailObject.FindChild("CirkonHolder").transform;
        go.GetComponent<Cirkon>().SetCirkonXML(data.GetCopy());
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the holders keep their childCount until
    /// then.
    /// </summary>
    public void Clear()
    {
        foreach (Transform child in currentNail.FindChild("CirkonHolder").transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in currentNail.FindChild("StikerHolder").transform)
        {
            Destroy(child.gameObject);
        }

        // Moves the command holder outside the view, since nothing is selected any more.
        GameObject.Find("UiCamera").GetComponent<StikerComandHolder>().SetStikerComandHolder(new Vector3(-500, -500, 0));
    }

    public void Clear(GameObject nokat)
    {
        foreach (Transform child in nokat.transform.FindChild("CirkonHolder").transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in nokat.transform.FindChild("StikerHolder").transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Empties both holders of each object Parser returns for indices 1 to 5.
    /// </summary>
    public void ClearAll()
    {
        for (int i = 1; i <= 5; i++)
        {
            Transform item = Parser.getSakaObject(i).transform;
            foreach (Transform child in item.FindChild("CirkonHolder").transform)
            {
                Destroy(child.gameObject);
            }
            foreach (Transform child in item.FindChild("StikerHolder").transform)
            {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Returns true as soon as any of the five objects has a child in either holder.
    /// </summary>
    public bool HaveCirkonStiker()
    {
        for (int i = 1; i <= 5; i++)
        {
            Transform item = Parser.getSakaObject(i).transform;
            if (item.FindChild("CirkonHolder").childCount > 0)
            {
                return true;
            }
            if (item.FindChild("StikerHolder").childCount > 0)
            {
                return true;
            }
        }
        return false;
    }

	/// <summary>
	/// Tries nine offsets around a start point and returns the first world position that lies on a
	/// nail and is not covered by another item. If none qualifies, it returns the new item's
	/// current position.
	/// </summary>
	public Vector3 FindFreePlaceToSetNewItem (GameObject lastAdded, GameObject lastCopied)
	{
		Vector3 startingPosition;
		// When copying, the search starts from the source item, so the first candidate, offset
		// zero, tests the source's own spot.
		if (lastCopied != null) {
			startingPosition = lastCopied.transform.position;
		} else {
			startingPosition = lastAdded.transform.position;
		}
		// Offsets come from the new item's world-space collider size. For an item 0.1 wide at x =
		// 1, the tests run at x = 1, 1.1 and 0.9, then the y steps, then x = 1.2 and 0.8.
		float xVeliciina = lastAdded.GetComponent<BoxCollider> ().bounds.size.x;
		float yVeliciina = lastAdded.GetComponent<BoxCollider> ().bounds.size.y;

		Debug.Log (" ------------ lastAdded.collider.bounds.size.x = " + lastAdded.GetComponent<BoxCollider> ().bounds.size.x);
		// The new item's collider is off during the search so the layer 10 test cannot hit the
		// item itself; both return paths turn it back on.
		lastAdded.collider.enabled = false;

		Debug.Log ("Sibling index: " + lastAdded.transform.GetSiblingIndex ());

		List<Vector3> vektoriPomeranja = new List<Vector3>(); 
		RaycastHit pogodak;
		vektoriPomeranja.Add(new Vector3(0f, 0f, 0f));
		vektoriPomeranja.Add(new Vector3(xVeliciina, 0f, 0f));
		vektoriPomeranja.Add(new Vector3(-xVeliciina, 0f, 0f));
		vektoriPomeranja.Add(new Vector3(0f, yVeliciina, 0f));
		vektoriPomeranja.Add(new Vector3(0f, -yVeliciina, 0f));
		vektoriPomeranja.Add(new Vector3(xVeliciina * 2, 0f, 0f));
		vektoriPomeranja.Add(new Vector3(-xVeliciina * 2, 0f, 0f));
		vektoriPomeranja.Add(new Vector3(0f, yVeliciina * 2, 0f));
		vektoriPomeranja.Add(new Vector3(0f, -yVeliciina * 2, 0f));
		int nailMask = 1 << 9;
		int emptyMask = 1 << 10;
		for (int i = 0; i < vektoriPomeranja.Count; i++) {
			Vector3 item = vektoriPomeranja[i];
			Vector3 posistionToTest = new Vector3(startingPosition.x + item.x, startingPosition.y + item.y, startingPosition.z + item.z);
			Vector3 screenPos = GameObject.Find("SceneCamera").camera.WorldToScreenPoint(posistionToTest);
		
			// A candidate passes when the ray through its screen point hits layer 9, the nail, and
			// misses layer 10, the layer Stikerovanje picks items on.
			if (Physics.Raycast(GameObject.Find("SceneCamera").camera.ScreenPointToRay(screenPos), out pogodak, 500.0f, nailMask))
			{
				if (!Physics.Raycast(GameObject.Find("SceneCamera").camera.ScreenPointToRay(screenPos), out pogodak, 500.0f, emptyMask))
				{
					Debug.Log (i.ToString() + "FindFreePlaceToSetNewItem: " + posistionToTest.ToString());
					lastAdded.collider.enabled =true;
					return posistionToTest;
				}
				// The second raycast overwrote pogodak, so this logs the name of the item covering
				// the spot.
				Debug.Log (i.ToString() + "Imamo pogodak : " + pogodak.transform.name);
			}
		}

		Debug.Log ("FindFreePlaceToSetNewItem: start positiopn");
		lastAdded.collider.enabled =true;
		return lastAdded.transform.position;
	}
}
