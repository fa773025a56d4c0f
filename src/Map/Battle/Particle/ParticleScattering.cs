/*
 * Steers each particle of the attached system along a curve, from where it first appears to a
 * random point near TargetTrans, overriding the system's own motion. Every Update reads both
 * custom data channels, stamps new particles with a target and an id, builds one RandomCurve per
 * id, moves particles along it by eased lifetime, then writes the particles and channels back.
 * Custom1 holds the target in xyz and the id in w; Custom2.x flags that the dead event has fired.
 * Nothing moves unless TargetTrans is set and the system is playing.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace RensaNix.SyreTia.Map.Battle.Particle
{
    public class ParticleScattering : MonoBehaviour
    {
        public float Amplitude;
        public float Radius;
        public Ease EaseType;
        public float MoveTimePercent;
        public float DeltaZ;

        public UnityEvent ParticleBornListener;
        public UnityEvent ParticleDeadListener;

        private ParticleSystem _particleSystem;
        private ParticleSystem.Particle[] _particles;

        private List<Vector4> _customData1 = new List<Vector4>();
        private List<Vector4> _customData2 = new List<Vector4>();

        private Dictionary<int, RandomCurve> _curves = new Dictionary<int, RandomCurve>();
        public Transform TargetTrans { get; set; }

        /// <summary>
        /// Ids start at 1, so a w of 0 in Custom1 marks a particle that has not been stamped yet.
        /// </summary>
        private int _uniqueId = 1;

        private void Awake()
        {
            _particleSystem = GetComponent<ParticleSystem>();
            _particles = new ParticleSystem.Particle[_particleSystem.main.maxParticles];
        }

        private void OnEnable()
        {
            // Resetting here lets ids restart without matching curves left from a previous
            // activation.
            _uniqueId = 1;
            _curves.Clear();
        }

        private void Update()
        {
            if (_particleSystem && TargetTrans && _particleSystem.isPlaying)
            {
                _particleSystem.GetCustomParticleData(_customData1, ParticleSystemCustomData.Custom1);
                _particleSystem.GetCustomParticleData(_customData2, ParticleSystemCustomData.Custom2);

                // 发射时
                for (int i = 0; i < _customData1.Count; i++)
                {
                    var ch1 = _customData1[i];

                    // 生成时记录目标位置
                    if (ch1.w == 0)
                    {
                        ParticleBornListener?.Invoke();

                        var targetPosition = Random.insideUnitSphere * Radius + TargetTrans.position + new Vector3(0, 0, DeltaZ);
                        _customData1[i] = new Vector4(targetPosition.x, targetPosition.y, targetPosition.z, _uniqueId);
                        _customData2[i] = new Vector4(0, 0, 0, _uniqueId);

                        _uniqueId++;
                    }
                }

                var aliveCount = _particleSystem.GetParticles(_particles);
                for (int i = 0; i < aliveCount; i++)
                {
                    // Particle i and custom data entry i are treated as the same particle.
                    Vector4 userChannel1 = _customData1[i];
                    int uniqueId = (int) userChannel1.w;
                    Vector3 targetPosition = (Vector3) _customData1[i];

                    // 没有创建曲线
                    if (!_curves.ContainsKey(uniqueId))
                    {
                        // The curve starts at the particle's position on the first frame it is
                        // seen, so later frames follow a fixed path.
                        _curves.Add(uniqueId, RandomCurve.CreateCurve(_particles[i].position, targetPosition, Amplitude));   
                    }

                    if (_particles[i].remainingLifetime <= 0.1)
                    {
                        // Custom2.x changes from 0 to 1 only once, so ParticleDeadListener fires a
                        // single time per particle during its last 0.1 seconds.
                        if (_customData2[i].x == 0)
                        {
                            var customData2 = _customData2[i];
                            customData2.x = 1;
                            _customData2[i] = customData2;
                            ParticleDeadListener?.Invoke();
                        }
                    }
                    
                    // 生命周期占比
                    var denominator = 1 - _particles[i].remainingLifetime / _particles[i].startLifetime;
                    // 位移时间占比
                    {
                        // The lifetime fraction is divided by MoveTimePercent and clamped: with
                        // 0.5, fraction 0.3 gives 0.6 and fraction 0.6 gives 1, so the particle
                        // reaches its target at half its life and stays there.
                        denominator = DOVirtual.EasedValue(0, 1 / MoveTimePercent, denominator, Ease.Linear);
                        denominator = Mathf.Clamp(denominator, 0, 1);
                        denominator = DOVirtual.EasedValue(0, 1, denominator, EaseType);
                    }
                    
                    _particles[i].position = _curves[uniqueId].GetPoint(denominator);
                }

                _particleSystem.SetParticles(_particles, aliveCount);
                _particleSystem.SetCustomParticleData(_customData1, ParticleSystemCustomData.Custom1);
                _particleSystem.SetCustomParticleData(_customData2, ParticleSystemCustomData.Custom2);
            }
        }
    }
}
