using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Telranex
{
    // A HUD bar: the main fill shows the value, the anim (background) fill shows where it is going or coming from.
    public class UI_Bar : MonoBehaviour, IInitializableUI
    {
        public Image mainFillImage;
        public Image animFillImage;
        public Animation alarmAnimation;

        /// <summary>
        /// Only one smoothing runs at a time; every setter stops the previous one so two coroutines
        /// never write the same fill.
        /// </summary>
        Coroutine barSmoother;

        public bool IsEnable
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        public void InitializeUI()
        {
            if (alarmAnimation == null)
            {
                // Passing true also finds an Animation on an inactive child.
                alarmAnimation = GetComponentInChildren<Animation>(true);
            }
            if (animFillImage != null)
            {
                // Both fills start level, so no stale gap shows before the first update.
                animFillImage.fillAmount = mainFillImage.fillAmount;
            }
        }

        public void SetValueInstant(float value)
        {
            StopSmoother();
            mainFillImage.fillAmount = value;
            if (animFillImage != null)
            {
                animFillImage.fillAmount = value;
            }
        }

        // The main fill moves to endValue over the seconds, the anim fill along with it.
        public void SetValueSlowly(float endValue, Action<object> callback, object arg, float seconds)
        {
            StopSmoother();
            StartSmoother(mainFillImage, animFillImage, endValue, callback, arg, seconds);
        }

        // Growing: the anim fill jumps to endValue and the main fill follows.
        // Shrinking: the main fill jumps to endValue and the anim fill follows it down.
        public void SetValueSlowlyBackground(float endValue, Action<object> callback, object arg, float seconds)
        {
            StopSmoother();
            // When growing, the anim fill is not passed as follower, so it stays at endValue as a
            // marker while the main fill catches up.
            if (endValue >= mainFillImage.fillAmount)
            {
                animFillImage.fillAmount = endValue;
                StartSmoother(mainFillImage, null, endValue, callback, arg, seconds);
            }
            else
            {
                // The old value is copied before the main fill jumps, so the anim fill shrinks
                // from where the bar was.
                animFillImage.fillAmount = mainFillImage.fillAmount;
                mainFillImage.fillAmount = endValue;
                StartSmoother(animFillImage, null, endValue, callback, arg, seconds);
            }
        }

        public void UpdateAlarmAnimation(float value, float border)
        {
            if (alarmAnimation == null)
            {
                return;
            }

            if (value <= border)
            {
                if (!alarmAnimation.isPlaying)
                {
                    alarmAnimation.Play();
                }
            }
            else
            {
                // Stop alone leaves animated properties at their current frame; sampling frame 0
                // first returns the object to the clip's start pose.
                if (alarmAnimation.clip != null)
                {
                    alarmAnimation.clip.SampleAnimation(alarmAnimation.gameObject, 0);
                }
                alarmAnimation.Stop();
            }
        }

        void StartSmoother(Image fill, Image follower, float endValue, Action<object> callback, object arg, float seconds)
        {
            // Coroutines cannot run on an inactive object, and zero or negative seconds would
            // divide by zero in the lerp, so both cases finish at once and call back
            // synchronously.
            if (gameObject.activeInHierarchy && seconds > 0)
            {
                barSmoother = StartCoroutine(BarSmoother(fill, follower, endValue, callback, arg, seconds));
                return;
            }

            fill.fillAmount = endValue;
            if (follower != null)
            {
                follower.fillAmount = endValue;
            }
            if (callback != null)
            {
                callback(arg);
            }
        }

        void StopSmoother()
        {
            if (barSmoother != null)
            {
                StopCoroutine(barSmoother);
                barSmoother = null;
            }
        }

        IEnumerator BarSmoother(Image fill, Image follower, float endValue, Action<object> callback, object arg, float seconds)
        {
            float startValue = fill.fillAmount;
            float time = 0;
            // Time advances after the yield, so the first frame shows startValue and the loop ends
            // before t reaches 1, hence the final assignment. With 0.5 s from 1 to 0.4, the fill
            // is 0.7 at 0.25 s. Time.deltaTime is scaled, so a time scale of 0 holds the bar.
            while (time < seconds)
            {
                fill.fillAmount = Mathf.Lerp(startValue, endValue, time / seconds);
                if (follower != null)
                {
                    follower.fillAmount = fill.fillAmount;
                }
                yield return null;
                time += Time.deltaTime;
            }

            fill.fillAmount = endValue;
            if (follower != null)
            {
                follower.fillAmount = endValue;
            }

            // Cleared before the callback so a smoothing started inside it keeps its handle.
            barSmoother = null;
            if (callback != null)
            {
                callback(arg);
            }
        }
    }
}
