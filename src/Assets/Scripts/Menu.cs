/*
 * Wraps a UI panel whose open and close are driven by the Animator bool IsOpen. The panel takes
 * input only while the Animator is in the Open state.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
    private Animator _animtor;
    private CanvasGroup _cancvasGroup;
    public bool IsOpen { 
        get {
            return _animtor.GetBool("IsOpen");
        }
        set {
            _animtor.SetBool("IsOpen", value);
        }
    }
	// Use this for initialization
    public void Awake()
    {
        _animtor = GetComponent<Animator>();
        _cancvasGroup = GetComponent<CanvasGroup>();

        var rectTransform = GetComponent<RectTransform>();
        // Zero offsets make the rect's edges match its anchors.
        rectTransform.offsetMax = rectTransform.offsetMin = new Vector2(0, 0);
    }
    public void ResetObject() {
        gameObject.SetActive(false);
    }
	// Update is called once per frame
    void Update()
    {
        AnimatorStateInfo currentAnimatorStateInfo = _animtor.GetCurrentAnimatorStateInfo(0);
        // During transitions and the closed state, the panel neither blocks raycasts nor accepts
        // input.
        if (!currentAnimatorStateInfo.IsName("Open"))
        {
            _cancvasGroup.blocksRaycasts = _cancvasGroup.interactable = false;
        }
        else {
            _cancvasGroup.blocksRaycasts = _cancvasGroup.interactable = true;
        }
    }
}
