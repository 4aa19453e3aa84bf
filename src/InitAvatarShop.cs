using UnityEngine;
using UnityEngine.UI;
using QUADETRA.QUADETRAUtils;

/* This class is used to instantiate all the avatars of the shop and enable it for displaying in the menu. */
public class InitAvatarShop : MonoBehaviour
{
    /// <summary>
    /// The skin store is set up before unlocks are checked and before the store is shown.
    /// </summary>
    void Start()
    {
        SingletonGO<SSManager>.Instance.InitSkinStore();     //Instantiates the avatars of the shop.

        //Obtain the reference to the action button and the diamond score label.
        SSCustomActionButton actionButton = GameObject.FindGameObjectWithTag("ActionButton").GetComponent<SSCustomActionButton>();
        Text diamondScoreText = GameObject.FindGameObjectWithTag("DiamondScore").GetComponent<Text>();
        SingletonGO<SSManager>.Instance.SS_ActionButton = actionButton;
        diamondScoreText.text = QUADETRA.QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetInt("Diamond", 0).ToString();

        SSCharacterUnlock.instance.CheckIfCharactersReadyToUnlock();

        SingletonGO<SSManager>.Instance.ActivateSkinStore();

        //Set the size of the shop holder.
        GameObject.FindGameObjectWithTag("ShopHolder").transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
    }
}
