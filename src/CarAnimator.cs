using UnityEngine;

public class CarAnimator : MonoBehaviour
{
	[SerializeField] Animator animator;

	void Start()
	{
		LUAScript.instance.RegisterMethod("OpenWings", (float time) =>
		{
			if(animator == null)
				return;

			animator.Play("Open Wings");
			// Play starts the state at the next update; updating now makes the state info its own.
			animator.Update(0);
			AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
			// Scales playback so the clip lasts the requested time: a 2 s clip with time 0.5 gives
			// speed 4.
			float speed = stateInfo.length / time;
			animator.speed = speed;
		});
	}
}
