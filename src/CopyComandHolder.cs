/*
 * Handles mouse clicks on the copy controls by raycasting at press and at release, and acts only
 * when both hit objects with the same name. The static copyActiveState is -1 while the five
 * numbered buttons are hidden, 0 while they are shown with no source picked, and the picked
 * button's number after a source is chosen. Picking a source draws lines from every button toward
 * it. Picking a different button then calls CopyFromTo on the SakaBase component of Foot02 with
 * the source and target numbers, and resets all five buttons.
 */
using UnityEngine;

public class CopyComandHolder : MonoBehaviour {

    private GameObject clickedItem;
    private GameObject releasedItem;
    public static int copyActiveState = -1;
    // Use this for initialization
    void Start ()
    {
        // Starts disabled; it is enabled again by ShowHolderComandCopy or by a click on Copy.
        GameObject.Find("Copy paste").GetComponent<BoxCollider>().enabled = false;
    }

    // Update is called once per frame
    void LateUpdate () {

        // Press and release are stored separately, so a drag that ends on a different object does
        // nothing.
        if (Input.GetMouseButtonDown(0))
        {
            clickedItem = RaycastFunction(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            releasedItem = RaycastFunction(Input.mousePosition);
            if (releasedItem != null && clickedItem != null)
            {
                Debug.Log("releasedItem.name " + releasedItem.name);
                // Compares names, not object references, so two objects that share a name count as
                // the same target.
                if (clickedItem.name == releasedItem.name) {
                    if (releasedItem.name == "Copy")
                    {
                        if (copyActiveState == -1)
                        {
                            ShowHolderComandCopy();
                        }
                        else
                        {
                            HideHolderComandCopy();
                        }
                        GameObject.Find("Copy paste").GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (releasedItem.name == "Copy paste")
                    {
                        if (copyActiveState == -1)
                        {
                            ShowHolderComandCopy();
                        }
                        else
                        {
                            HideHolderComandCopy();
                        }
                        releasedItem.GetComponent<BoxCollider>().enabled = false;
                    }
                    else if(releasedItem.name.IndexOf("Copy dugme_") != -1)
                    {
                        // State 0 means the buttons are shown and no source is picked, so this
                        // click picks the source.
                        if (copyActiveState == 0)
                        {
                            // Substring(11) removes the 11-character prefix "Copy dugme_"; for
                            // example, "Copy dugme_3" gives 3.
                            copyActiveState = int.Parse(releasedItem.name.Substring(11));
                            for (int i=1; i<= 5; i++)
                            {
                                GameObject comandButton = GameObject.Find("Copy dugme_" + (i));
                                // Every button's line points at the source, including the source's
                                // own line, which therefore has zero length.
                                comandButton.GetComponent<CopyDugme>().endPosition = releasedItem.transform.position;
                                comandButton.GetComponent<LineRenderer>().enabled = true;
                                if (releasedItem.name != comandButton.name)
                                {
                                    // Idle clips start staggered by normalized time: button 1 at 0
                                    // and button 5 at 0.8. The source button is not animated.
                                    comandButton.GetComponent<CopyDugme>().PlayIdle((i-1)*0.2f);
                                }
                            }
                        }
                        else
                        {
                            // Clicking the source button again cancels the selection without
                            // copying.
                            if (releasedItem.name != ("Copy dugme_" + copyActiveState.ToString()))
                            {
                                GameObject foot = GameObject.Find("Foot02");
                                foot.GetComponent<SakaBase>().CopyFromTo(copyActiveState, int.Parse(releasedItem.name.Substring(11)));
                            }
                            // Goes back to 0 rather than -1, so the buttons stay shown and ready
                            // for the next pick.
                            copyActiveState = 0;
                            for (int i = 1; i <= 5; i++)
                            {
                                GameObject comandButton = GameObject.Find("Copy dugme_" + (i));
                                // Pointing each endpoint back at its own button collapses the line
                                // before it is hidden.
                                comandButton.GetComponent<CopyDugme>().endPosition = comandButton.transform.position;
                                comandButton.GetComponent<LineRenderer>().enabled = false;
                                comandButton.GetComponent<CopyDugme>().StopIdle();
                            }
                        }
                    }
                }
            }
        }
    }

    public void ShowHolderComandCopy()
    {
        for (int i=1; i<=5; i++)
        {
            GameObject comandButton = GameObject.Find("Copy dugme_" + i);
            // Plays the intro clip forward from its start.
            comandButton.animation["CopyPaste in"].time = 0;
            comandButton.animation["CopyPaste in"].speed = 1;
            comandButton.animation.Play("CopyPaste in");
        }
        copyActiveState = 0;
        GameObject.Find("Copy paste").GetComponent<BoxCollider>().enabled = true;
    }
    public void HideHolderComandCopy()
    {
        // Set on every call, even when the buttons are already hidden.
        GameObject.Find("Aplikacija").GetComponent<EscapeButton>().StateToEscape = "editDesign";
        // The buttons are only animated out when they are currently shown.
        if (copyActiveState != -1)
        {
            for (int i = 1; i <= 5; i++)
            {
                GameObject comandButton = GameObject.Find("Copy dugme_" + i);
                // Plays the same clip backward at double speed from near its end, reversing the
                // intro.
                comandButton.animation["CopyPaste in"].time = 0.99f;
                comandButton.animation["CopyPaste in"].speed = -2;
                comandButton.animation.Play("CopyPaste in");
                comandButton.GetComponent<LineRenderer>().enabled = false;
            }
            copyActiveState = -1;
        }
    }

    GameObject RaycastFunction(Vector3 vector)
    {
        // A mask of 1 limits hits to layer 0, the Default layer. The ray uses this object's camera
        // and reaches at most 500 units.
        int layerMask = 1;
        Ray ray = camera.ScreenPointToRay(vector);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 500, layerMask))
        {
            return hit.collider.gameObject;
        }
        return null;
    }
}
