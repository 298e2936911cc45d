/*
 * Links a scene object to a CirkonItem record. SetCirkon takes the mesh from a named child of the
 * scene's RhinestonesMesh object and sets the material's _BaseColor. SetCirkonXML also applies the
 * stored local transform, and GetDataItem writes the current transform back into that same record.
 */
using UnityEngine;

public class Cirkon : MonoBehaviour {

	public CirkonItem dataItem;
    private Transform rhinstoneMesh;
    void Awake()
    {
        // Looked up once in Awake, so every later SetCirkon call depends on RhinestonesMesh
        // existing when this component wakes.
        rhinstoneMesh = GameObject.Find("RhinestonesMesh").transform;
    }

    public void SetCirkon(CirkonItem data)
    {
        dataItem = data;
        GetComponent<MeshFilter>().mesh = rhinstoneMesh.FindChild(dataItem.mesh).GetComponent<MeshFilter>().mesh; ;
        this.gameObject.renderer.material.SetColor("_BaseColor", dataItem.baseColor);
    }

    public void SetCirkonXML(CirkonItem data)
    {
        SetCirkon(data);
        this.transform.localScale = data.localScale; 
        this.transform.localEulerAngles= data.localRotation;
        this.transform.localPosition = data.localPosition;
    }

    public CirkonItem GetDataItem()
    {
        // Updates and returns the held record itself, not a copy, so the caller and this component
        // share it.
        dataItem.localPosition = this.transform.localPosition;
        dataItem.localRotation = this.transform.localEulerAngles;
        dataItem.localScale = this.transform.localScale;
        return dataItem;
    }
}
