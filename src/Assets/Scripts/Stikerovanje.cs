/*
 * Lets the user select a sticker or cirkon on the nail by tapping it and drag it along the nail
 * surface. It also carries out the commands StikerComandHolder forwards: rotate, zoom, remove,
 * copy and stepping through siblings. The selected object is kept in stiker, and every selection
 * change goes through ShowStikerCommandHolder, which also moves the command buttons to it.
 * lastRotationPosZ is shared static state that keeps an item's z-rotation across drags and is
 * given to copies by StikerManager.
 */
using UnityEngine;

public class Stikerovanje : MonoBehaviour 
{
	public Camera kamera;
	RaycastHit pogodak;
	GameObject stiker;
	public GameObject stikerComandHolder;
	/// <summary>
	/// A z angle in degrees, written by rotation and by dragging, and read by StikerManager when it
	/// places copies.
	/// </summary>
	public static float lastRotationPosZ = 0f;
	int i = 0;
	Vector3 prethodnaPozicija = new Vector3(0, 0, 0);
    public static bool isInStikerovanjeMode = false;
    GameObject lastStiker;
	// Use this for initialization
	void Start ()
    {
        stiker = GameObject.Find("Stiker").gameObject;
	}

	// Update is called once per frame
	void LateUpdate ()
    {
        // While any command button is pressed or in use, scene touches are ignored, so a button
        // press does not also select or drag an item.
        if (StikerComandHolder.isStikerRemovePresed || StikerComandHolder.isStikerCopyPresed || StikerComandHolder.isStikerZoomMode || StikerComandHolder.isStikerRotationMode || StikerComandHolder.isStikerNextPresed || StikerComandHolder.isStikerPrevPresed)
            return;
        // Input is handled only in the edit menu, with no hand animation running, a nonzero target
        // finger and painting mode off.
        if (!(GameObject.Find("UiCanvasMainMenu").GetComponent<MenuManager>().IsCurrentMenuEdit()) || AnimationSaka.isInMovenment || GameObject.Find("SceneCamera").GetComponent<AnimationSaka>().Target == 0 || GlobalVariables.isFarbanjeMod)
            return;
        
        if (Input.GetMouseButtonDown(0))
        {
            GameObject.Find("UiCanvasMainMenu").GetComponent<ApplicationScript>().RemoveChoosenCategory();
            prethodnaPozicija = Input.mousePosition;
            // Items are picked on layer 10; a miss clears the selection and hides the command
            // holder.
            stiker = PronadjiStiker(Input.mousePosition);
            if (stiker != null)
            {
                ShowStikerCommandHolder(stiker);
            }
            else
            {
				GameObject.Find("UiCamera").GetComponent<StikerComandHolder>().SetStikerComandHolder(new Vector3(-500, -500, 0));
            }  
        }
		else if (Input.GetMouseButtonUp(0))
		{
           
		}
        else if (Input.GetMouseButton(0))
        {
			// Dragging moves the selected item only on frames where the pointer has moved.
			if (stiker != null && prethodnaPozicija != Input.mousePosition)
			{
				prethodnaPozicija = Input.mousePosition;
                if (PronadjiTackuSudara(Input.mousePosition))
				{
				}
			}
        }
	         
	}

    bool PronadjiTackuSudara(Vector3 rayVector)
    {
        // Only layer 9 surfaces accept the item; off the nail the item stays where it is and false
        // is returned.
        int layerMask = 1 << 9;
        if (Physics.Raycast(kamera.ScreenPointToRay(rayVector), out pogodak, 500.0f, layerMask))
        {
            stiker.transform.position = pogodak.point + pogodak.normal * .002f;
            // After the 0.002 lift along the normal, the item is also raised 0.05 in world y.
            stiker.transform.position = new Vector3(stiker.transform.position.x, stiker.transform.position.y + 0.05f, stiker.transform.position.z);
            // The item's own stored z-rotation is read first, because setting forward below
            // changes it.
            lastRotationPosZ = stiker.GetComponent<LastRotation>().lastRotationPosZ;
            stiker.transform.forward = -pogodak.normal;
            stiker.transform.eulerAngles = new Vector3(stiker.transform.eulerAngles.x, stiker.transform.eulerAngles.y, lastRotationPosZ);
            ShowStikerCommandHolder(stiker);
            return true;
        }
        else
        {
            return false;
        }
    }

    GameObject PronadjiStiker(Vector3 rayVector)
    {
        int layerMask = 1 << 10;
        if (Physics.Raycast(kamera.ScreenPointToRay(rayVector), out pogodak, 500.0f, layerMask))
        {
            return pogodak.collider.gameObject;
        }
        return null;
    }

    public void ShowStikerCommandHolder(GameObject tempStiker)
    {
        stiker = tempStiker;
        lastStiker = tempStiker;
        GameObject.Find("UiCamera").GetComponent<StikerComandHolder>().SetStikerComandHolder(kamera.WorldToScreenPoint(stiker.transform.position)); 
    }

    /// <summary>
    /// Hides the holder only when the target finger is 0; otherwise nothing changes.
    /// </summary>
    public void ShowStikerCommandHolderLast()
    {
        if (GameObject.Find("SceneCamera").GetComponent<AnimationSaka>().Target == 0)
        {
            GameObject.Find("UiCamera").GetComponent<StikerComandHolder>().SetStikerComandHolder(new Vector3(-500, -500, 0));
            return;
        }
    }

	public void RotateStiker(float speed)
	{
        speed *= 5;
		// This is the y component of a -90 degree turn about y, about -0.707, so each unit of
		// speed turns the item about -2.65 degrees around its local z axis.
		float xRot = Quaternion.Euler(0, -90, 0).y;
		stiker.transform.Rotate (new Vector3(0, 0, 1), speed * xRot * 0.75f, Space.Self);
        lastRotationPosZ = stiker.transform.eulerAngles.z;
		stiker.GetComponent<LastRotation> ().lastRotationPosZ = lastRotationPosZ;
	}

	/// <summary>
	/// Cirkons scale between 0.016 and 0.06, and items named "Stiker" between 0.04 and 0.12,
	/// checked on the y axis. A step that would leave the range is dropped entirely.
	/// </summary>
	public void ZoomStiker(float speed)
	{
        float maks = 0.06f;
        float min = 0.016f;
        if (stiker.name == "Stiker")
        {
            maks = 0.12f;
            min = 0.04f;
        }
		// Dragging right shrinks the item: a speed of 10 gives a factor of 0.88, so a scale of
		// 0.08 becomes 0.0704.
		speed *= -0.012f;

		if (stiker.transform.localScale.y * (1 + speed) < min || stiker.transform.localScale.y * (1 + speed) > maks)
		{
			return;
		}
		else
		{
			stiker.transform.localScale = new Vector3(stiker.transform.localScale.x * (1 + speed), stiker.transform.localScale.y * (1 + speed), stiker.transform.localScale.z * (1 + speed));
		}
	}

	public void RemoveStiker()
	{
        int siblingIndex = stiker.transform.GetSiblingIndex();
        Transform parent = stiker.transform.parent;
        // Detaching first makes childCount drop right away, since the destroy itself happens at
        // the end of the frame.
        stiker.transform.parent = null;
		DestroyObject (stiker);
        
        if (parent != null && parent.childCount > 0)
        {
            // Selects the previous sibling, wrapping to the last one. Removing index 0 of three
            // leaves two children, and the -1 that results wraps to index 1.
            GameObject activeSticker = parent.GetChild(--siblingIndex < 0 ? parent.childCount - 1 : siblingIndex).gameObject;
            ShowStikerCommandHolder(activeSticker);
        }
        else
        {
		    GameObject.Find("UiCamera").GetComponent<StikerComandHolder>().SetStikerComandHolder(new Vector3(-500, -500, 0));
        }
	}

    public void CopyStiker()
    {
        // Items are told apart by name: one named "Stiker" is copied as a sticker, anything else
        // as a cirkon.
        if (stiker.name == "Stiker")
        {
            GameObject.Find("Farbanje").GetComponent<StikerManager>().AddSticker(stiker.GetComponent<Stiker>());
        }
        else
        {
            GameObject.Find("Farbanje").GetComponent<StikerManager>().AddCirkon(stiker.GetComponent<Cirkon>());
        }
    }

    public void ShowNextCirkon()
    {
        int siblingIndex = stiker.transform.GetSiblingIndex();
        Transform parent = stiker.transform.parent;
        Debug.Log("Upao sam u ShowNextCirkon : " + siblingIndex);
        if (parent != null && parent.childCount > 1)
        {
            // Wraps forward, so index 2 of three gives 3 % 3 = 0.
            GameObject activeSticker = parent.GetChild(++siblingIndex % parent.childCount).gameObject;
            ShowStikerCommandHolder(activeSticker);
        }
    }

    public void ShowPreviousCirkon()
    {
        int siblingIndex = stiker.transform.GetSiblingIndex();
        Transform parent = stiker.transform.parent;

        if (parent != null && parent.childCount > 1)
        {
            // Wraps backward from index 0 to the last child.
            GameObject activeSticker = parent.GetChild(--siblingIndex < 0 ? parent.childCount - 1 : siblingIndex).gameObject;
            ShowStikerCommandHolder(activeSticker);
        }
    }
}
