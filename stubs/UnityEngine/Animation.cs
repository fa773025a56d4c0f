// Stand-in for part of UnityEngine (Animator and ParticleSystem), written from the game's use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1,
        UnscaledTime = 2,
    }

    /// <summary>What Animator.GetCurrentAnimatorStateInfo reports for one layer.</summary>
    public struct AnimatorStateInfo
    {
        private readonly string _stateName;
        private readonly float _length;
        private readonly float _normalizedTime;

        internal AnimatorStateInfo(string stateName, float length, float normalizedTime)
        {
            _stateName = stateName;
            _length = length;
            _normalizedTime = normalizedTime;
        }

        /// <summary>State length in seconds.</summary>
        public float length => _length;

        /// <summary>Time in the state over its length: the integer part counts completed loops.</summary>
        public float normalizedTime => _normalizedTime;

        /// <summary>
        /// True for the state's name, or for a "Layer.State" path that ends with it. A layer that
        /// has played nothing matches no name.
        /// </summary>
        public bool IsName(string name)
        {
            if (string.IsNullOrEmpty(_stateName) || name == null) return false;
            if (name == _stateName) return true;
            return name.Length > _stateName.Length
                   && name.EndsWith(_stateName, StringComparison.Ordinal)
                   && name[name.Length - _stateName.Length - 1] == '.';
        }
    }

    /// <summary>
    /// A small state player. There is no controller graph and there are no clips: a state is just
    /// a name, every state lasts <see cref="PlaceholderStateLength"/> second, and every state
    /// counts as looping (normalizedTime keeps growing past 1).
    /// Time in a state is Time.time since the state started, plus the deltas passed to Update, so
    /// no engine hook is needed. It keeps running while the Animator is disabled or inactive, and
    /// updateMode and speed do not change it.
    /// A layer that has played nothing yet is in an unnamed state whose clock starts the first
    /// time that layer is asked about.
    /// </summary>
    public class Animator : Behaviour
    {
        /// <summary>The length in seconds of every state, since no clips exist here.</summary>
        public const float PlaceholderStateLength = 1f;

        private sealed class LayerState
        {
            public string StateName;
            public float StartTime;      // Time.time when the state (re)started
            public float ExtraTime;      // start offset plus the deltas passed to Update
        }

        private readonly Dictionary<int, LayerState> _layers = new Dictionary<int, LayerState>();
        private readonly Dictionary<string, int> _knownStates = new Dictionary<string, int>();

        public AnimatorUpdateMode updateMode { get; set; } = AnimatorUpdateMode.Normal;

        /// <summary>
        /// Switches the layer to <paramref name="stateName"/>. With a normalizedTime the state
        /// (re)starts at that fraction of its length; without one (negative infinity, as in Unity)
        /// a state that is already playing carries on and any other starts at 0. Layer -1 means
        /// layer 0 here.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            LayerState state = GetLayer(layer);
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (state.StateName == stateName) return;
                normalizedTime = 0f;
            }
            StartState(NormalizeLayer(layer), state, stateName, normalizedTime * PlaceholderStateLength);
        }

        /// <summary>Switches at once (no blending exists), starting fixedTimeOffset seconds into the state.</summary>
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1,
            float fixedTimeOffset = 0f)
        {
            StartState(NormalizeLayer(layer), GetLayer(layer), stateName, fixedTimeOffset);
        }

        /// <summary>
        /// Without a controller no transition waits for triggers, so the trigger is consumed at
        /// once. If this Animator has already played a state with the trigger's name, that state
        /// restarts on the layer where it last played; otherwise nothing changes.
        /// </summary>
        public void SetTrigger(string name)
        {
            if (name == null) return;
            int layer;
            if (_knownStates.TryGetValue(name, out layer))
                StartState(layer, GetLayer(layer), name, 0f);
        }

        /// <summary>Always false: switches are immediate.</summary>
        public bool IsInTransition(int layerIndex) => false;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            LayerState state = GetLayer(layerIndex);
            float elapsed = Time.time - state.StartTime + state.ExtraTime;
            if (elapsed < 0f) elapsed = 0f;
            return new AnimatorStateInfo(state.StateName, PlaceholderStateLength, elapsed / PlaceholderStateLength);
        }

        /// <summary>Advances every layer by <paramref name="deltaTime"/> seconds on top of Time.time.</summary>
        public void Update(float deltaTime)
        {
            foreach (var state in _layers.Values)
                state.ExtraTime += deltaTime;
        }

        private static int NormalizeLayer(int layer) => layer < 0 ? 0 : layer;

        private LayerState GetLayer(int layer)
        {
            layer = NormalizeLayer(layer);
            LayerState state;
            if (!_layers.TryGetValue(layer, out state))
            {
                state = new LayerState { StateName = null, StartTime = Time.time, ExtraTime = 0f };
                _layers.Add(layer, state);
            }
            return state;
        }

        private void StartState(int layer, LayerState state, string stateName, float offsetSeconds)
        {
            state.StateName = stateName;
            state.StartTime = Time.time;
            state.ExtraTime = offsetSeconds;
            if (stateName != null) _knownStates[stateName] = layer;
        }
    }

    public enum ParticleSystemCustomData
    {
        Custom1 = 0,
        Custom2 = 1,
    }

    /// <summary>
    /// No simulation: the system holds exactly the particles given to SetParticles (none at first)
    /// and they never move or age. It plays only after Play() (there is no play-on-awake) and
    /// until Stop(); IsAlive is true while it plays or holds particles.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
        }

        [Serializable]
        public struct MinMaxCurve
        {
            private float _constant;

            public MinMaxCurve(float constant)
            {
                _constant = constant;
            }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        [Serializable]
        public struct MinMaxGradient
        {
            private Color _color;

            public MinMaxGradient(Color color)
            {
                _color = color;
            }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }

        /// <summary>A view of the system's main settings: copies write through to the system, as in Unity.</summary>
        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            /// <summary>Seconds one emission cycle lasts; 5 by default.</summary>
            public float duration
            {
                get => _system._duration;
                set => _system._duration = value;
            }

            /// <summary>1000 by default; SetParticles keeps at most this many.</summary>
            public int maxParticles
            {
                get => _system._maxParticles;
                set => _system._maxParticles = Math.Max(0, value);
            }

            public MinMaxGradient startColor
            {
                get => _system._startColor;
                set => _system._startColor = value;
            }

            /// <summary>Start rotation in radians.</summary>
            public MinMaxCurve startRotation
            {
                get => _system._startRotation;
                set => _system._startRotation = value;
            }
        }

        /// <summary>A view of the system's emission settings: copies write through to the system.</summary>
        public struct EmissionModule
        {
            private readonly ParticleSystem _system;

            internal EmissionModule(ParticleSystem system)
            {
                _system = system;
            }

            /// <summary>Particles per second; 10 by default.</summary>
            public MinMaxCurve rateOverTime
            {
                get => _system._rateOverTime;
                set => _system._rateOverTime = value;
            }
        }

        private float _duration = 5f;
        private int _maxParticles = 1000;
        private MinMaxGradient _startColor = new MinMaxGradient(Color.white);
        private MinMaxCurve _startRotation = new MinMaxCurve(0f);
        private MinMaxCurve _rateOverTime = new MinMaxCurve(10f);

        private bool _playing;
        private readonly List<Particle> _particles = new List<Particle>();
        private readonly List<Vector4> _custom1 = new List<Vector4>();
        private readonly List<Vector4> _custom2 = new List<Vector4>();

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);

        public bool isPlaying => _playing;

        /// <summary>True while playing or holding particles; with children, true if any system below is.</summary>
        public bool IsAlive(bool withChildren = true)
        {
            foreach (var system in Systems(withChildren))
            {
                if (system._playing || system._particles.Count > 0) return true;
            }
            return false;
        }

        /// <summary>Copies the held particles into the array, as many as fit; returns how many.</summary>
        public int GetParticles(Particle[] particles)
        {
            if (particles == null) throw new ArgumentNullException(nameof(particles));
            int count = Math.Min(particles.Length, _particles.Count);
            for (int i = 0; i < count; i++) particles[i] = _particles[i];
            return count;
        }

        /// <summary>
        /// Replaces the held particles with the first <paramref name="size"/> of the array (all of
        /// it when size is negative), at most maxParticles. Custom data stays with the same
        /// indices; new particles get zeros.
        /// </summary>
        public void SetParticles(Particle[] particles, int size = -1)
        {
            if (particles == null) throw new ArgumentNullException(nameof(particles));
            int count = size < 0 ? particles.Length : Math.Min(size, particles.Length);
            count = Math.Min(count, _maxParticles);
            _particles.Clear();
            for (int i = 0; i < count; i++) _particles.Add(particles[i]);
            ResizeCustomData(count);
        }

        /// <summary>Fills the list with one entry per held particle; returns the count.</summary>
        public int GetCustomParticleData(List<Vector4> customData, ParticleSystemCustomData streamIndex)
        {
            if (customData == null) throw new ArgumentNullException(nameof(customData));
            customData.Clear();
            customData.AddRange(Stream(streamIndex));
            return customData.Count;
        }

        /// <summary>Stores the list's entries for the held particles, index by index; extra entries are ignored.</summary>
        public void SetCustomParticleData(List<Vector4> customData, ParticleSystemCustomData streamIndex)
        {
            if (customData == null) throw new ArgumentNullException(nameof(customData));
            List<Vector4> stream = Stream(streamIndex);
            int count = Math.Min(customData.Count, stream.Count);
            for (int i = 0; i < count; i++) stream[i] = customData[i];
        }

        private List<Vector4> Stream(ParticleSystemCustomData streamIndex)
        {
            switch (streamIndex)
            {
                case ParticleSystemCustomData.Custom1: return _custom1;
                case ParticleSystemCustomData.Custom2: return _custom2;
                default: throw new ArgumentOutOfRangeException(nameof(streamIndex));
            }
        }

        private void ResizeCustomData(int count)
        {
            foreach (var stream in new[] { _custom1, _custom2 })
            {
                if (stream.Count > count) stream.RemoveRange(count, stream.Count - count);
                while (stream.Count < count) stream.Add(default(Vector4));
            }
        }

        private IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            if (!withChildren)
            {
                yield return this;
                yield break;
            }
            // GetComponentsInChildren includes this system itself.
            bool sawSelf = false;
            foreach (var system in GetComponentsInChildren<ParticleSystem>())
            {
                if (ReferenceEquals(system, this)) sawSelf = true;
                yield return system;
            }
            if (!sawSelf) yield return this;
        }
    }
}
