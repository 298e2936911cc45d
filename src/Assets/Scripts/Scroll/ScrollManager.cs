/*
 * Loads the pattern, sticker and rhinestone thumbnail sprites into static dictionaries keyed by
 * sprite name, which the item scripts read. It also fills the attached Scroll with the shop items
 * of a named category.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ScrollManager : MonoBehaviour
{

	public static Sprite[] spritePaterenThumb;
	public static Dictionary<string, Sprite> dicSpritePaterenThumb;
	public static Dictionary<string, Sprite> dicSpriteStickerThumb;
	public static Dictionary<string, Sprite> dicSpriteRhineStoneThumb;
	public List<Sprite> lisSpriteBrushThumb;
	Scroll scroll;


	public ScrollManager(){}
	
	public void Awake()
	{
		scroll = GetComponent<Scroll>();

		// The same array is reused as the load buffer for each folder, so after Awake it holds the
		// RhineStoneThumb sprites.
		spritePaterenThumb = Resources.LoadAll<Sprite>("Textures/PatrenThumb");
		dicSpritePaterenThumb = new Dictionary<string, Sprite>();
		foreach(Sprite s in spritePaterenThumb)
		{
			// Dictionary.Add throws on a repeated key, so sprite names within one folder must be
			// unique.
			dicSpritePaterenThumb.Add(s.name, s);
		}

		spritePaterenThumb = Resources.LoadAll<Sprite>("Textures/StikerThumb");
		dicSpriteStickerThumb = new Dictionary<string, Sprite>();
		foreach(Sprite s in spritePaterenThumb)
		{
			dicSpriteStickerThumb.Add(s.name, s);
		}

		spritePaterenThumb = Resources.LoadAll<Sprite>("Textures/RhineStoneThumb");
		dicSpriteRhineStoneThumb = new Dictionary<string, Sprite>();
		foreach(Sprite s in spritePaterenThumb)
		{
			dicSpriteRhineStoneThumb.Add(s.name, s);
		}
	}

	public void OpenScroll(string name)
	{
		// Each known category maps to the name of the item script that Scroll.AddList should use;
		// an unknown name only logs an error.
		switch (name)
		{
			case "BRUSH":
				List <System.Object> listItems = Parser.GetCategoryShop(name);
				scroll.AddList("ScrollItemBrush", listItems);
				break;
			case "LAKOVI":
				listItems = Parser.GetCategoryShop(name);
				scroll.AddList("ScrolItemLak", listItems);
				break;
			case "PATERNS":
				listItems = Parser.GetCategoryShop(name);
				scroll.AddList("ScrollItemPatern", listItems);
				break;
			case "STICKERS":
				listItems = Parser.GetCategoryShop(name);
				scroll.AddList("ScrollItemSticker", listItems);
				break;
			case "CIRKONI":
				listItems = Parser.GetCategoryShop(name);
				scroll.AddList("ScrollItemCirkon", listItems);
				break;
			default :
				Debug.LogError("Pozvana je kategorija sa razlicitim imenom: - " + name);
				break;
		}
		// Runs for every name, including unknown ones.
		transform.parent.GetComponent<UnityEngine.UI.ScrollRect>().verticalScrollbar.value = 1;
	}

	public System.Collections.IList createList(Type myType) 
	{
		// Builds a List<T> for a type known only at run time: typeof(int) yields a new, empty
		// List<int> seen through the non-generic IList.
		Type genericListType = typeof(List<>).MakeGenericType(myType);
		return (System.Collections.IList) Activator.CreateInstance(genericListType);
	}
}
