/*
 * Invokes the inspector-assigned Callback whenever the attached particle system reports a
 * collision with any GameObject.
 */
using UnityEngine;
using UnityEngine.Events;

namespace RensaNix.SyreTia.Map.Battle.Particle
{
    public class ParticleCollisionTrigger : MonoBehaviour
    {
        public UnityEvent Callback;
        
        private void OnParticleCollision(GameObject other)
        {
            if (Callback == null) return;
            
            Callback.Invoke();
        }
    }
}
