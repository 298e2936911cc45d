/*
 * Lists the saved games and keeps only the thumbnails near the visible area loaded. OpenScroll
 * fills the rows from Parser.listSaveItem, and OnScrolling loads the rows inside a window around
 * the scrollbar position and frees the rest. ClearScroll frees every row, and onClear then blocks
 * further refreshes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class ScrollLoad : Scroll
{

	
	public ScrollLoad()
	{
		
	}

	public void OpenScroll()
	{
		List<System.Object> lItem = Parser.listSaveItem;
		AddList("ScrollItemLoad", lItem);
		
		onClear = false;
		Invoke("OnScrolling", 0.1f);
		
	}

	public void ClearScroll()
	{
		onClear = true;
		foreach(Transform t in transform)
		{
			if(t.name != "ButtonEmpty")
			{
				Debug.Log("DestroyItem");
				t.GetComponent<ScrollItemLoad>().ClearItemTexture();
			}
		}
	}
	
	
	public void OnScrolling()
	{
		Debug.Log("Onscrolling ");
		if(onClear)
		{
			return;
		}

		float numbOfItems = transform.childCount - 1;		//-1 jer je 1 (ButtonEmpthy) prozirni dugme
		float fraction = 1 / numbOfItems;
        float scrollbarHandlesize = transform.parent.GetComponent<ScrollRect>().verticalScrollbar.size;
		float offsetPosition = transform.parent.GetComponent<ScrollRect>().verticalScrollbar.value;
		// With 10 rows and a handle size of 0.3, a scrollbar value of 1 gives bounds -3 to 4, so
		// rows 1 to 4 load; a value of 0.5 gives bounds 2 to 9.
		float scrollViewLowerBound = (1 - offsetPosition) * numbOfItems - (scrollbarHandlesize * numbOfItems);
		float scrollViewUpperBound = (1 - offsetPosition) * numbOfItems + (scrollbarHandlesize * numbOfItems) + 1;

		int i = 0;
		foreach(Transform t in transform)
		{
			if(!onClear)
			{
				if(t.name != "ButtonEmpty")
				{
					// Rows are numbered from 1 in sibling order, skipping ButtonEmpty.
					i++;
					if(i >= scrollViewLowerBound && i <= scrollViewUpperBound)
					{
						t.GetComponent<ScrollItemLoad>().RefreshItem();
					}
					else
					{
						t.GetComponent<ScrollItemLoad>().ClearItemTexture();
					
					}
				}
			}
		}
		
	}
	
	
	
	
	
}
