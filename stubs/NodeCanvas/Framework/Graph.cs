// Stand-in for NodeCanvas's graphs and graph owners (NodeCanvas.Framework), written from the game's use: a graph
// asset (an FSM or a behaviour tree, read from its JSON by Resources.Load; format: Stubs.GraphJson) is run by a
// GraphOwner component, which makes its own copy of it, starts, pauses and stops it, updates it each frame from its
// Update, passes it events, and keeps its variables on the Blackboard component of the same object (added if
// missing). The asset is set with `graph` (any owner) or `behaviour` (FSMOwner, BehaviourTreeOwner), e.g.
// owner.graph = Resources.Load<FSM>("Procedure/Main"); setting it stops and drops the copy of the old one. As the
// game's owners are set up, nothing starts or stops by itself on enable or disable: the game calls
// StartBehaviour; destroying the owner stops its graph.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs;
using UnityEngine;

namespace NodeCanvas.Framework
{
    public abstract class Graph : ScriptableObject, IJsonAsset
    {
        // The source, from which each owner makes its own copy.
        [SerializeField] private string _json;
        [NonSerialized] internal readonly List<Task> tasks = new List<Task>();
        [NonSerialized] internal readonly List<GraphCheck> checks = new List<GraphCheck>();
        [NonSerialized] internal readonly List<DeclaredVariable> variables = new List<DeclaredVariable>();

        internal bool isRunning { get; private set; }

        internal bool isPaused { get; private set; }

        void IJsonAsset.ReadJson(string json)
        {
            _json = json;
            if (!string.IsNullOrWhiteSpace(json))
            {
                Load(JObject.Parse(json));
            }
        }

        internal void Load(JObject json)
        {
            _json = json.ToString(Formatting.None);
            try
            {
                Read(json);
            }
            catch (JsonException e)
            {
                throw new JsonException($"{GetType().Name} '{name}': {e.Message}", e);
            }
        }

        /// <summary>Builds the graph (its nodes and their tasks) from its JSON; see Stubs.GraphJson.</summary>
        internal abstract void Read(JObject json);

        /// <summary>A new graph of the same type read from the same JSON, with tasks of its own.</summary>
        internal Graph Copy()
        {
            var copy = (Graph) CreateInstance(GetType());
            copy.name = name;
            if (!string.IsNullOrWhiteSpace(_json))
            {
                copy.Load(JObject.Parse(_json));
            }
            return copy;
        }

        internal virtual void Bind(GraphOwner owner, Graph root)
        {
            foreach (Task task in tasks)
            {
                task.Bind(owner, root);
            }
            foreach (GraphCheck check in checks)
            {
                check.Bind(owner);
            }
        }

        internal virtual void DeclareVariables(Blackboard blackboard)
        {
            foreach (DeclaredVariable variable in variables)
            {
                blackboard.Declare(variable.name, variable.type, variable.InitialValue());
            }
        }

        internal void StartGraph()
        {
            if (isRunning)
            {
                return;
            }
            isRunning = true;
            isPaused = false;
            OnGraphStarted();
        }

        internal void StopGraph()
        {
            if (!isRunning && !isPaused)
            {
                return;
            }
            isRunning = false;
            isPaused = false;
            OnGraphStopped();
        }

        internal void PauseGraph()
        {
            if (isRunning)
            {
                isRunning = false;
                isPaused = true;
            }
        }

        internal void ResumeGraph()
        {
            if (isPaused)
            {
                isPaused = false;
                isRunning = true;
            }
        }

        internal abstract void OnGraphStarted();

        internal abstract void OnGraphStopped();

        /// <summary>One frame of the running graph.</summary>
        internal abstract void UpdateGraph();

        internal virtual void SendEvent(string eventName)
        {
        }
    }

    public abstract class GraphOwner : MonoBehaviour
    {
        [NonSerialized] private Graph _instance;
        [NonSerialized] private Graph _declaredFrom;
        [NonSerialized] private Blackboard _blackboard;

        /// <summary>The graph asset this owner runs (set it before StartBehaviour).</summary>
        public abstract Graph graph { get; set; }

        public IBlackboard blackboard
        {
            get { return blackboardComponent; }
        }

        /// <summary>True while the graph runs; false when stopped or paused.</summary>
        public bool isRunning
        {
            get { return _instance != null && _instance.isRunning; }
        }

        /// <summary>The running copy of the graph.</summary>
        internal Graph instance
        {
            get { return _instance; }
        }

        /// <summary>The Blackboard of this object (added if missing), holding the graph's declared variables.</summary>
        internal Blackboard blackboardComponent
        {
            get
            {
                if (_blackboard == null)
                {
                    _blackboard = GetComponent<Blackboard>();
                    if (_blackboard == null)
                    {
                        _blackboard = gameObject.AddComponent<Blackboard>();
                    }
                }
                Graph source = graph;
                if (source != null && !ReferenceEquals(source, _declaredFrom))
                {
                    _declaredFrom = source;
                    source.DeclareVariables(_blackboard);
                }
                return _blackboard;
            }
        }

        /// <summary>Starts the graph from its start, or resumes it if paused.</summary>
        public void StartBehaviour()
        {
            if (_instance != null && _instance.isRunning)
            {
                return;
            }
            if (_instance != null && _instance.isPaused)
            {
                _instance.ResumeGraph();
                return;
            }
            if (_instance == null)
            {
                Graph source = graph;
                if (source == null)
                {
                    Debug.LogWarning($"{GetType().Name} on '{name}' has no graph to start");
                    return;
                }
                _ = blackboardComponent;
                _instance = source.Copy();
                _instance.Bind(this, _instance);
            }
            _instance.StartGraph();
        }

        /// <summary>Stops the graph: running actions are stopped (OnStop), and the next start begins anew.</summary>
        public void StopBehaviour()
        {
            if (_instance != null)
            {
                _instance.StopGraph();
            }
        }

        /// <summary>Pauses the graph where it is: no updates or events until StartBehaviour resumes it.</summary>
        public void PauseBehaviour()
        {
            if (_instance != null)
            {
                _instance.PauseGraph();
            }
        }

        /// <summary>Sends an event to the running graph (an FSM takes its transitions on it).</summary>
        public void SendEvent(string eventName)
        {
            if (_instance != null)
            {
                _instance.SendEvent(eventName);
            }
        }

        /// <summary>A new graph asset: the copy of the old one is stopped and dropped, the new one's variables
        /// declared.</summary>
        internal void OnGraphAssigned()
        {
            if (_instance != null)
            {
                Graph old = _instance;
                _instance = null;
                old.StopGraph();
            }
            if (graph != null)
            {
                _ = blackboardComponent;
            }
        }

        private void Update()
        {
            if (_instance != null && _instance.isRunning)
            {
                _instance.UpdateGraph();
            }
        }

        private void OnDestroy()
        {
            StopBehaviour();
        }
    }

    public abstract class GraphOwner<T> : GraphOwner where T : Graph
    {
        [SerializeField] private T _graph;

        public T behaviour
        {
            get { return _graph; }
            set
            {
                _graph = value;
                OnGraphAssigned();
            }
        }

        public override Graph graph
        {
            get { return _graph; }
            set
            {
                if (!ReferenceEquals(value, null) && !(value is T))
                {
                    throw new ArgumentException($"{GetType().Name} runs a {typeof(T).Name}, not a {value.GetType().Name}");
                }
                behaviour = (T) value;
            }
        }
    }
}
