/*
 * Shows a floating "+score" label by writing the child Text and firing the FloatScore animation
 * trigger; FlushFloater hands the object to the Recycle extension.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FloaterScript : MonoBehaviour {

    public void SetFloaterScore(int floaterScore)
    {
        GetComponentInChildren<Text>().text = "+" + floaterScore;
        GetComponent<Animator>().SetTrigger("FloatScore");
    }

    public void FlushFloater()
    {
        gameObject.Recycle();
    }
}
