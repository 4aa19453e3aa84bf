/*
 * Runs a singleton skin store. InitSkinStore sets up the slider, text panels and lock, places an
 * instance of every skin prefab on the slider panel, and seeds encrypted preferences. Ownership is
 * an int keyed by each skin's title text, where 1 means owned. A lock is a bool under the title
 * plus "_Locked", and the active skin index and currency balance have their own keys.
 * SetSkinInformation(int) tracks the centered index and pushes that skin's info to the title,
 * description, currency, lock and action button. Static events announce init, activation,
 * deactivation and each change of centered skin.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using QUADETRA;
using QUADETRAExtendedPlayerPrefs = QUADETRA.QUADETRAExtendedPlayerPrefs;


public class SSManager : QUADETRA.QUADETRAUtils.SingletonGO<SSManager>
{
	/// <summary>
	/// Delegates Definitions.
	/// </summary>
	public delegate void InitStore();
	public delegate void ActivateStore();
	public delegate void DeactivateStore();
	public delegate void SkinSwiped();
	
	/// <summary>
	/// Manager Events Declarations.
	/// </summary>
	public static event InitStore onInitStore;
	public static event ActivateStore onActivateStore;
	public static event DeactivateStore onDeactivateStore;
	/// <summary>
	/// Raised from SetSkinInformation(int) only when the centered index actually changes.
	/// </summary>
	public static event SkinSwiped onSwiped;
	
	/// <summary>
	/// Passed to each skin's InitSkin when the skins are placed.
	/// </summary>
	public enum SSPivotType
	{
		Center,
		Top,
		Bottom,
		Left,
		Right
	}
	
	/// <summary>
	/// Shown by ActivateSkinStore and hidden by DeactivateSkinStore.
	/// </summary>
	public GameObject SS_Holder; //Parent Holder
	
	[Serializable]
	public struct SSSliderInfo
	{
		//Slider Instance
		public SSSlider SS_SliderHolder; 
		
		//Slider Plane
		public SSSlider.SSSlider_PlaneTypes SS_PlaneType;
		public RectTransform SS_SliderPanel;
		
		//Slider Properties
		public int SS_SliderLerpSpeed;
		
		// Slider Drag Options
		public SSDragType SS_SliderDragType;
		public SSIntertiaType SS_SliderInertia;
		
		public bool SS_SliderLockedMode;
		
		//Slider Pivot
		public SSPivotType SS_PivotType;
	}
	
	/// <summary>
	/// Passed field by field to the slider in InitSkinStore; SS_SliderPanel is also the parent of
	/// every placed skin.
	/// </summary>
	public SSSliderInfo SS_SliderInfo;
	
	public enum SSDragType
	{
		Constrained, Free
	}
	
	public enum SSIntertiaType
	{
		None, Low, Medium, High
	}
	
    [Serializable]
    public struct SSCurrencyInfo
    {
        // Currency Instance
        public SSCurrency SS_Currency;
        public bool SS_CurrencyDynamicColor;
        public UnityEngine.UI.Image SS_CurrencyImageObject;
    }

    public SSCurrencyInfo SS_CurrencyInfo;
	
    [Serializable]
    public struct SSTitleInfo
    {
        // Title Instance
        public SSTitle SS_Title;
        public bool SS_Title_DynamicColor;
    }
    public SSTitleInfo SS_TitleInfo;
	
    [Serializable]
    public struct SSDescriptionInfo
    {
        // Description Instance
        public SSDescription SS_Description;
        public bool SS_DescriptionDynamicColor;
        public UnityEngine.UI.Image SS_DescriptionImageObject;
    }
    public SSDescriptionInfo SS_DescriptionInfo;
	
    [Serializable]
    public struct SSEnlargeSkin
    {
        public bool SS_EnlargeSkinAtCenter;
        public float SS_EnlargeMaximumSize;
    }
    public SSEnlargeSkin SS_EnlargeSkin;
	
    public SSLock SS_Lock;
    /// <summary>
    /// When set and the saved active index is above 0, the slider moves to that skin on activation
    /// and on deactivation.
    /// </summary>
    public bool SS_ForceLastSkin;
	
    public ParticleSystem SS_ParticleSystem;
    [HideInInspector]
    public List<SSSkin> skinsArr = new List<SSSkin> ();
	
    [HideInInspector]
    public RectTransform[] SS_SkinsIndex;
    [HideInInspector]
    public int SS_CurrentSkinIndex;
	
    public SSActionButton SS_ActionButton;
    /// <summary>
    /// Local x step between neighbouring skins on the slider panel.
    /// </summary>
    public int SS_SkinDistance;
	
    /// <summary>
    /// Preference key of the currency balance; when it is empty, reads return 0 and updates do
    /// nothing.
    /// </summary>
    public string SS_CurrencyPrefsName;
	
    #region Initialize Methods
    /// <summary>
    /// Sets up every part before any skin is shown.
    /// </summary>
    public void InitSkinStore ()
    {
        // IF we have subcribers Raise the OnInitStore Event.
        if (onInitStore != null)
            onInitStore ();

        // Disabled Simultaneous Clicks
        Input.multiTouchEnabled = false;
   
        // Set Inidialization values
        SS_CurrentSkinIndex = -1;
		
        // Initialize Slider Instance
        SS_SliderInfo.SS_SliderHolder.InitSSSlider (SS_SliderInfo.SS_PlaneType,
            SS_SliderInfo.SS_SliderPanel, SS_SliderInfo.SS_SliderLerpSpeed, SS_SliderInfo.SS_SliderInertia,
            SS_SliderInfo.SS_SliderLockedMode, SS_SliderInfo.SS_SliderDragType);
        // Initialize Currency Instance
        SS_CurrencyInfo.SS_Currency.InitSSCurrency (SS_CurrencyInfo.SS_CurrencyDynamicColor);
		
        // Initialize Title Instance
        SS_TitleInfo.SS_Title.InitSSText (SS_TitleInfo.SS_Title_DynamicColor);
		
        // Initialize Description Instance
        SS_DescriptionInfo.SS_Description.InitSSDescription (SS_DescriptionInfo.SS_DescriptionDynamicColor);
		
        // Initialize Skin Lock
        if (SS_Lock != null)
            SS_Lock.InitSSLock ();
		
        // Encryption is turned on before any preference is touched. InitPrefs runs after
        // InitSkins, so the first-run check inside InitSkins still sees SkinPrefsInitialized as 0.
        QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.EnableEncryption ();
        // Initialize Skins
        InitSkins ();
        // Initialize ExtendedPrefs Skin Tags
        InitPrefs ();
    }
    #endregion
	
    #region Activate/Deactivate
    /// <summary>
    /// Lock visuals are refreshed before the slider moves. The owned count is written as
    /// owned/total into the text tagged PlanktonsCount.
    /// </summary>
    public void ActivateSkinStore ()
    {
        SS_Holder.SetActive(true);

        if (onActivateStore != null)
            onActivateStore ();

        SetSkinLocks ();
        ForceMoveToIndex ();

        GameObject.FindGameObjectWithTag("PlanktonsCount").GetComponent<UnityEngine.UI.Text>().text = GetOwnedSkins();
    }
	
    /// <summary>
    /// An active index of 0 never causes a move, and nothing moves while SS_ForceLastSkin is off.
    /// </summary>
    void ForceMoveToIndex ()
    {
        // Set the Slider of skin store to start at the last skin
        if (SS_ForceLastSkin && GetActiveSkinIndex () > 0)
        {
            SS_SliderInfo.SS_SliderHolder.ForceMoveToSkin (GetActiveSkinIndex ());
        }
    }

    /// <summary>
    /// The slider is moved back to the active skin before the holder is hidden.
    /// </summary>
    public void DeactivateSkinStore ()
    {
        if (onDeactivateStore != null)
            onDeactivateStore ();
		
        ForceMoveToIndex ();

        SS_Holder.SetActive(false);
    }
	
    #endregion
	
    #region Set/Custom Skin Information
	
    /// <summary>
    /// Repeat calls with the same index do nothing, so the sound and the event fire once per
    /// change.
    /// </summary>
    public void SetSkinInformation (int skinIndex)
    {
        if (skinIndex != SS_CurrentSkinIndex)
        {
            // If we have subcribers Raise the OnSwipedEvent.
            if (onSwiped != null)
                onSwiped ();

            GameObject.FindGameObjectWithTag("ShopSlideSound").GetComponent<AudioSource>().Play ();

            // Skipped on the first call, while the index is still -1.
            if (SS_CurrentSkinIndex != -1)
                SS_SkinsIndex [SS_CurrentSkinIndex].GetComponent<SSSkin> ().SkinIsNotCentered ();
			
            SS_CurrentSkinIndex = skinIndex;

            SSSkin.SSSkinInfo info = skinsArr [skinIndex].skinInfo;

            // Update achievement progress shown as currency text
            if (Instance.skinsArr [Instance.SS_CurrentSkinIndex].skinInfo.skinType == SSSkin.SSSkinType.AchievementItem)
            {
                string achievementTitle = Instance.skinsArr [Instance.SS_CurrentSkinIndex].skinInfo.title.text;
                SSSkin.SSSkinCurrency achievementCurrency = Instance.skinsArr [Instance.SS_CurrentSkinIndex].skinInfo.currency;

                switch (achievementTitle)
                {
                    case "Fartman":
                        achievementCurrency.text = Mathf.Clamp (PL_Prefs.CherriesEaten, 0, achievementCurrency.value) + "/" + achievementCurrency.value;
                        break;
                    case "Snitch":
                        achievementCurrency.text = Mathf.Clamp (PL_Prefs.EnemyBlueJellyEaten, 0, achievementCurrency.value) + "/" + achievementCurrency.value;
                        break;
                    case "The Witch":
                        achievementCurrency.text = Mathf.Clamp (PL_Prefs.OrbsEaten, 0, achievementCurrency.value) + "/" + achievementCurrency.value;
                        break;
                    case "Laser":
                        achievementCurrency.text = Mathf.Clamp (PL_Prefs.OrbsEaten, 0, achievementCurrency.value) + "/" + achievementCurrency.value;
                        break;
                    case "Grumpy Plankton":
                        achievementCurrency.text = Mathf.Clamp (PL_Prefs.FurrBallsEaten, 0, achievementCurrency.value) + "/" + achievementCurrency.value;
                        break;
                }

                // The edited currency is stored back into the skin's info.
                Instance.skinsArr [Instance.SS_CurrentSkinIndex].skinInfo.currency = achievementCurrency;
            }

            // Read again so the panels show the progress text that was just stored.
            info = skinsArr [skinIndex].skinInfo;
            // Set Title Information
            SS_TitleInfo.SS_Title.SetTitleText (info.title.isActive, info.title.text, info.title.color, info.title.fontSize, info.title.position);
            // Set Description Information
            SS_DescriptionInfo.SS_Description.SetDescriptionText (info.description.isActive, info.description.text,
                info.description.color, info.description.fontSize, info.description.position);
            // Set Currency Information
            SS_CurrencyInfo.SS_Currency.SetCurrencyValue (info.currency.isActive, info.currency.text,
                info.currency.color, info.currency.fontSize, info.currency.position);
			
            // Set Skin Lock
            if (SS_Lock != null)
                SS_Lock.SetLock (isSkinLocked ());

            // Set Action Button
            if (SS_ActionButton != null)
                SetActionButton ();
			
            // The new skin is marked centered only after every panel has been updated.
            SS_SkinsIndex [SS_CurrentSkinIndex].GetComponent<SSSkin> ().SkinIsCentered ();
        }
    }
	
    /// <summary>
    /// Pushes the current skin's info to every panel again without raising onSwiped or playing the
    /// sound; it needs SS_CurrentSkinIndex to be a valid index. The same skin is un-centered and
    /// then centered again.
    /// </summary>
    public void SetSkinInformation (bool forceInformation = true)
    {
        if (forceInformation)
        {
            if (SS_CurrentSkinIndex != -1)
                SS_SkinsIndex [SS_CurrentSkinIndex].GetComponent<SSSkin> ().SkinIsNotCentered ();
			
            SSSkin.SSSkinInfo info = skinsArr [SS_CurrentSkinIndex].skinInfo;
            // Set Title Information
            SS_TitleInfo.SS_Title.SetTitleText (info.title.isActive, info.title.text, info.title.color, info.title.fontSize, info.title.position);
            // Set Description Information
            SS_DescriptionInfo.SS_Description.SetDescriptionText (info.description.isActive, info.description.text,
			info.description.color, info.description.fontSize, info.description.position);
            // Set Currency Information
            SS_CurrencyInfo.SS_Currency.SetCurrencyValue (info.currency.isActive, info.currency.text,
			info.currency.color, info.currency.fontSize, info.currency.position);
			
            // Set Skin Lock
            if (SS_Lock != null)
                SS_Lock.SetLock (isSkinLocked ());

            // Set Action Button
            if (SS_ActionButton != null)
                SetActionButton ();
			
            SS_SkinsIndex [SS_CurrentSkinIndex].GetComponent<SSSkin> ().SkinIsCentered ();
        }
    }

    /// <summary>
    /// Overrides only the sections that are active and given non-empty text. The shared on-screen
    /// text is written even when skinIndex is not the centered skin. The stored info changes too,
    /// so later SetSkinInformation calls show the override.
    /// </summary>
    public void CustomSkinText (int skinIndex, 
	                            string titleText = "", string descriptionText = "", string currencyText = "")
    {
        if (skinsArr[skinIndex].skinInfo.title.isActive && titleText != string.Empty)
        {
            SS_TitleInfo.SS_Title.SSTitle_Text.text = titleText;
            skinsArr[skinIndex].skinInfo.title.text = titleText;
        }
        
        if (skinsArr[skinIndex].skinInfo.description.isActive && descriptionText != string.Empty)
        {
            SS_DescriptionInfo.SS_Description.SSDescription_Text.text = descriptionText;
            skinsArr[skinIndex].skinInfo.description.text = descriptionText;
        }

        if (skinsArr[skinIndex].skinInfo.currency.isActive && currencyText != string.Empty)
        {
            SS_CurrencyInfo.SS_Currency.SSCurrency_Text.text = currencyText;
            skinsArr[skinIndex].skinInfo.currency.text = currencyText;
        }
    }
	
    /// <summary>
    /// Matches the skin's object name, not its title text, and acts on the first match only; no
    /// match does nothing.
    /// </summary>
    public void CustomSkinText (string title, 
	                            string titleText = "", string descriptionText = "", string currencyText = "")
    {
        if (skinsArr.Count > 0)
        {
            for (int i = 0; i < skinsArr.Count; i ++)
            {
                if (skinsArr[i].name == title)
                {
                    CustomSkinText (i, titleText,
						descriptionText, currencyText);
                    break;
                }
            }
        }
    }

    public void PlayParticleSystem ()
    {
        if (SS_ParticleSystem != null)
        {
            SS_ParticleSystem.Play ();
        }
    }

    /// <summary>
    /// Shows the skin's description sprite at its native size, or hides the image object when the
    /// skin has none.
    /// </summary>
    public void CheckDescriptionImage ()
    {
        if (skinsArr[SS_CurrentSkinIndex].skinInfo.description.DescriptionImage != null)
        {
            SS_DescriptionInfo.SS_DescriptionImageObject.sprite = skinsArr[SS_CurrentSkinIndex].skinInfo.description.DescriptionImage;
            SS_DescriptionInfo.SS_DescriptionImageObject.SetNativeSize();

            SS_DescriptionInfo.SS_DescriptionImageObject.enabled = true;
        }
        else
        {
            SS_DescriptionInfo.SS_DescriptionImageObject.enabled = false;
        }
    }

    /// <summary>
    /// The set flag decides visibility in both branches; when the skin has no sprite, the image
    /// keeps whatever sprite it already had.
    /// </summary>
    public void CheckCurrencyImage (bool set)
    {
        if (skinsArr[SS_CurrentSkinIndex].skinInfo.currency.currencyImage != null)
        {
            SS_CurrencyInfo.SS_CurrencyImageObject.sprite = skinsArr[SS_CurrentSkinIndex].skinInfo.currency.currencyImage;
            SS_CurrencyInfo.SS_CurrencyImageObject.SetNativeSize();

            SS_CurrencyInfo.SS_CurrencyImageObject.enabled = set;
        }
        else if (SS_CurrencyInfo.SS_CurrencyImageObject != null)
        {
            SS_CurrencyInfo.SS_CurrencyImageObject.enabled = set;
        }
    }
	
    #endregion
	
    #region Skin Lock Related
    /// <summary>
    /// Clears the lock visual of each skin that is configured locked, has a saved _Locked flag of
    /// false, and has a child named after the instance plus "_Lock". With unlocking and an index,
    /// that skin's lock child is also cleared directly, provided the skin is configured locked.
    /// </summary>
    void SetSkinLocks (bool unlocking = false, int SkinIndex = -1)
    {
        for (int i = 0; i < skinsArr.Count; i ++)
        {
            if (skinsArr[i].skinInfo.skinLock.locked && isSkinLocked(i) == false && 
                SS_SkinsIndex [i].transform.FindChild (SS_SkinsIndex [i].name + "_Lock") != null)
            {
                SS_SkinsIndex[i].transform.FindChild(SS_SkinsIndex[i].name + "_Lock").GetComponent<SSSkinLock>().SetSkinLock(false);
            }
        }

        if (unlocking && SkinIndex != -1 && skinsArr[SkinIndex].skinInfo.skinLock.locked)
        {
            SS_SkinsIndex[SkinIndex].transform.FindChild(SS_SkinsIndex[SkinIndex].name + "_Lock").GetComponent<SSSkinLock>().SetSkinLock(false);
        }
    }
	
    /// <summary>
    /// The branches are independent checks on skin type, and a type not listed leaves the button as
    /// it was. Achievement items show Play only when CheckAchievementCondition(-1) passes and the
    /// skin is owned; otherwise they show Buy.
    /// </summary>
    void SetActionButton ()
    {
        if (skinsArr [SS_CurrentSkinIndex].skinInfo.skinType == SSSkin.SSSkinType.IAPItem || skinsArr[SS_CurrentSkinIndex].skinInfo.skinType == SSSkin.SSSkinType.GameItem)
        {
            // IF we already own this skin
            if (IsSkinOwned ())
            {
                SS_ActionButton.SetButtonType (SSActionButton.SSActionButtonType.Play);
            }
            // If we don't own this skin
            else
            {
                SS_ActionButton.SetButtonType (SSActionButton.SSActionButtonType.Buy);
            }
        }

        if (skinsArr[SS_CurrentSkinIndex].skinInfo.skinType == SSSkin.SSSkinType.RandomGameItem || skinsArr[SS_CurrentSkinIndex].skinInfo.skinType == SSSkin.SSSkinType.Classic)
        {
            SS_ActionButton.SetButtonType (SSActionButton.SSActionButtonType.Play);
        }
		
        if (skinsArr [SS_CurrentSkinIndex].skinInfo.skinType == SSSkin.SSSkinType.ComingSoon)
        {
            SS_ActionButton.SetButtonType (SSActionButton.SSActionButtonType.Disabled);
        }

        if (skinsArr[SS_CurrentSkinIndex].skinInfo.skinType == SSSkin.SSSkinType.AchievementItem)
        {
            if (SS_ActionButton.CheckAchievementCondition(-1))
            {
                if (IsSkinOwned())
                {
                    SS_ActionButton.SetButtonType(SSActionButton.SSActionButtonType.Play);
                }
                else
                {
                    SS_ActionButton.SetButtonType(SSActionButton.SSActionButtonType.Buy);
                }
            }
            else
            {
                SS_ActionButton.SetButtonType(SSActionButton.SSActionButtonType.Buy);
            }
        }
    }
	#endregion
	
	#region Skins Related
    /// <summary>
    /// Skins are laid out from local x 0 in steps of SS_SkinDistance, so with 300 they sit at 0,
    /// 300 and 600. An empty skinsArr leaves SS_SkinsIndex unassigned.
    /// </summary>
    void InitSkins ()
    {
        if (skinsArr.Count > 0)
        {
            SS_SkinsIndex = new RectTransform[skinsArr.Count];

            int skinPositionX = 0;

            for (int i = 0; i < skinsArr.Count; i ++)
            {
                GameObject objTemp = Instantiate (skinsArr [i].gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                SS_SkinsIndex [i] = objTemp.GetComponent<RectTransform> ();
                // Local position is set after parenting, so the offset is relative to the slider
                // panel.
                objTemp.transform.SetParent (SS_SliderInfo.SS_SliderPanel.transform);
                objTemp.GetComponent<RectTransform> ().transform.localPosition = new Vector3 (skinPositionX, 0, 0);
                skinPositionX = skinPositionX + SS_SkinDistance;
                SSSkin skin = objTemp.GetComponent<SSSkin> ();
                skin.InitSkin (SS_SliderInfo.SS_PivotType);
				
                // Prefs for Skin init
                InitSkinPrefs (skinsArr [i].skinInfo.title.text, i);

                // On a first run each Classic skin is saved as active in turn, so with several
                // Classic skins the last one wins.
                if (skinsArr[i].skinInfo.skinType == SSSkin.SSSkinType.Classic && QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt("SkinPrefsInitialized", 0) == 0)
                {
                    SetActiveSkinIndex(i);
                }
            }
        }
    }
	
    /// <summary>
    /// Sets the first-run flag once and flushes it at once.
    /// </summary>
    void InitPrefs()
    {
        int skinPref = QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt("SkinPrefsInitialized", 0);
		
        if (skinPref == 0)
        {
            QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.SetInt("SkinPrefsInitialized", 1);
            QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.Flush();
        }
    }
	
    /// <summary>
    /// Keys are the skin's title text, so skins sharing a title share ownership and lock state.
    /// Achievement, IAP and game skins that are configured locked and not yet owned get their
    /// _Locked flag set. Classic skins are marked owned on every run.
    /// </summary>
    void InitSkinPrefs (string name, int index)
    {
        if (skinsArr [index].skinInfo.skinType == SSSkin.SSSkinType.AchievementItem || skinsArr [index].skinInfo.skinType == SSSkin.SSSkinType.IAPItem || skinsArr[index].skinInfo.skinType == SSSkin.SSSkinType.GameItem)
        {
            if (skinsArr [index].skinInfo.skinLock.locked && QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt (name, 0) == 0)
            {
                QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.SetBool (name + "_Locked", true);
            }
        }
        
        if (skinsArr[index].skinInfo.skinType == SSSkin.SSSkinType.Classic)
        {
            QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.SetInt(name, 1);
        }
    }
	
    /// <summary>
    /// ComingSoon and RandomGameItem skins are left out of both counts. With 10 skins, one of each
    /// excluded type and 3 owned, the result is "3/8".
    /// </summary>
    public string GetOwnedSkins()
    {
        List<int> OwnedSkins = new List<int>();
        int count = 0;
        for (int i = 0; i < skinsArr.Count; i++)
        {
            if (skinsArr[i].skinInfo.skinType != SSSkin.SSSkinType.ComingSoon && skinsArr [i].skinInfo.skinType != SSSkin.SSSkinType.RandomGameItem )
            {
                count++;
                if (IsSkinOwned(i))
                {
                    OwnedSkins.Add(i);
                }
            }
        }
        return OwnedSkins.Count.ToString() + "/" + count.ToString();
    }

    /// <summary>
    /// Only a stored value of 1 means owned; 0, a missing key or any other value means not owned.
    /// </summary>
    public bool IsSkinOwned ()
    {
        int skinState = QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt (skinsArr [SS_CurrentSkinIndex].skinInfo.title.text, 0);
		
        if (skinState == 0)
            return false;
        else if (skinState == 1)
            return true;
        else
            return false;
    }
    /// <summary>
    /// Same test for the skin at skinIndex.
    /// </summary>
    public bool IsSkinOwned(int skinIndex)
    {
        int skinState = QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt(skinsArr[skinIndex].skinInfo.title.text, 0);

        if (skinState == 0)
            return false;
        else if (skinState == 1)
            return true;
        else
            return false;
    }

    /// <summary>
    /// True only when the current skin's _Locked flag is stored as true; a missing flag reads as
    /// unlocked.
    /// </summary>
    public bool isSkinLocked ()
    {
        bool skinState = QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetBool (skinsArr [SS_CurrentSkinIndex].skinInfo.title.text + "_Locked", false);
		
        return skinState;
    }
    public bool isSkinLocked(int index)
    {
        bool skinState = QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetBool(skinsArr[index].skinInfo.title.text + "_Locked", false);

        return skinState;
    }
	
    /// <summary>
    /// Saves the centered skin as active and flushes immediately.
    /// </summary>
    public void SetActiveSkinIndex ()
    {
        QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.SetInt ("ActiveSkinIndex", SS_CurrentSkinIndex);
        QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.Flush ();
    }
	
    public void SetActiveSkinIndex (int skinIndex)
    {
        QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.SetInt ("ActiveSkinIndex", skinIndex);
        QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.Flush ();
    }
	
    /// <summary>
    /// Defaults to 0 when nothing has been saved.
    /// </summary>
    public int GetActiveSkinIndex ()
    {
        return QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt ("ActiveSkinIndex", 0);
    }
	
    /// <summary>
    /// Returns the prefab's object name, not its title. A stored index past the end logs an error
    /// and returns an empty string.
    /// </summary>
    public string GetActiveSkinName ()
    {
        int activeSkin = QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt ("ActiveSkinIndex", 0);
		
        string skinName = string.Empty;
        if (skinsArr.Count > activeSkin)
            skinName = skinsArr [activeSkin].name;
        else
            Debug.LogError ("Index Out of Bounds");
		
        return skinName;
    }
	
    /// <summary>
    /// Clears the lock flag and plays the lock's unlock only if the current skin was locked. It
    /// marks the skin owned either way, flushes, then refreshes lock visuals; without an index only
    /// the loop in SetSkinLocks runs.
    /// </summary>
    public void UnlockSkin ()
    {
        // If skin is locked we will reset its state
        if (isSkinLocked ())
        {
            QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.SetBool (skinsArr [SS_CurrentSkinIndex].skinInfo.title.text + "_Locked", false);
			
            if (SS_Lock != null)
                SS_Lock.Unlock ();
        }
		
        QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.SetInt (skinsArr [SS_CurrentSkinIndex].skinInfo.title.text, 1);
        QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.Flush ();
		
        SetSkinLocks (true);
    }
    /// <summary>
    /// Same steps for skinIndex, whose lock child is also cleared directly; SS_Lock.Unlock acts on
    /// the shared lock display even when that skin is not centered.
    /// </summary>
    public void UnlockSkin(int skinIndex)
    {
        // If skin is locked we will reset its state
        if (isSkinLocked(skinIndex))
        {
            QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.SetBool(skinsArr[skinIndex].skinInfo.title.text + "_Locked", false);

            if (SS_Lock != null)
                SS_Lock.Unlock();
        }

        QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.SetInt(skinsArr[skinIndex].skinInfo.title.text, 1);
        QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.Flush();

        SetSkinLocks(true, skinIndex);
    }
	
    /// <summary>
    /// Picks uniformly among skins whose stored value is exactly 1; Random.Range with int bounds
    /// excludes the upper bound, so every collected index can be returned.
    /// </summary>
    public int PlayRandomSkin ()
    {
        List<int> OwnedSkins = new List<int> ();
		
        // check all the skins which the user has bought
        for (int i = 0; i < skinsArr.Count; i ++)
        {
            int skinState = QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt (skinsArr [i].skinInfo.title.text, 0);
			
            if (skinState == 1)
            {
                // mark this skin as owned
                OwnedSkins.Add (i);
            }
        }
		
        //randomly pick a skin from the owned skins
        return OwnedSkins [UnityEngine.Random.Range (0, OwnedSkins.Count)];
    }
	
	
    #endregion
	
	#region Virtual Currency
    public int GetMyCurrency ()
    {
        if (SS_CurrencyPrefsName != string.Empty)
        {
            return QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt (SS_CurrencyPrefsName, 0);
        }
        else
            return 0;
    }
	
    /// <summary>
    /// Subtracts amount from the stored balance and flushes. A balance of 500 and an amount of 120
    /// leave 380, and a negative amount adds to the balance.
    /// </summary>
    public void UpdateMyCurrency (int amount)
    {
        if (SS_CurrencyPrefsName != string.Empty)
        {
            int currencyState = QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt (SS_CurrencyPrefsName, 0);
            int currencyAmount = currencyState - amount;
			
            QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.SetInt (SS_CurrencyPrefsName, currencyAmount);
            QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.Flush ();
        }
    }
	
	#endregion
}
