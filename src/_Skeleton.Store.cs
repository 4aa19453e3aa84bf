// Skeleton: throwaway declarations so the build compiles while the real code is written (owner: store). Delete as the real code lands.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using QUADETRA.QUADETRAEventerBus;
using QUADETRA.QUADETRANative;
#pragma warning disable
public class SSCharacterUnlock
{
    public static SSCharacterUnlock instance;
    public bool bIsSkinBlinking;
    public void CheckIfCharactersReadyToUnlock() { }
    public void CheckInGameAchievementReached() { }
}
public class SkinsPrefsBackup : MonoBehaviour
{
    public List<SSSkin> skinsList;
}
public class SSSkin : MonoBehaviour
{
    public SSSkin.SSSkinInfo skinInfo;
    public void InitSkin(SSManager.SSPivotType pivotType) { }
    public void SkinIsCentered() { }
    public void SkinIsNotCentered() { }
    public enum SSSkinType
    {
        Classic,
        GameItem,
        IAPItem,
        AchievementItem,
        RandomGameItem,
        ComingSoon,
    }
    public struct SSSkinTitle
    {
        public bool isActive;
        public string text;
        public Color color;
        public int fontSize;
        public Vector3 position;
    }
    public struct SSSkinDescription
    {
        public bool isActive;
        public string text;
        public Color color;
        public int fontSize;
        public Vector3 position;
        public Sprite DescriptionImage;
    }
    public struct SSSkinCurrency
    {
        public bool isActive;
        public string text;
        public Color color;
        public int fontSize;
        public Vector3 position;
        public int value;
        public Sprite currencyImage;
    }
    public struct SSSkinLockInfo
    {
        public bool locked;
    }
    public struct SSSkinInfo
    {
        public SSSkin.SSSkinType skinType;
        public SSSkin.SSSkinTitle title;
        public SSSkin.SSSkinDescription description;
        public SSSkin.SSSkinCurrency currency;
        public SSSkin.SSSkinLockInfo skinLock;
    }
}
public class SSTitle : MonoBehaviour
{
    public Text SSTitle_Text;
    public void InitSSText(bool dynamicColor) { }
    public void SetTitleText(bool isActive, string text, Color color, int fontSize, Vector3 position) { }
}
public class SSDescription : MonoBehaviour
{
    public Text SSDescription_Text;
    public void InitSSDescription(bool dynamicColor) { }
    public void SetDescriptionText(bool isActive, string text, Color color, int fontSize, Vector3 position) { }
}
public class SSCurrency : MonoBehaviour
{
    public Text SSCurrency_Text;
    public void InitSSCurrency(bool dynamicColor) { }
    public void SetCurrencyValue(bool isActive, string text, Color color, int fontSize, Vector3 position) { }
}
public class SSLock : MonoBehaviour
{
    public void InitSSLock() { }
    public void SetLock(bool locked) { }
    public void Unlock() { }
}
public class SSSkinLock : MonoBehaviour
{
    public void SetSkinLock(bool locked) { }
}
public class SSActionButton : MonoBehaviour
{
    public void Action() { }
    public void SetButtonType(SSActionButton.SSActionButtonType type) { }
    public virtual void Play() { }
    public virtual void PlayRandom() { }
    public virtual void CantUnlock() { }
    public virtual void Unlock() { }
    public virtual void PurchaseIAP() { }
    public virtual bool CheckAchievementCondition(int skinIndex) { throw null; }
    public enum SSActionButtonType
    {
        Play,
        Buy,
        Disabled,
    }
}
