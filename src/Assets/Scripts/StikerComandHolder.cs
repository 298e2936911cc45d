/*
 * Handles the on-screen command buttons shown beside the selected sticker or cirkon by raycasting
 * from this object's camera on press, release and drag. A press sets a static flag for the touched
 * button, and Stikerovanje reads these flags to skip its own selection and dragging. A release
 * over the same button runs remove, copy, next or previous on Stikerovanje, and a drag while zoom
 * or rotation is held feeds horizontal mouse movement to it. The flags are cleared shortly after
 * release.
 */
using UnityEngine;

public class StikerComandHolder : MonoBehaviour {

    private GameObject stikerComandHolder;
    private Stikerovanje stikerovanje;
	public static bool isStikerZoomMode = false;
    public static bool isStikerRemovePresed = false;
    public static bool isStikerCopyPresed = false;
    public static bool isStikerNextPresed = false;
    public static bool isStikerPrevPresed = false;
	public static bool isStikerRotationMode = false;

    private GameObject clickedItem;
    private GameObject releasedItem;
    private Vector3 prethodnaPozicija = new Vector3(0, 0, 0);
	
    void Awake()
    {
        stikerovanje = GameObject.Find("Farbanje").GetComponent<Stikerovanje>();
        stikerComandHolder = GameObject.Find("StikerComandHolder").gameObject;
    }
	
    // Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void LateUpdate () {
        if (Input.GetMouseButtonDown(0))
        {
            prethodnaPozicija = Input.mousePosition;
            clickedItem = RaycastFunction(Input.mousePosition);
            if (clickedItem != null)
            {
                if (clickedItem.name == "StikerRotation")
                {
                    isStikerRotationMode = true;
                }
                else if (clickedItem.name == "StikerZoom")
                {
                    isStikerZoomMode = true;
                }
                else if (clickedItem.name == "StikerRemove")
                {
                    isStikerRemovePresed = true;
                }
                else if (clickedItem.name == "StikerCopy")
                {
                    isStikerCopyPresed = true;
                }
                else if (clickedItem.name == "StikerNext")
                {
                    isStikerNextPresed = true;
                }
                else if (clickedItem.name == "StikerPrev")
                {
                    isStikerPrevPresed = true;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            releasedItem = RaycastFunction(Input.mousePosition);

            // An action runs only when press and release hit the same button, so sliding off a
            // button before letting go does nothing.
            if (clickedItem != null && releasedItem == clickedItem)
            {
                if (releasedItem.name == "StikerRemove")
                {
                    stikerovanje.RemoveStiker();
                }
                else if (releasedItem.name == "StikerCopy")
                {
                    stikerovanje.CopyStiker();
                }
                else if (releasedItem.name == "StikerNext")
                {
                    stikerovanje.ShowNextCirkon();
                }
                else if (releasedItem.name == "StikerPrev")
                {
                    stikerovanje.ShowPreviousCirkon();
                }  
            }
            // The flags stay set for a tenth of a second after release, so Stikerovanje keeps
            // skipping scene input for that long.
            Invoke("ResetModeFlags", 0.1f);
        }
        else if (Input.GetMouseButton(0) && Vector2.Distance(prethodnaPozicija, Input.mousePosition) > Screen.width / 200)
        {
            if (isStikerZoomMode)
            {
                // Only horizontal movement counts, divided by the camera aspect, so 30 pixels to
                // the right at aspect 1.5 gives a speed of 20.
                float speed = (Input.mousePosition.x - prethodnaPozicija.x) / camera.aspect;
                prethodnaPozicija = Input.mousePosition;
                stikerovanje.ZoomStiker(speed);
            }
            else if (isStikerRotationMode)
            {
                float speed = (Input.mousePosition.x - prethodnaPozicija.x) / camera.aspect;
                prethodnaPozicija = Input.mousePosition;
                stikerovanje.RotateStiker(speed);
            }
        }
	}

    void ResetModeFlags()
    {
            isStikerRotationMode = isStikerZoomMode = isStikerRemovePresed = isStikerCopyPresed = isStikerNextPresed = isStikerPrevPresed = false;
    }

    /// <summary>
    /// Places the holder at the world point under the given screen position, at z 20. Callers pass
    /// (-500, -500) to put it outside the view.
    /// </summary>
    public void SetStikerComandHolder(Vector3 screenPosition)
    {
        stikerComandHolder.transform.position = new Vector3(camera.ScreenToWorldPoint(screenPosition).x, camera.ScreenToWorldPoint(screenPosition).y, 20);
    }

    private GameObject RaycastFunction(Vector3 vector)
    {
        // Only the Default layer (0) is tested, so the buttons must be on that layer.
        int layerMask = 1 << 0;
        Ray ray = camera.ScreenPointToRay(vector);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 500.0f, layerMask))
        {
            return hit.collider.gameObject;
        }
        return null;
    }
}
