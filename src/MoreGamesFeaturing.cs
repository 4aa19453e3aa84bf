using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns its button into a cross-promotion poster. Generate reads the promo table sorted by
/// ascending Priority, skips every game whose AppAddress ProductExistsPlug reports as present,
/// shows the chosen game's poster and keeps its Link. A click then raises WillEnterBackground
/// before opening that link. Generate must run before a click can do anything.
/// </summary>
public class MoreGamesFeaturing : MonoBehaviour
{
	public static event Action WillEnterBackground;

	public string PromoTableName = "PromosAndOrderAndroid";
	public string PosterFolder = "CrossPromotion";
	/// <summary>
	/// Holds -1 until a game is chosen, so the first Generate(true) still starts at row 0.
	/// </summary>
	int nCurrentGame = -1;
	string GameLink;

	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(FeaturedGameClicked);
	}

	// Features the first game in priority order that is not installed; true moves past the one shown now.
	public void Generate(bool nextGame)
	{
		SQLFormater formater = new SQLFormater(PromoTableName);
		formater._orderByColumn = new List<string> { "Priority" };
		formater._orderAscending = true;
		DataTable games = DAL.Select(formater);
		// Cleared before the null check, so a failed read leaves the button doing nothing instead
		// of opening a stale link.
		GameLink = null;
		if(games == null)
			return;
		// The scan wraps around. With 5 rows and row 4 shown, Generate(true) tries row 0 (5 % 5),
		// then 1, 2, 3 and 4. If every game is present, GameLink stays null and the old sprite
		// stays in place.
		int first = nextGame ? nCurrentGame + 1 : 0;
		for(int i = 0; i < games.Rows.Count; i++)
		{
			int index = (first + i) % games.Rows.Count;
			if(ProductExistsPlug.CheckIsGameExist(games[index]["AppAddress"].ToString()))
				continue;
			nCurrentGame = index;
			GameLink = games[index]["Link"].ToString();
			// Posters are loaded from Resources at PosterFolder/<Name>_v.
			GetComponent<Image>().sprite = Resources.Load<Sprite>(PosterFolder + "/" + games[index]["Name"] + "_v");
			return;
		}
	}

	void FeaturedGameClicked()
	{
		if(GameLink == null)
			return;
		if(WillEnterBackground != null)
			WillEnterBackground();
		Application.OpenURL(GameLink);
	}
}
