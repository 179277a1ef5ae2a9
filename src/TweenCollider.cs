/*
 * On a collision it starts the target tween, or restarts it once it has completed, then ignores
 * further collisions until the tween's time plus 0.1 seconds has passed.
 */
using UnityEngine;

public class TweenCollider : MonoBehaviour {
    public Tween tweenTarget = null;

    bool isTween = false;

    public void OnCollisionEnter(Collision col)
    {
        if (!isTween && tweenTarget != null)
        {
            if (!tweenTarget.IsComplete())
            {
                tweenTarget.TweenStart();
            }
            else
            {
                tweenTarget.Reset();
            }
            isTween = true;
            Invoke("TweenCancel", tweenTarget.time + 0.1f);
        }
    }

    public void TweenCancel()
    {
        isTween = false;
    }
}
