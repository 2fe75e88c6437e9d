/*
 * Runs a timed love effect: Open shows the info window and starts a coroutine that fires
 * OnLoveEffectMiddle halfway through MakeLoveTime, then hides the window and fires
 * OnLoveEffectFinished, skipping any callback left null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

namespace Velnotia
{
    public class MakeLoveUIController : AbstractUIConroller 
    {
        public static MakeLoveUIController Instance;
        public Action OnLoveEffectFinished;
        public Action OnLoveEffectMiddle;

        private const float MakeLoveTime = 5f;

        private void Awake()
        {
            Instance = this;
        }

        public override void Open()
        {
            SetInfoWindow(true);
            StartCoroutine(showFadeInOut(MakeLoveTime));
        }
        private IEnumerator showFadeInOut(float time)
        {
            // With MakeLoveTime at 5, each half waits 2.5 seconds of scaled game time.
            yield return new WaitForSeconds(time / 2);
            
            if (OnLoveEffectMiddle != null)
            {
                OnLoveEffectMiddle();
            }
            yield return new WaitForSeconds(time / 2);
            SetInfoWindow(false);

            if (OnLoveEffectFinished != null)
            {
                OnLoveEffectFinished();
            }
        }
    }
}
