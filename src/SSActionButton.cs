/*
 * Drives the skin shop's action button. SetButtonType swaps the sprite and tells SSManager whether
 * to show the currency, then refreshes the description. Action chooses play, unlock or refusal
 * from the button type and the centred skin's type. The outcomes are virtual hooks. In the base
 * class, PurchaseIAP and CantUnlock do nothing and the achievement check returns false.
 */
using UnityEngine;
using UnityEngine.UI;
using QUADETRA.QUADETRAUtils;

public class SSActionButton : MonoBehaviour
{
    public enum SSActionButtonType
    {
        Play,
        Buy,
        Disabled
    }

    public SSActionButtonType SS_ButtonType;
    // One sprite per button type, in the enum's order
    public Sprite[] SS_ButtonSprites;

    public void SetButtonType(SSActionButtonType type)
    {
        SS_ButtonType = type;
        // The sprite is chosen by the enum's int value, so the array needs three sprites in the
        // order Play, Buy, Disabled.
        GetComponent<Image>().sprite = SS_ButtonSprites[(int)type];

        // The currency image is shown only in the Buy state.
        SingletonGO<SSManager>.Instance.CheckCurrencyImage(type == SSActionButtonType.Buy);
        SingletonGO<SSManager>.Instance.CheckDescriptionImage();
    }

    // A tap on the button or on the centred skin
    public void Action()
    {
        SSManager manager = SingletonGO<SSManager>.Instance;
        SSSkin.SSSkinInfo info = manager.skinsArr[manager.SS_CurrentSkinIndex].skinInfo;

        // Disabled matches no case, so a tap does nothing.
        switch (SS_ButtonType)
        {
            case SSActionButtonType.Play:
                if (info.skinType == SSSkin.SSSkinType.RandomGameItem)
                    PlayRandom();
                else
                    Play();
                break;

            case SSActionButtonType.Buy:
                // IAP skins go to PurchaseIAP. Game items unlock when the balance covers the
                // price. Achievement items unlock when the condition check, passed -1, returns
                // true. Everything else goes to CantUnlock.
                if (info.skinType == SSSkin.SSSkinType.IAPItem)
                    PurchaseIAP();
                else if ((info.skinType == SSSkin.SSSkinType.GameItem && manager.GetMyCurrency() >= info.currency.value)
                    || (info.skinType == SSSkin.SSSkinType.AchievementItem && CheckAchievementCondition(-1)))
                    Unlock();
                else
                    CantUnlock();
                break;
        }
    }

    public virtual void Play()
    {
        SingletonGO<SSManager>.Instance.SetActiveSkinIndex();
    }

    public virtual void PlayRandom()
    {
        SingletonGO<SSManager>.Instance.SetActiveSkinIndex(SingletonGO<SSManager>.Instance.PlayRandomSkin());
    }

    public virtual void CantUnlock()
    {
    }

    public virtual void Unlock()
    {
        SSManager manager = SingletonGO<SSManager>.Instance;

        // Only game items are paid for with currency. The price is passed to UpdateMyCurrency, and
        // achievement unlocks skip this step.
        if (manager.skinsArr[manager.SS_CurrentSkinIndex].skinInfo.skinType == SSSkin.SSSkinType.GameItem)
            manager.UpdateMyCurrency(manager.skinsArr[manager.SS_CurrentSkinIndex].skinInfo.currency.value);

        manager.UnlockSkin();
        manager.PlayParticleSystem();
        manager.SetSkinInformation(true);
    }

    public virtual void PurchaseIAP()
    {
    }

    public virtual bool CheckAchievementCondition(int skinIndex = -1)
    {
        // With this base version no achievement is ever met, so achievement skins stay locked
        // unless a subclass overrides it.
        return false;
    }
}
