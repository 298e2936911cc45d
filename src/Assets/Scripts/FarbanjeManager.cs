/*
 * Relays painting choices from UI handlers to the Farbanje component on the same object: brush
 * size presets, point brush textures, spray brush, color with its lak type, and pattern. Awake
 * caches that component before Start picks the large brush. SetPatern reads currentPaternData and
 * currentLakData, so both must be assigned before it is called.
 */
using UnityEngine;

public class FarbanjeManager : MonoBehaviour
{
	public Texture2D texPatern;

	public PaternItem currentPaternData;
	public LakItem currentLakData;
	
	public Farbanje farbanje;

	void Awake()
	{
		farbanje = GetComponent<Farbanje>();

	}

	void Start () {
		GetLargeBrush();
	}

	void SetNailForPaint(string name)
	{
		GameObject nail = GameObject.Find(name);
		// Throws when no active object has the given name, since GameObject.Find then returns
		// null.
		farbanje.rendererTrenutnogNokta = nail.renderer;
		
	}

	public void SetPatern()
	{
		
		int texOffsetX = currentPaternData.texOffsetX;
		int texOffsetY = currentPaternData.texOffsetY;
		
		Color color = currentLakData.mainColor;

		farbanje.SetPatern(texPatern,texOffsetX,texOffsetY,color);
		
	}

	public void GetSmallBrush()
	{
		farbanje.SetParametarskuCetkicu(7);
	}
	public void GetMediumBrush()
	{
		farbanje.SetParametarskuCetkicu(21);
	}
	public void GetLargeBrush()
	{
		farbanje.SetParametarskuCetkicu(40);
	}
	public void GetPointBrushFull()
	{
		// The point brushes pass 1, 2 and 4 for the full, half and quarter variants.
		farbanje.SetTeksturaCetkicu(1);
		Debug.Log("GetPointBrushFull()");
	}
    //pola
    public void GetPointBrushHalf()
    {
        farbanje.SetTeksturaCetkicu(2);
		Debug.Log("GetPointBrushHalf()");
	}
    //cetvrt
    public void GetPointBrushQuater()
    {
        farbanje.SetTeksturaCetkicu(4);
		Debug.Log("GetPointBrushQuater()");
	}
	public void GetSprejCetkicu()
	{
		farbanje.SetSprejCetkicu();
	}
	public void ChangeColor(Color32 color, string type)
	{
		farbanje.SetBrush(color);
		farbanje.lakType = type;
	}

	public void ChangeMeshBocica(LakItem dataItem, Material matLak, Material matStaklo, Material matPoklopac)
	{
	}


}
