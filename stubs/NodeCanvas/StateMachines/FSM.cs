// Stand-in for NodeCanvas's state machines (NodeCanvas.StateMachines), written from the game's use: an FSM asset
// of states whose action tasks run side by side, with transitions on events that tasks or game code send, on
// conditions, or when a state has finished (format: Stubs.GraphJson); and FSMOwner, the component that runs it
// (graph/behaviour: the FSM asset), tells the state left last (previousRootStateName), and passes events to it.
using System;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using Newtonsoft.Json.Linq;
using Stubs;
using UnityEngine;

namespace NodeCanvas.StateMachines
{
    public class FSM : Graph
    {
        private readonly List<FSMState> _states = new List<FSMState>();
        private readonly List<FSMTransition> _transitions = new List<FSMTransition>();
        private readonly Queue<string> _events = new Queue<string>();
        private FSMState _start;
        private FSMState _current;
        private FSM _root;
        // Counts state changes and stops, so that a loop over a state's actions sees when the state was left.
        private int _entry;
        // State changes under way anywhere in this FSM and its nested ones (kept on the root).
        private int _busy;
        private bool _draining;

        internal string previousStateName { get; private set; }

        /// <summary>The current state, with the current states of nested FSMs after '/'.</summary>
        internal string currentStatePath
        {
            get
            {
                if (_current == null)
                {
                    return null;
                }
                FSM nested = _current.nested;
                return nested != null && nested._current != null ? _current.name + "/" + nested.currentStatePath : _current.name;
            }
        }

        /// <summary>A dead end: the current state has finished and no transition leaves it.</summary>
        internal bool isFinished
        {
            get { return _current != null && !_current.hasExit && IsFinished(_current); }
        }

        internal override void Read(JObject json)
        {
            GraphJson.ReadVariables(json, variables);
            foreach (JObject stateJson in GraphJson.Objects(json, "states", "states"))
            {
                string stateName = stateJson.Value<string>("name");
                string where = $"state '{stateName}'";
                if (string.IsNullOrEmpty(stateName) || Find(stateName) != null)
                {
                    throw GraphJson.Error(where, "each state needs a name of its own");
                }
                var state = new FSMState(stateName);
                int index = 0;
                foreach (JObject actionJson in GraphJson.Objects(stateJson, "actions", where))
                {
                    state.actions.Add((ActionTask) GraphJson.CreateTask(actionJson, typeof(ActionTask), $"{where} action {index++}", this));
                }
                state.nested = ReadNested(stateJson["fsm"], where);
                _states.Add(state);
            }
            string start = json.Value<string>("start");
            _start = start != null ? Find(start) : _states.FirstOrDefault();
            if (start != null && _start == null)
            {
                throw GraphJson.Error("start", $"no state '{start}'");
            }
            int number = 0;
            foreach (JObject transitionJson in GraphJson.Objects(json, "transitions", "transitions"))
            {
                string where = $"transition {number++}";
                string from = transitionJson.Value<string>("from");
                string to = transitionJson.Value<string>("to");
                var transition = new FSMTransition
                {
                    from = from == "*" ? null : Find(from) ?? throw GraphJson.Error(where, $"no state '{from}'"),
                    to = Find(to) ?? throw GraphJson.Error(where, $"no state '{to}'"),
                    eventName = transitionJson.Value<string>("event"),
                };
                JToken condition = transitionJson["condition"];
                if (condition != null && condition.Type != JTokenType.Null)
                {
                    transition.condition = GraphJson.ReadCheck(condition, where + " condition", this);
                }
                if (transition.from != null)
                {
                    transition.from.hasExit = true;
                }
                _transitions.Add(transition);
            }
        }

        private FSM ReadNested(JToken token, string where)
        {
            switch (token)
            {
                case null:
                    return null;
                case JValue value when value.Type == JTokenType.String:
                    var asset = Resources.Load<FSM>((string) value);
                    if (asset == null)
                    {
                        throw GraphJson.Error(where, $"no FSM at Resources/{value}");
                    }
                    return (FSM) asset.Copy();
                case JObject json:
                    var nested = CreateInstance<FSM>();
                    nested.name = where;
                    nested.Load(json);
                    return nested;
            }
            throw GraphJson.Error(where, "\"fsm\" is an FSM or the Resources path of one");
        }

        private FSMState Find(string stateName)
        {
            return _states.Find(state => state.name == stateName);
        }

        internal override void Bind(GraphOwner owner, Graph root)
        {
            base.Bind(owner, root);
            _root = root as FSM ?? this;
            foreach (FSMState state in _states)
            {
                state.nested?.Bind(owner, root);
            }
        }

        internal override void DeclareVariables(Blackboard blackboard)
        {
            base.DeclareVariables(blackboard);
            foreach (FSMState state in _states)
            {
                state.nested?.DeclareVariables(blackboard);
            }
        }

        internal override void OnGraphStarted()
        {
            if (_start != null)
            {
                EnterState(_start);
            }
        }

        internal override void OnGraphStopped()
        {
            _entry++;
            _events.Clear();
            FSMState state = _current;
            _current = null;
            if (state != null)
            {
                previousStateName = state.name;
                ExitState(state);
            }
        }

        internal override void UpdateGraph()
        {
            FSMState state = _current;
            if (state == null)
            {
                return;
            }
            int entry = _entry;
            foreach (ActionTask action in state.actions)
            {
                action.UpdateTask();
                if (entry != _entry)
                {
                    return;
                }
            }
            if (TryTransitions(state, null) || entry != _entry)
            {
                return;
            }
            if (state.nested != null && state.nested.isRunning)
            {
                state.nested.UpdateGraph();
            }
        }

        internal override void SendEvent(string eventName)
        {
            if (!isRunning)
            {
                return;
            }
            if (_busy > 0)
            {
                _events.Enqueue(eventName);
                return;
            }
            HandleEvent(eventName);
        }

        private bool HandleEvent(string eventName)
        {
            FSMState state = _current;
            if (state == null)
            {
                return false;
            }
            if (TryTransitions(state, eventName))
            {
                return true;
            }
            return state.nested != null && state.nested.isRunning && state.nested.HandleEvent(eventName);
        }

        /// <summary>Takes the first transition out of the state that applies: on this event (null: none), with its
        /// condition holding, or with neither once the state has finished.</summary>
        private bool TryTransitions(FSMState state, string eventName)
        {
            foreach (FSMTransition transition in _transitions)
            {
                if (transition.from != null ? transition.from != state : transition.to == state)
                {
                    continue;
                }
                if (transition.eventName != eventName)
                {
                    continue;
                }
                if (transition.condition != null ? !transition.condition.Evaluate() : eventName == null && !IsFinished(state))
                {
                    continue;
                }
                if (_current == state)
                {
                    EnterState(transition.to);
                }
                return true;
            }
            return false;
        }

        private static bool IsFinished(FSMState state)
        {
            foreach (ActionTask action in state.actions)
            {
                if (action.status != Status.Success && action.status != Status.Failure)
                {
                    return false;
                }
            }
            return state.nested == null || state.nested.isFinished;
        }

        private void EnterState(FSMState state)
        {
            FSM root = _root ?? this;
            root._busy++;
            try
            {
                int entry = ++_entry;
                FSMState old = _current;
                _current = null;
                if (old != null)
                {
                    previousStateName = old.name;
                    ExitState(old);
                }
                if (entry != _entry || !(isRunning || isPaused))
                {
                    return;
                }
                _current = state;
                foreach (ActionTask action in state.actions)
                {
                    action.StartTask();
                    if (entry != _entry)
                    {
                        return;
                    }
                }
                state.nested?.StartGraph();
            }
            finally
            {
                root._busy--;
            }
            if (root._busy == 0)
            {
                root.DrainEvents();
            }
        }

        private static void ExitState(FSMState state)
        {
            foreach (ActionTask action in state.actions)
            {
                action.ResetTask();
            }
            state.nested?.StopGraph();
        }

        private void DrainEvents()
        {
            if (_draining)
            {
                return;
            }
            _draining = true;
            try
            {
                int handled = 0;
                while (_events.Count > 0 && _busy == 0 && isRunning)
                {
                    if (++handled > 1000)
                    {
                        Debug.LogError($"FSM '{name}': events keep coming while changing state; dropped the rest");
                        _events.Clear();
                        break;
                    }
                    HandleEvent(_events.Dequeue());
                }
            }
            finally
            {
                _draining = false;
            }
        }
    }

    internal sealed class FSMState
    {
        internal readonly string name;
        internal readonly List<ActionTask> actions = new List<ActionTask>();
        internal FSM nested;
        // Some transition leaves this state (not counting those from any state).
        internal bool hasExit;

        internal FSMState(string name)
        {
            this.name = name;
        }
    }

    internal sealed class FSMTransition
    {
        internal FSMState from;
        internal FSMState to;
        internal string eventName;
        internal GraphCheck condition;
    }

    public class FSMOwner : GraphOwner<FSM>, IDescribed
    {
        /// <summary>The name of the state of the owner's FSM that was left last (null before any).</summary>
        public string previousRootStateName
        {
            get { return (instance as FSM)?.previousStateName; }
        }

        string IDescribed.Describe()
        {
            var fsm = instance as FSM;
            if (fsm == null)
            {
                return graph != null ? graph.name + ": not started" : "no graph";
            }
            string state = fsm.isRunning ? fsm.currentStatePath : fsm.isPaused ? "paused in " + fsm.currentStatePath : "stopped";
            return fsm.name + ": " + state;
        }
    }
}
