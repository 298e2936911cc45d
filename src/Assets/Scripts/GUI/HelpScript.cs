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
            GameObject child2 = child.gameObject;
            
            if (child2.transform.GetComponent<Button>() != null || child2.transform.GetComponent<Slider>() != null || child2.transform.GetComponent<ScrollRect>() != null || child2.transform.GetComponent<Scrollbar>() != null)
                child2.AddComponent("ScrollBarDisableRotOfModel");

            AddScirptToGuiELements(child2);
        }
    }

    public void AddClickListenerToButtons(GameObject root)
    {
        foreach (Transform child in root.transform)
        {
            GameObject child2 = child.gameObject;
            
            Button btn = child2.transform.GetComponent<Button>();
            if (btn != null)
                btn.onClick.AddListener(ClickSound);
            

            AddClickListenerToButtons(child2);
        }
    }

    private void ClickSound()
    {
        SoundManager.PlayClick();
    }
}
