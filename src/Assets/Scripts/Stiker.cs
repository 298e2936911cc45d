/*
 * Holds one sticker's data and shows its image by picking one cell of a texture atlas on the
 * material. One overload applies only the atlas cell, and another applies a saved transform before
 * the cell. GetDataItem writes the current transform back into the data before returning it.
 */
using UnityEngine;

public class Stiker : MonoBehaviour {

    public StikerItem dataItem;
    int pozicijaStikeraX;
    int pozicijaStikeraY;
	
    public void SetStiker(StikerItem data)
    {
        dataItem = data;
        SetStiker (dataItem.texOffsetX, dataItem.texOffsetY);
    }

    public void SetStikerXML(StikerItem data)
    {
        dataItem = data;
        SetStiker (dataItem.localPosition, dataItem.localScale, dataItem.localRotation, dataItem.texOffsetX, dataItem.texOffsetY);
    }

    public void SetStiker(Vector3 pos, Vector3 scale, Vector3 angles, int indexTexX, int indexTexY)
    {
        transform.localScale = scale;
        transform.localEulerAngles = angles;
        transform.localPosition = pos;
        SetStiker(indexTexX, indexTexY);
    }

    public void SetStiker(int indexTexX, int indexTexY)
    {
        pozicijaStikeraX = indexTexX;
        pozicijaStikeraY = indexTexY;
        // A scale of 0.125 shows one cell of an 8 by 8 grid, so indices (3, 2) give an offset of
        // (0.375, 0.25).
        renderer.material.SetTextureScale ("_node_2", new Vector2 (0.125f, 0.125f));
        renderer.material.SetTextureOffset ("_node_2", new Vector2 (0.125f * pozicijaStikeraX, 0.125f * pozicijaStikeraY));
    }

    /// <summary>
    /// Returns the same data object this component holds, not a copy.
    /// </summary>
    public StikerItem GetDataItem()
    {
        dataItem.localPosition = transform.localPosition;
        dataItem.localRotation = transform.localEulerAngles;
        dataItem.localScale = transform.localScale;
        return dataItem;
    }
}
