/*
 * Pages a strip of content: setting CurPage clamps it, greys the arrow at either end, and tweens
 * the strip so page n sits at x -4.5n.
 */
using UnityEngine;


public class Slider : MonoBehaviour
{
	private int curPage;
	
	public int CurPage
	{
		set
		{
			// Out-of-range values clamp rather than fail, so 5 with three pages becomes 2.
			if(value < 0)
				value = 0;
			if(value > pageCount - 1)
				value = pageCount - 1;
			
			curPage = value;
			
			prevArrow.color = curPage == 0 ? disableColor : Color.white;
			nextArrow.color = curPage == pageCount - 1 ? disableColor : Color.white;
			
			prevArrow.Commit();
			nextArrow.Commit();
			
			float posX = -distance * curPage; 
			iTween.MoveTo(gameObject, iTween.Hash("x", posX, "speed", 4, "easetype", iTween.EaseType.easeInOutQuad));
		}
		get
		{
			return curPage;
		}
	}
	
	public int pageCount = 3;

	private float distance = 4.5f;
	
	public tk2dTextMesh prevArrow;
	
	public tk2dTextMesh nextArrow;

	public Color disableColor = Color.gray;
}
