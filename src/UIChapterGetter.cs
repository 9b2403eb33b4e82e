/*
 * Holds the chapter screen's references. init clones the first chapter holder into one holder per
 * chapter, then flattens all their mission items into a single array ordered by chapter.
 */
using UnityEngine;

public class UIChapterGetter : MonoBehaviour
{
	public GameObject btBack;
	public GameObject btLastChapter;
	public GameObject btNextChapter;
	
	public UILabel txtChapter;
	
	public UIChapterItemsHolder chapterOne;
	public UIChapterItemsHolder[] holders;

	public UIChapterMissionItem[] missionItems;

	public UIChapterList chapterList;

	public UILabel txtStarCount;

	public Animation animHintCollectStar;
	public UILabel txtHintCollectStar;
	public UISprite imgHintCollectStar;
	public Transform commingSoon;

	public GameObject bkbutton;
	public GameObject tip;

	public void init ()
	{
		holders = new UIChapterItemsHolder[GameController.CHAPTER_AMOUNTS];
		holders[0] = chapterOne;
		
		for (int i = 1; i < (holders.Length); i++)
			
		{
			GameObject go = Object.Instantiate(chapterOne.gameObject) as GameObject;			
			go.name = chapterOne.name + (i + 1);
			go.transform.parent = chapterOne.transform.parent; 
			go.transform.localScale = Vector3.one;
			// Each clone sits one 1280-unit page further right, the same step UIChapterList
			// scrolls by.
			go.transform.localPosition = new Vector3(i * 1280, 0, 0);
			
			holders[i] = go.GetComponent<UIChapterItemsHolder>();
		}
		chapterOne.name = chapterOne.name + 1;

		commingSoon.localPosition = new Vector3(8 * 1280, 0, 0);
		
		missionItems = new UIChapterMissionItem[(holders.Length * holders[0].items.Length)];
		for (int i = 0; i < (holders.Length); i++)
		{
			for (int j = 0; j < (holders[i].items.Length); j++)
			{
				// The flat index is chapter times items per holder plus slot; with five items per
				// holder, chapter 2 slot 3 lands at 13.
				missionItems[i*holders[i].items.Length+j] = holders[i].items[j];
			}
		}
	}
}
