// Stand-in for NodeCanvas's behaviour trees (NodeCanvas.BehaviourTrees), written from the game's use: a
// BehaviourTree asset (an enemy's AI, Resources/AI/<name>) of sequencer, selector, action and condition nodes
// (format: Stubs.GraphJson), ticked once a frame while running; and BehaviourTreeOwner, the component that runs it
// (behaviour/graph: the tree asset). The game starts it each enemy turn and waits until it is no longer running:
// an action may pause it (PauseBehaviour), and the next StartBehaviour resumes it where it was.
using System.Collections.Generic;
using NodeCanvas.Framework;
using Newtonsoft.Json.Linq;
using Stubs;

namespace NodeCanvas.BehaviourTrees
{
    public class BehaviourTree : Graph
    {
        private BTNode _root;
        private bool _repeat = true;
        // Counts stops, so that a tick under way sees that the tree was stopped.
        internal int version;

        /// <summary>
        /// This is the stub's own JSON layout: a nested root node, a repeat flag and variables. It
        /// is not the node-and-connection JSON that NodeCanvas saves graphs in.
        /// </summary>
        internal override void Read(JObject json)
        {
            GraphJson.ReadVariables(json, variables);
            _repeat = json.Value<bool?>("repeat") ?? true;
            JToken root = json["root"];
            _root = root != null && root.Type != JTokenType.Null ? ReadNode(root, "root") : null;
        }

        private BTNode ReadNode(JToken token, string where)
        {
            if (!(token is JObject json) || json.Count != 1)
            {
                throw GraphJson.Error(where, "a node is {\"sequencer\": [...]}, {\"selector\": [...]}, {\"action\": task} or {\"condition\": condition}");
            }
            var property = json.First as JProperty;
            // Only these four node kinds are read, and any other name throws. NodeCanvas also has
            // composites such as Parallel and decorators such as Inverter, which this stub cannot
            // build.
            switch (property.Name)
            {
                case "sequencer":
                case "selector":
                    if (!(property.Value is JArray children))
                    {
                        throw GraphJson.Error(where, $"\"{property.Name}\" is a list of nodes");
                    }
                    var composite = new BTComposite(property.Name == "selector");
                    for (int i = 0; i < children.Count; i++)
                    {
                        composite.children.Add(ReadNode(children[i], $"{where}/{property.Name}[{i}]"));
                    }
                    return composite;
                case "action":
                    return new BTAction((ActionTask) GraphJson.CreateTask(property.Value, typeof(ActionTask), $"{where}/action", this));
                case "condition":
                    return new BTCondition(GraphJson.ReadCheck(property.Value, $"{where}/condition", this));
            }
            throw GraphJson.Error(where, $"no node kind '{property.Name}'");
        }

        internal override void OnGraphStarted()
        {
        }

        internal override void OnGraphStopped()
        {
            version++;
            _root?.Reset();
        }

        internal override void UpdateGraph()
        {
            if (_root == null)
            {
                StopGraph();
                return;
            }
            int start = version;
            Status status = _root.Tick(this);
            if (start != version || status == Status.Running)
            {
                return;
            }
            if (_repeat)
            {
                _root.Reset();
            }
            else
            {
                StopGraph();
            }
        }
    }

    internal abstract class BTNode
    {
        internal abstract Status Tick(BehaviourTree tree);

        internal abstract void Reset();
    }

    /// <summary>A sequencer (children in turn while they succeed) or a selector (in turn until one succeeds).</summary>
    internal sealed class BTComposite : BTNode
    {
        internal readonly List<BTNode> children = new List<BTNode>();
        private readonly bool _selector;
        private Status _status = Status.Resting;
        private int _index;

        internal BTComposite(bool selector)
        {
            _selector = selector;
        }

        /// <summary>
        /// Children always run in their listed order. NodeCanvas's Sequencer and Selector also
        /// offer dynamic and random modes, which this stub does not have.
        /// </summary>
        internal override Status Tick(BehaviourTree tree)
        {
            if (_status == Status.Success || _status == Status.Failure)
            {
                return _status;
            }
            Status ends = _selector ? Status.Success : Status.Failure;
            int start = tree.version;
            for (; _index < children.Count; _index++)
            {
                Status status = children[_index].Tick(tree);
                if (start != tree.version)
                {
                    return Status.Resting;
                }
                if (status == Status.Running || status == ends)
                {
                    _status = status;
                    return status;
                }
            }
            _status = _selector ? Status.Failure : Status.Success;
            return _status;
        }

        internal override void Reset()
        {
            _status = Status.Resting;
            _index = 0;
            foreach (BTNode child in children)
            {
                child.Reset();
            }
        }
    }

    internal sealed class BTAction : BTNode
    {
        private readonly ActionTask _action;

        internal BTAction(ActionTask action)
        {
            _action = action;
        }

        internal override Status Tick(BehaviourTree tree)
        {
            return _action.TickTask();
        }

        internal override void Reset()
        {
            _action.ResetTask();
        }
    }

    internal sealed class BTCondition : BTNode
    {
        private readonly GraphCheck _check;
        private Status _status = Status.Resting;

        internal BTCondition(GraphCheck check)
        {
            _check = check;
        }

        internal override Status Tick(BehaviourTree tree)
        {
            if (_status == Status.Resting)
            {
                _status = _check.Evaluate() ? Status.Success : Status.Failure;
            }
            return _status;
        }

        internal override void Reset()
        {
            _status = Status.Resting;
        }
    }

    public class BehaviourTreeOwner : GraphOwner<BehaviourTree>, IDescribed
    {
        string IDescribed.Describe()
        {
            Graph tree = instance;
            if (tree == null)
            {
                return graph != null ? graph.name + ": not started" : "no graph";
            }
            return tree.name + ": " + (tree.isRunning ? "running" : tree.isPaused ? "paused" : "stopped");
        }
    }
}
