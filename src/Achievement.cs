/*
 * Builds two paged achievement panels at runtime: a collection grid with nine cells per page, and
 * a list of saved endings with four boards per page. Awake calls _gameplayData._CheckPlayerPrefs,
 * then caches child objects by name and takes the data lists from sibling components. Start then
 * draws the first collection page from those caches. Every page change, and DropEnd, destroys all
 * children of the panel's "content" object and builds fresh GameObjects with Image, Text and
 * Button components. Ending entries are strings whose two-character slices name sprites; the slice
 * at index 6 is also parsed as an index into endListAll.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Achievement : MonoBehaviour {

	/// <summary>
	/// Endings panel; InitEndList finds its children named "content", "next_end", "prve_end" and
	/// "pagenum".
	/// </summary>
	public GameObject endingGamePnl;
	public GameObject CollectionGamePnl;
	/// <summary>
	/// Opened by clickBigEnd, which fills its children "end1" to "end4" and "name".
	/// </summary>
	public GameObject BigEndPnl;
	public Font CoolFont;

	/// <summary>
	/// Shared with CollectionJsonToLists; position i here matches position i in CollSaveArray and
	/// the icon resource named i.
	/// </summary>
	List<CollectionAttri> collListAll;
	/// <summary>
	/// Indexed by the number parsed from characters 6–7 of an ending entry.
	/// </summary>
	List<EndlistAttri> endListAll;

	GameObject endingGameContent;
	GameObject CollectionContent;
	/// <summary>
	/// Saved endings split on spaces; an entry's index is the id given to addEndingItem and stored
	/// in showBigEndNum.
	/// </summary>
	string[] endArray;
	/// <summary>
	/// Saved per-item counts from "collectArray", compared with each item's needCount.
	/// </summary>
	string[] CollSaveArray;
	Text CollectionTitle;
	Text CollectionDes;
	GameObject EquieBtn;
	GameObject nextColl;
	GameObject prveColl;
	GameObject ChooseColl;
	Text CollPageNumShow;
	/// <summary>
	/// 1-based page number; CollTotalPagenum is a whole-number double from Math.Ceiling, so the ==
	/// test against the int page works.
	/// </summary>
	int CollPageNow;
	double CollTotalPagenum;
	/// <summary>
	/// Same paging state for endings, at four per page.
	/// </summary>
	int pageNow;
	double endpagenum;
	GameObject nextend;
	GameObject prveend;
	GameObject pagenum;
	/// <summary>
	/// Index in endArray of the ending last opened in the big panel; DropEnd removes that entry.
	/// </summary>
	int showBigEndNum;

	// Use this for initialization
	void Start () {
		// Start runs after Awake, so the references and lists set by InitCollList are ready here.
		ReadCollArray ();
	}

	void Awake () {
		// Runs before both Init methods; InitEndList reads PlayerPrefs directly.
		_gameplayData._CheckPlayerPrefs ();
		InitCollList ();
		InitEndList ();
	}

	// Update is called once per frame
	void Update () {
		
	}
	public void InitCollList() {
		CollectionContent=CollectionGamePnl.transform.Find("content").gameObject;
		nextColl=CollectionGamePnl.transform.Find("next_end").gameObject;
		prveColl=CollectionGamePnl.transform.Find("prve_end").gameObject;
		ChooseColl=CollectionGamePnl.transform.Find("collImageChooseBg").gameObject;

		CollPageNumShow=CollectionGamePnl.transform.Find("pagenum").gameObject.GetComponent<Text>();
		EquieBtn=CollectionGamePnl.transform.Find("equieBtn").gameObject;
		GameObject CollBorad=CollectionGamePnl.transform.Find("collborad").gameObject;

		CollectionTitle=CollBorad.transform.Find("colltitle").gameObject.GetComponent<Text>();
		CollectionDes=CollBorad.transform.Find("colldes").gameObject.GetComponent<Text>();

		// Keeps references to lists held by components on the same GameObject rather than copies.
		collListAll=gameObject.GetComponent<CollectionJsonToLists>().CollectionListAll;
		endListAll=gameObject.GetComponent<EndlistJsonToLists>().EndlistListAll;

		int num=collListAll.Count;
		// The 9d literal forces double division: 20 items give 20/9d ≈ 2.22, rounded up to 3
		// pages, where integer division would give 2.
		CollTotalPagenum=System.Math.Ceiling(num/9d);
		CollPageNow=1;
		CollPageNumShow.text=CollPageNow+"/"+CollTotalPagenum;
		print ("collcount-" + num+" "+CollTotalPagenum);
	}
	/// <summary>
	/// Resets the collection view to page 1: hides the previous button, the choice frame and the
	/// equip button, clears the grid, and re-reads "collectArray". An item counts as unlocked when
	/// its saved count b is at least needCount a; for example, needCount 3 and saved "5" is
	/// unlocked.
	/// </summary>
	public void ReadCollArray() {
		nextColl.SetActive (true);
		ChooseColl.SetActive (false);
		EquieBtn.SetActive (false);

		CollPageNow = 1;
		int num=collListAll.Count;
		CollTotalPagenum=System.Math.Ceiling(num/9d);
		CollPageNow=1;
		CollPageNumShow.text=CollPageNow+"/"+CollTotalPagenum;

		prveColl.SetActive (false);

		// Object.Destroy takes effect at the end of the frame, so the old cells still exist while
		// the new ones are added after them.
		foreach (Transform t in CollectionContent.transform) {
			GameObject.Destroy (t.gameObject);
		}
		string s = PlayerPrefs.GetString("collectArray");
		print ("readcoll array collectionSaveArray");
		print (s);
		// Each comma-separated entry must parse as an int; an empty saved string splits into one
		// empty entry, which int.Parse rejects.
		CollSaveArray = s.Split(',');	
		for (int i=0; i<9; i++) {
			int a=collListAll [i].needCount;
			int b=int.Parse(CollSaveArray[i]);
			if (b >= a) {
				addCollItem (i, true,collListAll [i]);
			} else {
				addCollItem (i, false,collListAll [i]);
			}
			
		}
	}

	/// <summary>
	/// Hides navigation and counter, then reads "endArray". An empty string adds nothing and leaves
	/// endArray as it was. More than four entries show the next button and counter and draw the
	/// first four. Otherwise all entries are drawn. Example: six entries give ceiling(6/4) = 2
	/// pages, shown as "1/2".
	/// </summary>
	private void InitEndList () {
		endingGameContent=endingGamePnl.transform.Find("content").gameObject;
		nextend=endingGamePnl.transform.Find("next_end").gameObject;
		prveend=endingGamePnl.transform.Find("prve_end").gameObject;
		pagenum=endingGamePnl.transform.Find("pagenum").gameObject;
		prveend.SetActive (false);
		nextend.SetActive (false);
		pagenum.SetActive (false);

		string s = PlayerPrefs.GetString ("endArray");
		if (s.Length == 0) {
		} else {
			// Entries are separated by single spaces; two spaces in a row would produce an empty
			// entry.
			endArray = s.Split(' ');	
			if (endArray.Length > 4) {

				nextend.SetActive (true);
				pagenum.SetActive (true);

				endpagenum = System.Math.Ceiling (endArray.Length / 4d);
				pageNow = 1;

				pagenum.GetComponent<Text> ().text = pageNow + "/" + endpagenum;

				for (int i = 0; i < 4; i++) {
					addEndingItem (i, endArray [i]);
				}
			} else {
				for (int i = 0; i < endArray.Length; i++) {
					addEndingItem (i, endArray [i]);
				}
			}
		}

	}

	/// <summary>
	/// Exactly one of the two panels is left visible.
	/// </summary>
	public void showCollection() {
		print ("showCollection");
		endingGamePnl.SetActive (false);
		CollectionGamePnl.SetActive (true);
	}

	public void showEnding() {
		endingGamePnl.SetActive (true);
		CollectionGamePnl.SetActive (false);
		print ("showEnding");
	}


	/// <summary>
	/// Adds one cell to the grid. Every cell gets a background. Locked cells use the "discollbg"
	/// sprite only. Unlocked cells get the icon named by collId, then either an equip marker or a
	/// gray overlay, and a hidden "new" badge. Last, the cell gets a CollButton holding the shared
	/// UI references.
	/// </summary>
	private void addCollItem ( int collId,bool isShow,CollectionAttri curColl) {
		
		GameObject gameObj=new GameObject();
		gameObj.name="collitem"+collId;
		gameObj.AddComponent<RectTransform>();
		gameObj.GetComponent<RectTransform>().SetParent(CollectionContent.transform);
		gameObj.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(1.5f,1.5f);
		gameObj.transform.localScale=Vector3.one;

		GameObject collbg=new GameObject();
		collbg.name="collImagebg";
		Image img_collbg=collbg.AddComponent<Image>();
		collbg.GetComponent<RectTransform>().SetParent(gameObj.transform);
		collbg.transform.localScale = Vector3.one;

		bool isEquipe = false;

		if (isShow) {
			img_collbg.sprite=Resources.Load("UI/Collection/collbg",typeof(Sprite)) as Sprite;


			GameObject collimgae=new GameObject();
			collimgae.name="collImageBig";
			Image img_collim=collimgae.AddComponent<Image>();
			collimgae.GetComponent<RectTransform>().SetParent(gameObj.transform);
			collimgae.transform.localScale = Vector3.one;
			img_collim.sprite=Resources.Load("UI/Collection/icon/"+collId,typeof(Sprite)) as Sprite;
			img_collim.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(190f,190f);

			//collImage equiebtn
			if ((curColl.areaLv[0]<=_gameplayData._curBedroomLv)&&(curColl.areaLv[1]<=_gameplayData._curExerciseLv)&&(curColl.areaLv[2]<=_gameplayData._curReadingLv)&&(curColl.areaLv[3]<=_gameplayData._curKitchenLv)&&(curColl.areaLv[4]<=_gameplayData._curLivingLv)) {
				isEquipe = true;
				GameObject gameObj_collIQ=new GameObject();
				gameObj_collIQ.name="collImageequiebtn";
				Image img_collIQ=gameObj_collIQ.AddComponent<Image>();
				gameObj_collIQ.GetComponent<RectTransform>().SetParent(gameObj.transform);
				gameObj_collIQ.transform.localScale = Vector3.one;
				img_collIQ.sprite=Resources.Load("UI/Collection/isequie",typeof(Sprite)) as Sprite;
				img_collIQ.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(70f,70f);
				gameObj_collIQ.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (90f, -95f);
				// The marker is still created and parented when hidden, so the cell's child layout
				// is the same either way.
				if (_gameplayData._collectEquieArray [collId] == "0") {
					gameObj_collIQ.SetActive (false);
				}
			}  else {
				GameObject gameObj_collIG=new GameObject();
				gameObj_collIG.name="collImagegray";
				Image img_collIG=gameObj_collIG.AddComponent<Image>();
				gameObj_collIG.GetComponent<RectTransform>().SetParent(gameObj.transform);
				gameObj_collIG.transform.localScale = Vector3.one;
				img_collIG.sprite=Resources.Load("UI/Collection/gray",typeof(Sprite)) as Sprite;
				img_collIG.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(250f,250f);

			}

			//collImage new
			GameObject gameObj_collN=new GameObject();
			gameObj_collN.name="collImageNew";
			Image img_collN=gameObj_collN.AddComponent<Image>();
			gameObj_collN.GetComponent<RectTransform>().SetParent(gameObj.transform);
			gameObj_collN.transform.localScale = Vector3.one;
			img_collN.sprite=Resources.Load("UI/Collection/new",typeof(Sprite)) as Sprite;
			img_collN.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(100f,50f);
			gameObj_collN.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (90f, 110f);
			gameObj_collN.SetActive (false);
			//collectArray
			int num=int.Parse(_gameplayData._collectArray[collId]);
			if (num == 999) {
				gameObj_collN.SetActive (true);
			}
		} else {
			img_collbg.sprite=Resources.Load("UI/Collection/discollbg",typeof(Sprite)) as Sprite;
		}

		img_collbg.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(250f,250f);
		// Sets the world position of the background to the origin after it has been sized.
		img_collbg.transform.position=new Vector3(0f,0f,0f);

		// Both components are added to the cell root, and the CollButton fields are filled right
		// after so the component has the item and the shared panel objects.
		gameObj.AddComponent<CollButton> ();
		gameObj.AddComponent<Button>();

		gameObj.GetComponent<CollButton> ().curAttri = curColl;
		gameObj.GetComponent<CollButton> ().CollTitle = CollectionTitle;
		gameObj.GetComponent<CollButton> ().CollDes = CollectionDes;
		gameObj.GetComponent<CollButton> ().isShow = isShow;
		gameObj.GetComponent<CollButton> ().ChooseColl = ChooseColl;
		gameObj.GetComponent<CollButton>().showCollId = collId;
		gameObj.GetComponent<CollButton>().EquieBtn = EquieBtn;
		gameObj.GetComponent<CollButton>().canEquie = isEquipe;
	}

	/// <summary>
	/// Steps back one page and rebuilds cells (p−1)*9 through p*9−1; going from page 3 to page 2
	/// redraws items 9 to 17. The previous button is hidden once page 1 is reached.
	/// </summary>
	public void prveCollPage() {
		nextColl.SetActive (true);
		ChooseColl.SetActive (false);
		EquieBtn.SetActive (false);
		CollPageNow--;
		CollPageNumShow.text=CollPageNow+"/"+CollTotalPagenum;
		if (CollPageNow == 1) {
			prveColl.SetActive (false);
		}
		foreach (Transform t in CollectionContent.transform) {
			GameObject.Destroy (t.gameObject);
		}
		for(int i=(CollPageNow-1)*9; i<CollPageNow*9; i++) {
			int a=collListAll [i].needCount;
			int b=int.Parse(CollSaveArray[i]);
			if (b >= a) {
				addCollItem (i, true,collListAll [i]);
			} else {
				addCollItem (i, false,collListAll [i]);
			}
		}
	}

	/// <summary>
	/// Steps forward one page. With 20 items on page 3: 20 &gt; 27 is false, so endNum becomes 20,
	/// items 18 and 19 are drawn and the next button is hidden.
	/// </summary>
	public void nextCollPage() {
		prveColl.SetActive (true);
		EquieBtn.SetActive (false);
		ChooseColl.SetActive (false);
		CollPageNow++;
		CollPageNumShow.text=CollPageNow+"/"+CollTotalPagenum;
		if (CollPageNow==CollTotalPagenum) {
			nextColl.SetActive (false);
		}

		foreach (Transform t in CollectionContent.transform) {
			GameObject.Destroy (t.gameObject);
		}
		int endNum = 0;
		if (collListAll.Count > 9 * CollPageNow) {
			endNum = CollPageNow * 9;
		} else {
			nextColl.SetActive (false);
			endNum = collListAll.Count;
		}
		for(int i=(CollPageNow-1)*9; i<endNum; i++) {
			int a=collListAll [i].needCount;
			int b=int.Parse(CollSaveArray[i]);
			if (b >= a) {
				addCollItem (i, true,collListAll [i]);
			} else {
				addCollItem (i, false,collListAll [i]);
			}
		}
	}
	/// <summary>
	/// Same paging as nextCollPage, with four per page. With six endings on page 2: 6 &gt; 8 is
	/// false, so entries 4 and 5 are drawn and the next button hides.
	/// </summary>
	public void nextEnding () {
		prveend.SetActive (true);
		pageNow++;

		pagenum.GetComponent<Text> ().text = pageNow + "/" + endpagenum;
		if (pageNow == endpagenum) {
			nextend.SetActive (false);
		}
		foreach (Transform t in endingGameContent.transform) {
			GameObject.Destroy (t.gameObject);
		}

		int endNum = 0;
		if (endArray.Length > 4 * pageNow) {
			endNum = pageNow * 4;
		} else {
			nextend.SetActive (false);
			endNum = endArray.Length;
		}
		for (int i = (pageNow - 1) * 4; i < endNum; i++) {
			addEndingItem (i, endArray [i]);
		}
	}

	/// <summary>
	/// Redraws entries (p−1)*4 through p*4−1 of the page before.
	/// </summary>
	public void prveEnding() {
		nextend.SetActive (true);
		pageNow--;

		pagenum.GetComponent<Text> ().text = pageNow + "/" + endpagenum;
		if (pageNow == 1) {
			prveend.SetActive (false);
		}
		foreach (Transform t in endingGameContent.transform) {
			GameObject.Destroy (t.gameObject);
		}
		for(int i=(pageNow-1)*4; i<pageNow*4; i++) {
			addEndingItem (i, endArray [i]);
		}
	}

	/// <summary>
	/// Removes the entry at showBigEndNum, saves the rest joined by single spaces, and clears the
	/// boards. Example: {A,B,C} with showBigEndNum 1 saves "A C".
	/// </summary>
	public void DropEnd() {
		print ("end array");
		print (PlayerPrefs.GetString ("endArray"));
		List<string> newendlist = new List<string> ();
		print (endArray.Length);
		for (int i = 0; i < endArray.Length; i++) {
			if (i != showBigEndNum) {
				newendlist.Add (endArray [i]);
			}
		}
		string[] newarray = newendlist.ToArray ();
		print (newarray.Length);
		string s = string.Join ( " ", newendlist.ToArray ());
		print (s);
		PlayerPrefs.SetString ("endArray" , s);

		foreach (Transform t in endingGameContent.transform) {
			GameObject.Destroy (t.gameObject);
		}
		// The list is rebuilt from the saved string on page 1, with page 1's buttons. With an
		// empty string InitEndList leaves endArray as it was.
		InitEndList ();
	}

	/// <summary>
	/// Adds one ending board. id % 4 picks its slot in a 2×2 layout: 0 top-left, 1 top-right, 2
	/// bottom-left, 3 bottom-right. Id 5 gives 1, at (225, 332). type must hold at least eight
	/// characters, four two-character slices.
	/// </summary>
	private void addEndingItem(int id,string type) {
		//show endlist name

		GameObject gameObj=new GameObject();
		gameObj.name="endbg"+id;
		gameObj.AddComponent<RectTransform>();
		gameObj.GetComponent<RectTransform>().SetParent(endingGameContent.transform);
		float fx=0;
		float fy = 0;
		switch (id % 4) {
		case 0:
			fx = -253;
			fy = 332;
			break;
		case 1:
			fx = 225;
			fy = 332;
			break;
		case 2:
			fx = -253;
			fy = -246;
			break;
		case 3:
			fx = 225;
			fy = -246;
			break;
		}
		gameObj.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (fx, fy);

		gameObj.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(420,550);
		gameObj.transform.localScale=Vector3.one;
		// Adds the four slice images as children of the board before its background and text are
		// added.
		showEndImage (gameObj, type,fx,fy);

		//end bg
		GameObject endbg=new GameObject();
		endbg.name="endImagebg";
		Image img_endbg=endbg.AddComponent<Image>();
		endbg.GetComponent<RectTransform>().SetParent(gameObj.transform);
		img_endbg.sprite=Resources.Load("UI/EndImage/endbg2",typeof(Sprite)) as Sprite;
		img_endbg.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(420f,550f);
		img_endbg.transform.localScale = Vector3.one;
		img_endbg.GetComponent<RectTransform>().anchoredPosition=new Vector2(0f,0f);


		gameObj.AddComponent<Button>();
		Button endItemBtn=gameObj.GetComponent<Button>();
		// The delegate captures this call's type and id, so each board opens its own entry in
		// clickBigEnd.
		endItemBtn.onClick.AddListener (delegate() {
			clickBigEnd(type,id);
		});

		//end text
		string endNameStr = endListAll [int.Parse(type.Substring (6, 2))].endName;
		GameObject endtext = new GameObject ();
		endtext.name = "endtext";
		Text endname = endtext.AddComponent<Text> ();
		endname.text = endNameStr;
		endname.font = CoolFont;
		endname.fontSize = 42;
		// Channel values on a 0–255 scale are divided by 255 to fit Unity's 0–1 colour range.
		endname.color = new Color (87f / 255f, 69f / 255f, 57f / 255f);
		endname.alignment = TextAnchor.MiddleCenter;
		endtext.GetComponent<RectTransform>().SetParent(gameObj.transform);
		endtext.GetComponent<RectTransform>().anchoredPosition=new Vector2(1.8f, -220f);
		endtext.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(371,70);
		endtext.transform.localScale=Vector3.one;

	}

	/// <summary>
	/// Records id for DropEnd, opens the big panel, and loads the same four slices and name that
	/// the board shows.
	/// </summary>
	private void clickBigEnd(string endtype,int id) {
		showBigEndNum = id;

		BigEndPnl.SetActive (true);
		GameObject bigend1 = BigEndPnl.transform.Find("end1").gameObject;
		Image bigend1_img = bigend1.GetComponent<Image>();
		bigend1_img.sprite=Resources.Load("UI/EndImage/"+endtype.Substring(0,2),typeof(Sprite)) as Sprite;

		GameObject bigend2 = BigEndPnl.transform.Find("end2").gameObject;
		Image bigend2_img = bigend2.GetComponent<Image>();
		bigend2_img.sprite=Resources.Load("UI/EndImage/"+endtype.Substring(2,2),typeof(Sprite)) as Sprite;

		GameObject bigend3 = BigEndPnl.transform.Find("end3").gameObject;
		Image bigend3_img = bigend3.GetComponent<Image>();
		bigend3_img.sprite=Resources.Load("UI/EndImage/"+endtype.Substring(4,2),typeof(Sprite)) as Sprite;

		GameObject bigend4 = BigEndPnl.transform.Find("end4").gameObject;
		Image bigend4_img = bigend4.GetComponent<Image>();
		bigend4_img.sprite=Resources.Load("UI/EndImage/"+endtype.Substring(6,2),typeof(Sprite)) as Sprite;

		string endNameStr = endListAll [int.Parse(endtype.Substring (6, 2))].endName;
		GameObject endname = BigEndPnl.transform.Find("name").gameObject;
		Text endtext = endname.GetComponent<Text>();
		endtext.text = endNameStr;

	}

	/// <summary>
	/// Adds four 200×200 images, one for each two-character slice of endtype, in a 2×2 arrangement
	/// set by fixed anchored positions inside the board.
	/// </summary>
	private void showEndImage(GameObject endboard,string endtype,float posx,float posy) {
		GameObject endimage=new GameObject();
		endimage.name="endimage1";
		Image endimg=endimage.AddComponent<Image>();
		endimg.sprite=Resources.Load("UI/EndImage/"+endtype.Substring(0,2),typeof(Sprite)) as Sprite;
		endimage.GetComponent<RectTransform>().SetParent(endboard.transform);
		endimage.SetActive(true);
		// Sets a world position from the board coordinates; the anchoredPosition assigned next
		// then places the image relative to its parent.
		endimg.transform.position=new Vector3(-0.54f+posx,0.73f+posy,0f);
		endimg.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-101f, 148f);
		endimg.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(200f,200f);
		endimg.transform.localScale=Vector3.one;


		GameObject endimage2=new GameObject();
		endimage2.name="endimage2";
		Image endimg2=endimage2.AddComponent<Image>();
		endimg2.sprite=Resources.Load("UI/EndImage/"+endtype.Substring(2,2),typeof(Sprite)) as Sprite;
		endimage2.GetComponent<RectTransform>().SetParent(endboard.transform);
		endimage2.SetActive(true);
		endimg2.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (103f, 147f);
		endimg2.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(200f,200f);
		endimg2.transform.localScale=Vector3.one;

		GameObject endimage3=new GameObject();
		endimage3.name="endimage3";
		Image endimg3=endimage3.AddComponent<Image>();
		endimg3.sprite=Resources.Load("UI/EndImage/"+endtype.Substring(4,2),typeof(Sprite)) as Sprite;
		endimage3.GetComponent<RectTransform>().SetParent(endboard.transform);
		endimage3.SetActive(true);
		endimg3.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-101f, -68f);
		endimg3.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(200f,200f);
		endimg3.transform.localScale=Vector3.one;

		GameObject endimage4=new GameObject();
		endimage4.name="endimage4";
		Image endimg4=endimage4.AddComponent<Image>();
		endimg4.sprite=Resources.Load("UI/EndImage/"+endtype.Substring(6,2),typeof(Sprite)) as Sprite;
		endimage4.GetComponent<RectTransform>().SetParent(endboard.transform);
		endimage4.SetActive(true);
		endimg4.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (107f, -68f);
		endimg4.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(200f,200f);
		endimg4.transform.localScale=Vector3.one;

	}
}
