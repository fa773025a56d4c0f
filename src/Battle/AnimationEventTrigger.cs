/*
 * Relays calls to FireFirstEvent or FireSecondEvent to whichever Action is assigned to the
 * matching field. An unassigned listener is skipped without error.
 */
using System;
using UnityEngine;

namespace RensaNix.SyreTia.Battle
{
    public class AnimationEventTrigger : MonoBehaviour
    {
        public Action FirstEventListener;
        public Action SecondEventListener;

        public void FireFirstEvent()
        {
            FirstEventListener?.Invoke();
        }

        public void FireSecondEvent()
        {
            SecondEventListener?.Invoke();
        }
    }
}
