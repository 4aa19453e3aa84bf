/*
 * Decides whether the store indicator blinks. It blinks when the next character is unowned and
 * affordable, or when an achievement skin's condition holds but the skin is not owned. Each check
 * also records which achievement conditions held. CheckInGameAchievementReached then fires
 * AchievementReachedEventer only for achievements newly met since that record.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QUADETRA.QUADETRAUtils;
using QUADETRA.QUADETRAEventerBus;

public class SSCharacterUnlock : MonoBehaviour
{
    public static SSCharacterUnlock instance;
    public bool bIsSkinBlinking;
    // The store's indicator, blinking while a skin can be unlocked
    public Image imgBlinkingSkin;

    Tweener tBlinkTweener;
    // Achievement skins whose condition held at the last check
    List<int> lstReachedAchievements = new List<int>();

    void Awake()
    {
        // The last component to wake becomes the static instance.
        instance = this;
    }

    public void CheckIfCharactersReadyToUnlock()
    {
        SSManager manager = SingletonGO<SSManager>.Instance;
        int next = SSCustomActionButton.NextCharacter;
        // A NextCharacter of -1 ends the test before skinsArr is indexed.
        bool ready = next != -1 && !manager.IsSkinOwned(next) && manager.GetMyCurrency() >= manager.skinsArr[next].skinInfo.currency.value;

        // Rebuilt from scratch on each check, so an achievement that stopped holding can be
        // announced again later.
        lstReachedAchievements.Clear();
        for (int i = 0; i < manager.skinsArr.Count; i++)
        {
            if (manager.skinsArr[i].skinInfo.skinType == SSSkin.SSSkinType.AchievementItem && manager.SS_ActionButton.CheckAchievementCondition(i))
            {
                lstReachedAchievements.Add(i);
                // An owned achievement skin is still recorded as reached but does not make the
                // indicator blink.
                ready = ready || !manager.IsSkinOwned(i);
            }
        }

        // Starting only when not already blinking keeps the running loop from restarting on every
        // check.
        if (ready && !bIsSkinBlinking)
        {
            bIsSkinBlinking = true;
            tBlinkTweener.Kill();
            imgBlinkingSkin.enabled = true;
            imgBlinkingSkin.color = ColorManager.White;
            // Fades from white to transparent and back, half a second each way, without end.
            tBlinkTweener = imgBlinkingSkin.DOColor(ColorManager.Transparent, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }
        else if (!ready)
        {
            bIsSkinBlinking = false;
            tBlinkTweener.Kill();
            imgBlinkingSkin.enabled = false;
        }
    }

    public void CheckInGameAchievementReached()
    {
        SSManager manager = SingletonGO<SSManager>.Instance;

        for (int i = 0; i < manager.skinsArr.Count; i++)
        {
            // Only conditions not met at the last record fire an event, once each until the list
            // is rebuilt.
            if (manager.skinsArr[i].skinInfo.skinType == SSSkin.SSSkinType.AchievementItem && !lstReachedAchievements.Contains(i)
                && manager.SS_ActionButton.CheckAchievementCondition(i))
            {
                lstReachedAchievements.Add(i);
                // A new eventer per newly met achievement, so two at once fire two events.
                EventerBus.Instance.FireEventer(new AchievementReachedEventer());
            }
        }
    }
}
