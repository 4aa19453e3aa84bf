using UnityEngine;
using DG.Tweening;

public class ElasticButton : MonoBehaviour
{
	public bool DoBreath = true;
	Tweener tBreath;

	void Update()
	{
		// The loop starts from the scale the button has when breathing is turned on.
		if(DoBreath && tBreath == null)
		{
			tBreath = transform.DOScale(transform.localScale * 1.08f, 0.6f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
		}
		else if(!DoBreath && tBreath != null)
		{
			tBreath.Kill(false);
			tBreath = null;
		}
	}
}
