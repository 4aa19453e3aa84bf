using UnityEngine;
using DG.Tweening;

/// <summary>
/// Makes its object pulse without end, scaling it to 1.1 times its size and back over 0.6 seconds
/// each way, starting in Start.
/// </summary>
public class BreathingButton : MonoBehaviour
{
	Tweener tBreath;

	void Start()
	{
		DoBreathe();
	}
	public void DoBreathe()
	{
		// Any running pulse is killed first so two loops never stack. The target is taken from the
		// current scale, so a restart mid-pulse grows from that size.
		KillBreath();
		tBreath = transform.DOScale(transform.localScale * 1.1f, 0.6f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
	}
	public void KillBreath()
	{
		if(tBreath != null)
		{
			tBreath.Kill(false);
			tBreath = null;
		}
	}
}
