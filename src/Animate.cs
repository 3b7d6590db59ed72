/*
 * Static helpers that animate UI panels with LeanTween value tweens, whose update callback calls a
 * private setter to write alpha or scale. The compound in and out methods cancel any tweens on the
 * group's object and raise the instigator's animating flag. They then chain per-axis scale tweens
 * and clear the flag when the fade finishes; the out path also runs the callback and deactivates
 * the object. The single-purpose methods return the LTDescr so callers can chain further settings.
 */
using UnityEngine;

public class Animate {

    const float DEFAULT_SPEED = 0.25f;
    const float DEFAULT_SPEED_BOUNCE = 0.2f;
    const LeanTweenType DEFAULT_EASE = LeanTweenType.easeInOutQuad;
    const LeanTweenType DEFAULT_EASE_BOUNCE = LeanTweenType.linear;

    #region Compound Animations
    /// <summary>
    /// The fade lasts speed*3 so it outlasts the scale chain. At the default 0.25, X takes 0.25,
    /// then Y waits 0.2 and takes 0.25, ending at 0.7, while the fade ends at 0.75, so animating
    /// clears only after both axes are done.
    /// </summary>
    public static void FadeAndScaleIn(CanvasGroup group, Transform rect, IAnimatable instigator, float speed = DEFAULT_SPEED) {
        LeanTween.cancel(group.gameObject);
        instigator.animating = true;

        group.alpha = 0;
        rect.localScale = new Vector3(0.1f, 0.1f, 1.0f);

        LeanTween.value(group.gameObject, (scale) => ScaleX(rect, scale), rect.localScale.x, 1, speed).setEase(DEFAULT_EASE).setOnComplete(()=> {
            LeanTween.value(group.gameObject, (scale) => ScaleY(rect, scale), rect.localScale.y, 1, speed).setEase(DEFAULT_EASE).setDelay(DEFAULT_SPEED_BOUNCE);
        });
        FadeIn(group, speed * 3).setOnComplete(()=>{
            instigator.animating = false;
        });

        group.gameObject.SetActive(true);
    }

    /// <summary>
    /// Y shrinks first, then X, 0.25 each by default. The fade runs speed*2 = 0.5, so it ends
    /// together with the X tween, and only then are the callback run and the object hidden.
    /// </summary>
    public static void FadeAndScaleOut(CanvasGroup group, Transform rect, IAnimatable instigator, System.Action Callback = null, float speed = DEFAULT_SPEED) {
        LeanTween.cancel(group.gameObject);
        instigator.animating = true;

        if(Callback == null) Callback = ()=>{};

        LeanTween.value(group.gameObject, (scale) => ScaleY(rect, scale), rect.localScale.y, 0.1f, speed).setEase(DEFAULT_EASE).setOnComplete(()=> {
            LeanTween.value(group.gameObject, (scale) => ScaleX(rect, scale), rect.localScale.x, 0.1f, speed).setEase(DEFAULT_EASE);
        });
        FadeOut(group, speed * 2, 0).setOnComplete(()=>{
            instigator.animating = false;
            Callback();
            group.gameObject.SetActive(false);
        });
    }

    public static LTDescr ScaleIn(Transform rect, float speed = DEFAULT_SPEED) {
        return LeanTween.value(rect.gameObject, (scale)=>ScaleTo(rect, scale), 0.1f, 1, speed).setEase(DEFAULT_EASE);
    }

    public static LTDescr ScaleOut(Transform rect, float speed = DEFAULT_SPEED) {
        return LeanTween.value(rect.gameObject, (scale) => ScaleTo(rect, scale), 1, 0.1f, speed).setEase(DEFAULT_EASE);
    }

    public static LTDescr FadeIn(CanvasGroup group, float speed = DEFAULT_SPEED, float targetAlpha = 1.0f) {
        return LeanTween.value(group.gameObject, (alpha)=>FadeTo(group, alpha), 0, targetAlpha, speed).setEase(DEFAULT_EASE);
    }

	public static LTDescr FadeOut(CanvasGroup group, float speed = DEFAULT_SPEED, float targetAlpha = 0) {
        return LeanTween.value(group.gameObject, (alpha) => FadeTo(group, alpha), 1, targetAlpha, speed).setEase(DEFAULT_EASE);
	}

    public static LTDescr Bounce(Transform rect, float speed = DEFAULT_SPEED_BOUNCE) {
        // Ping-pongs once, from 1 to 1.25 and back, with a linear ease.
        return LeanTween.value(rect.gameObject, (bounce) => ScaleTo(rect, bounce), 1.0f, 1.25f, speed).setEase(DEFAULT_EASE_BOUNCE).setLoopPingPong(1);
    }
    #endregion

    #region Animate To
    static void FadeTo(CanvasGroup group, float targetAlpha) {
        group.alpha = targetAlpha;
    }

    static void ScaleTo(Transform rect, float targetScale) {
        rect.localScale = new Vector3(targetScale, targetScale, targetScale);
    }

    static void ScaleX(Transform rect, float targetX) {
        rect.localScale = new Vector3(targetX, rect.transform.localScale.y, rect.transform.localScale.z);
    }

    static void ScaleY(Transform rect, float targetY) {
        rect.localScale = new Vector3(rect.transform.localScale.x, targetY, rect.transform.localScale.z);
    }
    #endregion

}
