/*
 * Builds two ranking lists, one for guns and one for roads, by making one cell per index under two
 * separate grids, and switches which list is visible with two tab buttons. Start reads the stored
 * ranking values, fills both grids, then shows the road tab. The tab buttons get their click
 * handler in OnEnable and lose it in OnDisable. changeTable sets the shared isgun flag before
 * showTab reads it to choose the visible content panel. Each cell is given a reference back to
 * this component and its own index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIRankingGetter : MonoBehaviour {
	public UIGrid CellParentGun;
	public UIGrid CellParentRoad;
	public Transform ObjPrefabGun;
	public Transform ObjPrefabRoad;
	public int count;
	public int roadrandranking;
	public int gunrandranking;
	public UIToggle toggle1;
	public UIToggle toggle2;
	public UIScrollView view1;
	public UIScrollView view2;
	public GameObject Tabbtngun;
	public GameObject Tabbtnroad;
	bool isgun;
	public GameObject contantgun;
	public GameObject contantroad;

	private void OnEnable(){
	
		// Adding here and removing in OnDisable keeps the delegate registered once, so turning the
		// object off and on doesn't make one click fire several times.
		UIBase.AddBtnDelegateEvent(Tabbtngun, changeTable);	
		UIBase.AddBtnDelegateEvent(Tabbtnroad, changeTable);
	}

	/// <summary>
	/// Each tab button has "normal" and "dis" children, and only one of them is shown. The chosen
	/// tab shows "normal" and the other shows "dis". The content panels follow the isgun field,
	/// which changeTable sets just before calling. At Start, isgun is still false, which matches
	/// showTab(false).
	/// </summary>
	void showTab(bool _isgun){
		if(_isgun){
			Tabbtngun.transform.FindChild("normal").gameObject.SetActive(true);
			Tabbtngun.transform.FindChild("dis").gameObject.SetActive(false);
			Tabbtnroad.transform.FindChild("normal").gameObject.SetActive(false);
			Tabbtnroad.transform.FindChild("dis").gameObject.SetActive(true);

			contantgun.SetActive(isgun);
			contantroad.SetActive(!isgun);
		}else{
			Tabbtngun.transform.FindChild("normal").gameObject.SetActive(false);
			Tabbtngun.transform.FindChild("dis").gameObject.SetActive(true);
			Tabbtnroad.transform.FindChild("normal").gameObject.SetActive(true);
			Tabbtnroad.transform.FindChild("dis").gameObject.SetActive(false);

			contantroad.SetActive(!isgun);
			contantgun.SetActive(isgun);
		}
	}

	private void OnDisable(){
		UIBase.RemoveBtnDelegateEvent(Tabbtngun, changeTable);
		UIBase.RemoveBtnDelegateEvent(Tabbtnroad, changeTable);
	}

	/// <summary>
	/// Handles clicks by comparing object references. A button that is neither tab changes nothing.
	/// </summary>
	private void changeTable(GameObject btn){
		if (btn == Tabbtngun)
		{
			isgun = true;
			showTab(isgun);
		}
		if (btn == Tabbtnroad)
		{
			isgun = false;
			showTab(isgun);
		}
	}

	void Start () {
		// PlayerPrefs.GetInt gives the stored value, or the Random.Range result when the key is
		// absent. That fallback is not written back here.
		roadrandranking = PlayerPrefs.GetInt(GameData.ROAD_RANKING,Random.Range(18721,13729));
		gunrandranking = PlayerPrefs.GetInt(GameData.GUN_RANKING,Random.Range(14625,9633));
		InitScrollerViewGun();
		InitScrollerViewRoad();
		showTab(false);
	}

	// 初始化TableView  
	void InitScrollerViewGun(){  	
		// Clears cells from an earlier build so repeated calls don't stack rows. Destroy only
		// takes effect at the end of the frame.
		foreach (Transform child in CellParentGun.transform) {
			Destroy(child.gameObject);
		}
		
		view1.ResetPosition();
		List<GameObject> _cellList = new List<GameObject>();
		for (int i = 0; i < count; i++) {
			// Setting transform.parent keeps world scale, so localScale is set back to one to
			// match the grid.
			Transform _cell = Instantiate (ObjPrefabGun, new Vector3(0,0,1.2f), Quaternion.identity) as Transform;
			_cell.parent = CellParentGun.transform;
			_cell.localScale = new Vector3(1, 1, 1);
			
			// The prefab must carry a PlayerCellItem. Index i (0 to count-1) selects the row's
			// data, and count 0 leaves the grid empty.
			PlayerCellItem cellData = _cell.GetComponent<PlayerCellItem> ();
			cellData.getter = this;
			//设置cell里的数据  
			cellData.InitializeGun(i);
		}
		CellParentGun.Reposition ();
	}  

	/// <summary>
	/// Waits half a second, then finds a sibling named "bar" under the scroll view's parent and
	/// makes its scroll bar fully opaque.
	/// </summary>
	IEnumerator  ShowBar(UIScrollView _scrollView)
	{
		yield return new WaitForSeconds(0.5f);
		GameObject _bar_obj = _scrollView.transform.parent.FindChild("bar").gameObject;
		UIScrollBar _bar = _bar_obj.GetComponent<UIScrollBar>();
		_bar.alpha = 1;
	}

	// 初始化TableView  
	void InitScrollerViewRoad(){  		
		// Same steps as the gun list, using the road prefab and grid, with an extra ResetPosition
		// before the old cells are cleared.
		view2.ResetPosition();
		foreach (Transform child in CellParentRoad.transform) {
			Destroy(child.gameObject);
		}
		
		view2.ResetPosition();
		List<GameObject> _cellList = new List<GameObject>();
		for (int i = 0; i < count; i++) {
			Transform _cell = Instantiate (ObjPrefabRoad, new Vector3(0,0,1.2f), Quaternion.identity) as Transform;
			_cell.parent = CellParentRoad.transform;
			_cell.localScale = new Vector3(1, 1, 1);
			
			PlayerCellItem cellData = _cell.GetComponent<PlayerCellItem> ();
			cellData.getter = this;
			//设置cell里的数据  
			cellData.InitializeRoad(i);
		}
		CellParentRoad.Reposition ();
	}  
	
	

}
