/*
 * At Awake walks every descendant of this object, but not the object itself, and prepares its UI
 * controls. Any descendant with a Button, Slider, ScrollRect or Scrollbar gets a
 * ScrollBarDisableRotOfModel component, and each Button gets a listener that plays the click sound
 * through SoundManager. The two passes recurse depth-first through the same tree, one after the
 * other.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HelpScript : MonoBehaviour
{
    private void Awake()
    {
        // Dodaje script za iskljucivanje rotacije na svaki element koji je dugme pomeranja ili nije dugme
        AddScirptToGuiELements(gameObject);

        //Dodaje funkcionalnost button klikera na svako dugme na canvasu
        AddClickListenerToButtons(gameObject);
    }

    public void AddScirptToGuiELements(GameObject root)
    {
        foreach (Transform child in root.transform)
        {
            GameObject childObject = child.gameObject;
            
            if (childObject.transform.GetComponent<Button>() != null || childObject.transform.GetComponent<Slider>() != null || childObject.transform.GetComponent<ScrollRect>() != null || childObject.transform.GetComponent<Scrollbar>() != null)
                childObject.AddComponent("ScrollBarDisableRotOfModel");

            // Recursing after the check reaches nested controls at any depth, such as a Button
            // inside a ScrollRect's content.
            AddScirptToGuiELements(childObject);
        }
    }

    public void AddClickListenerToButtons(GameObject root)
    {
        foreach (Transform child in root.transform)
        {
            GameObject childObject = child.gameObject;
            
            Button btn = childObject.transform.GetComponent<Button>();
            if (btn != null)
                btn.onClick.AddListener(ClickSound);
            

            AddClickListenerToButtons(childObject);
        }
    }

    private void ClickSound()
    {
        SoundManager.PlayClick();
    }
}
