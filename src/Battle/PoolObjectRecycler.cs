/*
 * Despawns a pooled object Duration seconds after it is spawned, using a UniRx timer. When the
 * object is disabled, it cancels any pending timer and despawns the object if it is still spawned.
 */
using System;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map.GameFramework.Pool;
using UniRx;
using UnityEngine;

namespace RensaNix.SyreTia.Battle {
    public class PoolObjectRecycler : MonoBehaviour {
        public float Duration;

        private IDisposable _subscriber;
        private PoolManager _poolManager;

        private void Start() {
            _poolManager = GameManagerEntry.GetManager<PoolManager>();
        }

        private void OnSpawned() {
            // A Duration of zero or less starts no timer, so the object is returned only through
            // the disable path.
            if (Duration > 0) {
                _subscriber = Observable.Timer(TimeSpan.FromSeconds(Duration)).Subscribe(_ => {
                    // The field is cleared before despawning, so a later OnDisable does not
                    // dispose a timer that has already fired.
                    _subscriber = null;
                    _poolManager.Despawn(transform);
                });
            }
        }

        private void OnDisable() {
            if (_subscriber != null) {
                _subscriber.Dispose();
                _subscriber = null;
            }

            if (!_poolManager) {
                return;
            }

            if (_poolManager.IsSpawned(transform)) {
                _poolManager.Despawn(transform);
            }
        }
    }
}
