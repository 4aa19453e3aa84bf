/*
 * Holds one shop skin's inspector-set data and prepares the skin's RectTransform for layout. The
 * data is grouped into serializable structs for the skin's kind, title, description, price or
 * goal, and lock. InitSkin strips the clone suffix from the instance's name, then sets the pivot
 * for the given pivot type. For any pivot value the switch does not list, the pivot is left
 * untouched. SkinIsCentered and SkinIsNotCentered only set or clear the public SS_IsCentered flag.
 */
using System;
using UnityEngine;

public class SSSkin : MonoBehaviour
{
    public enum SSSkinType
    {
        Classic,
        GameItem,
        IAPItem,
        AchievementItem,
        RandomGameItem,
        ComingSoon
    }

    [Serializable]
    public struct SSSkinTitle
    {
        public bool isActive;
        public string text;
        public Color color;
        public int fontSize;
        public Vector3 position;
    }

    [Serializable]
    public struct SSSkinDescription
    {
        public bool isActive;
        public string text;
        public Color color;
        public int fontSize;
        public Vector3 position;
        public Sprite DescriptionImage;
    }

    [Serializable]
    public struct SSSkinCurrency
    {
        public bool isActive;
        public string text;
        public Color color;
        public int fontSize;
        public Vector3 position;
        // Price in diamonds of a GameItem, goal of an AchievementItem
        public int value;
        public Sprite currencyImage;
    }

    [Serializable]
    public struct SSSkinLockInfo
    {
        public bool locked;
    }

    [Serializable]
    public struct SSSkinInfo
    {
        public SSSkinType skinType;
        public SSSkinTitle title;
        public SSSkinDescription description;
        public SSSkinCurrency currency;
        public SSSkinLockInfo skinLock;
    }

    public SSSkinInfo skinInfo;
    public bool SS_IsCentered;

    public void InitSkin(SSManager.SSPivotType pivotType)
    {
        // The lock child is looked up as name + "_Lock", so the instance keeps its prefab's name
        name = name.Replace("(Clone)", "");

        // Pivots are in the rect's normalized 0–1 space, x then y. Top (0.5, 1) pins the middle of
        // the top edge, so a later height change grows the rect downward.
        switch (pivotType)
        {
            case SSManager.SSPivotType.Center:
                // Each case fetches the RectTransform again, and setting the pivot throws if the
                // object has none.
                GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                break;
            case SSManager.SSPivotType.Top:
                GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1f);
                break;
            case SSManager.SSPivotType.Bottom:
                GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0f);
                break;
            case SSManager.SSPivotType.Left:
                GetComponent<RectTransform>().pivot = new Vector2(0f, 0.5f);
                break;
            case SSManager.SSPivotType.Right:
                GetComponent<RectTransform>().pivot = new Vector2(1f, 0.5f);
                break;
        }
    }

    public void SkinIsCentered()
    {
        SS_IsCentered = true;
    }

    public void SkinIsNotCentered()
    {
        SS_IsCentered = false;
    }
}
