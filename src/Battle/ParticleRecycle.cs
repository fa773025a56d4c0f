/*
 * Returns a pooled particle effect to the PoolManager once its child particle system, sub-emitters
 * included, is no longer alive.
 */
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using UnityEngine;

namespace RensaNix.SyreTia.Battle {
    public class ParticleRecycle : MonoBehaviour {
        private ParticleSystem _particle;
        private PoolManager _poolManager;

        private void Awake() {
            _particle = GetComponentInChildren<ParticleSystem>();
        }

        private void Start() {
            _poolManager = GameManagerEntry.GetManager<PoolManager>();
        }

        private void Update() {
            if (!_particle.IsAlive(true)) {
                _poolManager.Despawn(transform);
            }
        }

        private void OnDisable() {
            // The pool manager is looked up in Start, so a disable that happens before Start has
            // run finds it unset and skips despawning.
            if (!_poolManager) {
                return;
            }

            if (_poolManager.IsSpawned(transform)) {
                _poolManager.Despawn(transform);
            }
        }
    }
}
