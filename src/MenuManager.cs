/*
 * Tracks which Menu is open and toggles Animator "IsOpen" flags for panels. ShowMenu closes the
 * current menu, keeps it in LastMenu and opens the new one, and ShowLastMenu uses LastMenu to go
 * back. PlayOpenAnimation keeps at most one panel open through openObject. PlayStopAnimation keeps
 * the closed panel in lastOpenObject so that ShowLastAnimation can reopen it.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	
	/// This will be the first menu the player sees when he clicks play
	public Menu CurrentMenu;
	public Menu LastMenu;

    [HideInInspector]
    public Animator openObject;
    public Animator lastOpenObject;
    public GameObject[] disabledObjects;

	void Awake()
	{
        //Deaktiviramo sve elemente koji ne smeju da budu aktivni
        if (disabledObjects != null)
        {
            for (int i = 0; i < disabledObjects.Length; i++)
            {
                // Done in Awake, so these objects are inactive before Start shows the first menu.
                disabledObjects[i].SetActive(false);
            }
        }
	}

	// Use this for initialization
	void Start () 
	{
        // Here menu equals CurrentMenu, so ShowMenu only reopens it if it is named MainMenu.
        ShowMenu(CurrentMenu);
	}

    //Fja koja gasi prethodni, otvara novi meni i stavlja ga kao trenutni
    public void ShowMenu(Menu menu)
    {
        if (menu != null)
        {

            // A request to reshow the current menu is ignored, except for MainMenu, which is
            // always reshown.
            if (CurrentMenu != menu || CurrentMenu.name == "MainMenu")
            {
                Debug.Log("ShowMenu: " + menu.name);
                if (CurrentMenu != null)
                {
                    CurrentMenu.IsOpen = false;
                }

                // Only one step is kept, so calling ShowLastMenu twice swaps back and forth
                // between two menus.
                LastMenu = CurrentMenu;
                CurrentMenu = menu;
                CurrentMenu.gameObject.SetActive(true);
                CurrentMenu.IsOpen = true;
            }

        }
    }


	public void ShowLastMenu()
	{
		if(LastMenu != null) 
        {
			ShowMenu(LastMenu);
		}
	}

    public void PlayOpenSingleAnimaton(Animator animator)
    {
        if (animator.GetBool("IsOpen"))
        {
            animator.SetBool("IsOpen", false);
        }
        else
        {
            animator.SetBool("IsOpen", true);
        }
    }
    public void PlayStopSingleAnimaton(Animator animator)
    {

    }
    public void PlayOpenAnimation(Animator animator)
    {
        Debug.Log("Animator " + animator.gameObject.name);
        if (openObject)
        {
            Debug.Log("Animator " + openObject.gameObject.name);
        }
        if (!animator.gameObject.activeSelf)
        {
            animator.gameObject.SetActive(true);

        }
        // Clicking the open panel again closes it; a different panel first closes the open one.
        if (openObject != animator)
        {
            if (openObject != null)
            {
                PlayStopAnimation(openObject);
            }
            animator.SetBool("IsOpen", true);
            openObject = animator;
            
        }
        else
        {
            PlayStopAnimation(openObject);
        }
    }
    public void PlayStopAnimation(Animator animator)
    {
        // Clears openObject even when the animator passed in is not the open one.
        lastOpenObject = openObject;
        openObject = null;
        animator.SetBool("IsOpen", false);
    }

    public bool IsCurrentMenuEdit()
    {
      // Edit mode is recognized only by the menu name "BuildMode2".
      if (CurrentMenu.name == "BuildMode2") {
        return true; 
      }
      return false;
    }

    public void ShowLastAnimation()
    {
        if (lastOpenObject != null)
        {
            PlayOpenAnimation(lastOpenObject);
        }
    }
}
