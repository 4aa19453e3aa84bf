using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class PosterLoader : PromotionProvider
{
	public static event System.Action InterstitialWillShowEvent;
	public static event System.Action InterstitialDidCloseEvent;
	
	private bool adIsShowing;


	[Header("The Canvases Prefabs")]
	public GameObject _portraitPosterCanvas;
	public GameObject _landscapePosterCanvas;

	private int _currentPoster;
	private float _timeStamp;
	private string _productLink;

	private Image _posterImage;

	private List<string> _headers;

	private IFormater _formater;

	private GameObject _posterCanvasInstance;
	private float lastUsedTimeScale = 1.0f;

	[Header("General Settings")]
	public bool _isGamePortrait = true;
	public int _timeToReset = 3*24; // How Many Hours wait until resetting

	public string _posterFolder = "CrossPromotion";

	[Header("Data Base Related")]
	public string _promoIOSTableName = "PromosAndOrderIOS";
	public string _promoAndroidTableName = "PromosAndOrderAndroid";

	public string _productPriorityColumn = "Priority";
	public string _productNameColumn = "Name";
	public string _productLinkColumn = "Link";
	public string _productCheckColumn = "AppAddress";

	[Header("Tags Used - Tag these objects")]
	public string _imageTag = "Poster";
	public string _okTag = "PosterOk";
	public string _cancleTag = "PosterCancle";

	private readonly string _lastTimeKey = "LastPosterReset";
	private System.DateTime _lastReset = System.DateTime.MinValue;


	void Awake()
	{
		Init ();
	}

	void Init()
	{
		_currentPoster = PlayerPrefs.GetInt(_productPriorityColumn);

		string stored_time = PlayerPrefs.GetString(_lastTimeKey);

		if(stored_time.CompareTo(string.Empty) == 0)
		{
			_lastReset = System.DateTime.UtcNow;
		}
		else
		{
			_lastReset = System.DateTime.Parse(stored_time, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind);
			if(_lastReset.CompareTo(System.DateTime.MinValue) == 0)
				_lastReset = System.DateTime.UtcNow;
		}

		System.DateTime now = System.DateTime.UtcNow;

		System.TimeSpan time_elapsed = now.Subtract(_lastReset);

		double hours_from_last = time_elapsed.TotalHours;

		#if UNITY_IOS
		_formater = new SQLFormater(_promoIOSTableName);
		#else
		_formater = new SQLFormater(_promoAndroidTableName);
		#endif

		DataTable products_table = DAL.Select(_formater);



		if (products_table != null && _currentPoster >= products_table.Rows.Count) 
		{
		
			_currentPoster = 0;

			PlayerPrefs.SetInt(_productPriorityColumn, _currentPoster);
		}


		if (hours_from_last >= _timeToReset) // Time To Reset
		{
			_currentPoster = 0;

			_lastReset = now;
		}

		PlayerPrefs.SetString(_lastTimeKey, _lastReset.ToString("o", System.Globalization.CultureInfo.InvariantCulture));





	}

	public void CancleClick()
	{
		HidePoster ();
	}

	public void EnterPromoClick()
	{
		SecurePlayerPrefs.SetInt("OutFromAppForActions", 1, "YOUR_PREFS_KEY");
		Application.OpenURL (_productLink);
	}

	public override bool hasInterstitial(){
		DataTable products_table = DAL.Select(_formater);

		if (products_table == null || products_table.Rows.Count == 0)
			return false;

		string finalName = string.Format("{0}",products_table[_currentPoster][_productCheckColumn]);
		// check if any posters are avaliable for us
		// to do so, check if the app exists
		int i = 0;
		int posterCount = products_table.Rows.Count;
		while (i < posterCount) {
			if (ProductExistsPlug.CheckIsGameExist (finalName)) {
				AdvanceCounter (posterCount);
				finalName = string.Format ("{0}",
					products_table [_currentPoster] [_productCheckColumn]);
				i++;
			} else {
				break;
			} 
		}

		if (i >= posterCount)
			return false;
		
		// need to check if we are online or offline
		// if we are offline, not posters will
		// be avaliable to show
		return new InternetChecker().IsOnline();

	}

	public void HidePoster()
	{
		if (_posterCanvasInstance != null) {
			Destroy (_posterCanvasInstance);
		}

		adIsShowing = false;

		Time.timeScale = lastUsedTimeScale;

		if (InterstitialDidCloseEvent != null)
		{
			InterstitialDidCloseEvent();
		}
	}
	
	public override void showInterstitial(){

		GameObject posterPrefab;
		
		if (_isGamePortrait)
			posterPrefab = _portraitPosterCanvas;
		else
			posterPrefab = _landscapePosterCanvas;
		
		if (posterPrefab == null)
			return;
		
		_posterCanvasInstance = Instantiate (posterPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		if (_posterCanvasInstance == null)
			return;
		
		DontDestroyOnLoad (_posterCanvasInstance);
		


        if (InterstitialWillShowEvent != null)
        {
            InterstitialWillShowEvent();
        }


        adIsShowing = true;
		
		lastUsedTimeScale = Time.timeScale;
		Time.timeScale = 0;
		
		
		
		GameObject poster_Obj = GameObject.FindGameObjectWithTag (_imageTag);
		
		
		if (poster_Obj == null) {
			HidePoster();
			return;
		}
		
		
		_posterImage = poster_Obj.GetComponent<Image> ();
		
		if (_posterImage == null)
			_posterImage = poster_Obj.AddComponent<Image> ();
		
		
		
		Button _posterImageButton = poster_Obj.GetComponent<Button> ();
		
		if (_posterImageButton == null)
			_posterImageButton = poster_Obj.AddComponent<Button> ();
		
		
		
		GameObject ok_Obj = GameObject.FindGameObjectWithTag (_okTag);
		Button btnOk = ok_Obj == null ? null : ok_Obj.GetComponent<Button>();
		
		
		if (btnOk == null) {
			HidePoster();
			return;
		}
		
		
		GameObject cancle_Obj = GameObject.FindGameObjectWithTag (_cancleTag);
		Button btnClancle = cancle_Obj == null ? null : cancle_Obj.GetComponent<Button>();
		
		
		if (btnClancle == null) {
			HidePoster();
			return;
		}

		btnClancle.onClick.AddListener(() => { CancleClick(); });
		_posterImageButton.onClick.AddListener(() => { EnterPromoClick(); });
		btnOk.onClick.AddListener(() => { EnterPromoClick(); });
		
		
		LoadPosterFromReasources();

	}

	private void LoadPosterFromReasources()
	{

		int posterCount;
		string posterPath = GetPosterPath (out posterCount);

		if (posterPath == null) {
			HidePoster ();
			return;
		}

		Sprite pic = Resources.Load<Sprite> (posterPath);

		if (pic == null) {
			HidePoster ();
			return;
		}

		_posterImage.sprite = pic;


		AdvanceCounter (posterCount);

		
	}

	private string GetPosterPath(out int posterCount)
	{
		List<string> headers = DAL.GetTableHeaders (_formater);
		if (headers == null) {
			posterCount = -1;
			return null;
		}

		_formater._columnHeaders = headers;
		headers = null;

		DataTable products_table = DAL.Select(_formater);

		if (products_table == null || products_table.Rows.Count == 0)
		{
			posterCount = -1;
			return null;
		}

		string finalName = string.Format("{0}",products_table[_currentPoster][_productCheckColumn]);
		// check if any posters are avaliable for us
		// to do so, check if the app exists
		int i = 0;
		posterCount = products_table.Rows.Count;
		while (i < posterCount) {
			if (ProductExistsPlug.CheckIsGameExist (finalName)) {
				AdvanceCounter(posterCount);
				finalName = string.Format ("{0}",
					products_table [_currentPoster] [_productCheckColumn]);
				i++;
			} else {
				break;
			}
		}

		if (i >= posterCount)
			return null;

		_productLink = string.Format("{0}",products_table[_currentPoster][_productLinkColumn]);


		return string.Format("{0}/{1}{2}", _posterFolder, products_table[_currentPoster][_productNameColumn], GetOrientationSuffix());
	}

	private void AdvanceCounter(int posterCount)
	{
		_currentPoster++;
		
		if (_currentPoster >= posterCount)
			_currentPoster = 0;


		PlayerPrefs.SetInt(_productPriorityColumn, _currentPoster);
	}

	private string GetOrientationSuffix()
	{
		if (_isGamePortrait)
			return "_v";
		else
			return "_h";
	}


    public override bool AdIsShowing()
    {
        return adIsShowing;
    }

}
