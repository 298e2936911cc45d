/*
 * Plain data records. A SakaItem holds an int, a string and a list of NokatItem. Each NokatItem
 * carries two textures, lists of CirkonItem and StikerItem, and an optional JewelItem. CirkonItem
 * and StikerItem store local position, scale and rotation as Vector3, which Cirkon writes to scene
 * transforms and reads back, and their GetCopy methods build a new record field by field.
 * CetkicaItem, LakItem, PaternItem, SaveItem and Point only hold values.
 */
using UnityEngine;

public class DataClass {

	public DataClass()
    {

    }
}

public class CetkicaItem
{
    public string description;
    public int index;
    public CetkicaItem(string desc, int ind)
    {
        description = desc;
        index = ind;
    }
}

public class LakItem
{
    public string idLak;
    public string type;
    public int price;
    public Color mainColor;

}

public class CirkonItem
{
    public string idCirkon;
    public string mesh;
    public int price;
    public Color baseColor;
    public Color refractionColor;
    /// <summary>
    /// Relative to the parent transform, as Cirkon reads and writes it through localPosition.
    /// </summary>
    public Vector3 localPosition;
    public Vector3 localScale;
    /// <summary>
    /// Euler angles, matching Transform.localEulerAngles, not a quaternion.
    /// </summary>
    public Vector3 localRotation;

    public CirkonItem()
    {
        
    }
    /// <summary>
    /// Color and Vector3 are structs, so the new record shares no mutable field values with this
    /// one.
    /// </summary>
    public CirkonItem GetCopy()
    {
        CirkonItem cirkon = new CirkonItem();
        cirkon.mesh = this.mesh;
        cirkon.price = this.price;
        cirkon.baseColor = this.baseColor;
        cirkon.refractionColor = this.refractionColor;
        cirkon.localPosition = this.localPosition;
        cirkon.localScale = this.localScale;
        cirkon.localRotation = this.localRotation;

        return cirkon;
    }
}

public class StikerItem
{
    public string idStiker;
    public string materialTextura;
    /// <summary>
    /// Texture offsets are whole numbers here, unlike Unity's float texture offsets.
    /// </summary>
    public int texOffsetX;
    public int texOffsetY;
    public int price;
    public Vector3 localPosition;
    public Vector3 localScale;
    public Vector3 localRotation;
    public StikerItem()
    {

    }
    public StikerItem GetCopy()
    {
        StikerItem stikerItem = new StikerItem();
        stikerItem.materialTextura = this.materialTextura;
        stikerItem.texOffsetX = this.texOffsetX;
        stikerItem.texOffsetY = this.texOffsetY;
        stikerItem.price = this.price;
        stikerItem.localPosition = this.localPosition;
        stikerItem.localScale = this.localScale;
        stikerItem.localRotation = this.localRotation;
        return stikerItem;
    }
}

public class PaternItem
{
    public string idPatern;
    public string materialTextura;
    public int texOffsetX;
    public int texOffsetY;
    public int price;
    public Color mainColor;
    public PaternItem()
    {

    }
}

public class JewelItem
{
    public string idJewel;
    public string mesh;
    public int price;
    public string materialDragulj0;
    public string materialDragulj1;
    public string materialDragulj2;
    public System.Collections.Generic.List<CirkonItem> listCirkon;

    public JewelItem()
    {
        price = 0;
        // Created in the constructor, so a new JewelItem never has a null list.
        listCirkon = new System.Collections.Generic.List<CirkonItem>();
    }
}

public class NokatItem
{
    public int indexNokat;
    public Texture2D texFarbanje;
    public Texture2D texMaskaSljokice;
    public System.Collections.Generic.List<CirkonItem> listCirkoni;
    public System.Collections.Generic.List<StikerItem> listStikeri;
    public JewelItem jewel;

    public NokatItem(int ind)
    {
        indexNokat = ind;
        // Both lists start empty rather than null, so callers can add items at once.
        listCirkoni = new System.Collections.Generic.List<CirkonItem>();
        listStikeri = new System.Collections.Generic.List<StikerItem>();
        // Null means the NokatItem has no jewel.
        jewel = null;
    }
}

public class SakaItem
{
    public int bojaKozeIndex;
    public string noktiShape;
    public System.Collections.Generic.List<NokatItem> listNokti;

    public SakaItem()
    {
        listNokti = new System.Collections.Generic.List<NokatItem>();
    }
}

public class SaveItem
{
    public int indexName;
    public string userName;
    public System.DateTime date;

    public SaveItem()
    {
        // The default constructor gives a fixed date instead of DateTime.MinValue.
        date = new System.DateTime(2000, 1, 1);
    }

    public SaveItem(int index, string user, System.DateTime d)
    {
        indexName = index;
        userName = user;
        date = d;
    }
}

/// <summary>
/// A mutable integer pair; because it is a struct, each assignment copies it.
/// </summary>
public struct Point
{
    public int x;
    public int y;

    public Point(int px, int py)
    {
        x = px;
        y = py;
    }
}
