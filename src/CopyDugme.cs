/*
 * Drives one numbered copy button: it holds the target point of the button's LineRenderer and
 * switches the button's idle animation and sprite. Each LateUpdate scrolls the line's texture and
 * redraws the line between points pulled in from this button and from endPosition.
 * CopyComandHolder sets endPosition and calls PlayIdle and StopIdle.
 */
using UnityEngine;

public class CopyDugme : MonoBehaviour
{

    private Sprite spriteStopIdle;
    private Sprite spritePlayIdle;
    public Vector3 endPosition;
    private float offset;
    // Use this for initialization
    void Start()
    {
        // With the end at its own position, the line starts with zero length.
        endPosition = this.transform.position;
        animation["CopyPaste in"].time = 0;
        // Speed 0 holds the clip on its first frame until CopyComandHolder plays it.
        animation["CopyPaste in"].speed = 0;
        animation.Play("CopyPaste in");
        spriteStopIdle = this.transform.parent.parent.FindChild("Textura Dugmici_38").GetComponent<SpriteRenderer>().sprite;
        spritePlayIdle = this.transform.parent.parent.FindChild("Textura Dugmici_39").GetComponent<SpriteRenderer>().sprite;

    }

    // Update is called once per frame
    void LateUpdate()
    {
        Vector3 start = this.transform.position;
        Vector3 end = endPosition;
        float dist = Vector3.Distance(start, end);
        float speed = 0.9f;
        // The offset wraps inside 0 to 1 and grows by 0.03 per frame, so one scroll cycle takes
        // about 33 frames.
        offset += 0.03f;
        if (offset > 1)
        {
            offset = offset - 1;
        }
        this.GetComponent<LineRenderer>().material.mainTextureOffset = new Vector2(offset, 0);

        this.GetComponent<LineRenderer>().material.mainTextureScale = new Vector2(dist*1.5f, 1);
        // Trims both ends. With dist 3, start moves 0.9 toward end (t = 0.3), then end moves
        // 0.9/2.9 of the remaining 2.1 back toward it.
        start = Vector3.Lerp(start, end, speed/dist);
        end = Vector3.Lerp(end, start, speed / (dist - 0.1f));
        
        
        this.GetComponent<LineRenderer>().SetPosition(0, start);
        this.GetComponent<LineRenderer>().SetPosition(1, end);
    }

    public void PlayIdle(float time)
    {
        // Takes a normalized time, so the holder's 0.2 steps are fractions of the clip's length.
        animation["Idle copy"].normalizedTime = time;
        animation["Idle copy"].speed = 1;
        animation.Play("Idle copy");
        this.GetComponent<SpriteRenderer>().sprite = spritePlayIdle;
    }
    public void StopIdle()
    {
        animation["Idle copy"].time = 0;
        animation["Idle copy"].speed = 0;
        animation.Play("Idle copy");
        this.GetComponent<SpriteRenderer>().sprite = spriteStopIdle;
    }
}
