// Stand-in for NodeCanvas's tasks (NodeCanvas.Framework), written from the game's use: action tasks run by FSM
// states and behaviour tree nodes (OnInit once, OnExecute on start, OnUpdate each frame, OnStop on leaving,
// EndAction), condition tasks checked by transitions and condition nodes (OnInit, OnCheck), and what a task reaches
// through its owner: agent, blackboard, SendEvent, StartCoroutine.
using System;
using System.Collections;
using UnityEngine;

namespace NodeCanvas.Framework
{
    internal enum Status
    {
        Failure = 0,
        Success = 1,
        Running = 2,
        Resting = 3,
    }

    public abstract class Task
    {
        private GraphOwner _owner;
        private Graph _rootGraph;
        private Component _agent;
        private bool _initDone;
        private string _initError;

        /// <summary>The agent: for a task of an agent type, the owner's component of that type; else the owner.</summary>
        public Component agent
        {
            get { return _agent != null ? _agent : _owner; }
        }

        public IBlackboard ownerBlackboard
        {
            get { return _owner != null ? _owner.blackboard : null; }
        }

        /// <summary>The text the graph editor shows for the task.</summary>
        protected virtual string info
        {
            get { return GetType().Name; }
        }

        /// <summary>Called once, before the task first runs: a string returned is an init error and the task fails.</summary>
        protected virtual string OnInit()
        {
            return null;
        }

        /// <summary>Sends an event to the graph that runs this task (an FSM takes its transitions on it).</summary>
        protected void SendEvent(string eventName)
        {
            if (_rootGraph != null)
            {
                _rootGraph.SendEvent(eventName);
            }
        }

        /// <summary>Runs a coroutine on the owner's MonoBehaviour.</summary>
        protected Coroutine StartCoroutine(IEnumerator routine)
        {
            return _owner.StartCoroutine(routine);
        }

        internal virtual Type agentType
        {
            get { return null; }
        }

        internal void Bind(GraphOwner owner, Graph rootGraph)
        {
            _owner = owner;
            _rootGraph = rootGraph;
            BBParameters.Bind(this, owner.blackboardComponent);
        }

        /// <summary>Runs OnInit the first time; false when it (or finding the agent) failed.</summary>
        internal bool Initialize()
        {
            if (!_initDone)
            {
                _initDone = true;
                if (agentType != null)
                {
                    _agent = _owner != null ? _owner.GetComponent(agentType) : null;
                    if (_agent == null)
                    {
                        _initError = $"no agent of type {agentType.Name} on the owner";
                    }
                }
                if (_initError == null)
                {
                    _initError = OnInit();
                }
                if (_initError != null)
                {
                    Debug.LogError($"Task Init Error: {_initError} ({GetType().FullName})");
                }
            }
            return _initError == null;
        }
    }

    public abstract class ActionTask : Task
    {
        private Status _status = Status.Resting;

        public bool isRunning
        {
            get { return _status == Status.Running; }
        }

        internal Status status
        {
            get { return _status; }
        }

        /// <summary>Called when the action starts (a state is entered, a node is ticked).</summary>
        protected virtual void OnExecute()
        {
        }

        /// <summary>Called each frame while the action runs.</summary>
        protected virtual void OnUpdate()
        {
        }

        /// <summary>Called when the action ends, by EndAction or because it was interrupted.</summary>
        protected virtual void OnStop()
        {
        }

        public void EndAction()
        {
            EndAction(true);
        }

        public void EndAction(bool success)
        {
            if (_status != Status.Running)
            {
                return;
            }
            _status = success ? Status.Success : Status.Failure;
            OnStop();
        }

        /// <summary>Starts the action: init (once), then OnExecute.</summary>
        internal Status StartTask()
        {
            if (!Initialize())
            {
                _status = Status.Failure;
                return _status;
            }
            _status = Status.Running;
            OnExecute();
            return _status;
        }

        /// <summary>OnUpdate, while running.</summary>
        internal void UpdateTask()
        {
            if (_status == Status.Running)
            {
                OnUpdate();
            }
        }

        /// <summary>A behaviour tree's tick: starts a resting action, updates a running one, gives its status.</summary>
        internal Status TickTask()
        {
            if (_status == Status.Resting)
            {
                return StartTask();
            }
            UpdateTask();
            return _status;
        }

        /// <summary>Stops a running action (OnStop) and makes it ready to start again.</summary>
        internal void ResetTask()
        {
            if (_status == Status.Running)
            {
                _status = Status.Resting;
                OnStop();
            }
            _status = Status.Resting;
        }
    }

    public abstract class ActionTask<T> : ActionTask where T : class
    {
        public new T agent
        {
            get { return base.agent as T; }
        }

        internal override Type agentType
        {
            get { return typeof(T); }
        }
    }

    public abstract class ConditionTask : Task
    {
        protected virtual bool OnCheck()
        {
            return true;
        }

        /// <summary>Init (once), then OnCheck; a task that failed its init checks false.</summary>
        internal bool CheckTask()
        {
            return Initialize() && OnCheck();
        }
    }
}
