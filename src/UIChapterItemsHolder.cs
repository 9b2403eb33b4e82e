/*
 * Per-chapter container that lists that chapter's mission items in order.
 */
using UnityEngine;

public class UIChapterItemsHolder : MonoBehaviour {

	public UIChapterMissionItem[] items;	
}
