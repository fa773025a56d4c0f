/*
 * Builds and runs a procedurally generated board of TreeNode cells: Load resets state from a
 * BoardSave, rebuilds the object pools, and SetAllPoints seeds UnityEngine.Random with the map
 * seed and grows a binary tree of paths from a centre brick node. Only nodes near the saved
 * current node get visible objects; UpdateCurNode activates more as the player advances, and
 * CleanOldPath hands abandoned branches back to the pools. During a turn, HighLightPos walks
 * forward from the current node by the dice value, GetNodeList and UpdateCurNode move along the
 * chosen path, and CheckAndChangeCurrentNode rerolls random cells. Background squares and trees
 * are regenerated around the player by SetBackGround, and SaveBoard/Load round-trip the seeds and
 * counters that make the layout and the ZzRandom streams reproducible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;
using RensaNix.SyreTia.Data;
using RensaNix.SyreTia.Data.Event;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Utility;
using Sirenix.OdinInspector;
using RensaNix.SyreTia.Audio;
using RensaNix.SyreTia.Data.Story;
using RensaNix.SyreTia.Procedure.Main;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;

namespace RensaNix.SyreTia.Map
{

    /// <summary>
    /// Owns the board's tree of TreeNode cells, the pooled floor, brick, landmark, background, tree
    /// and decoration objects drawn for it, and the seeds and counters saved with the run. The
    /// current node is held in a static field, so every instance and static caller share one board
    /// position.
    /// </summary>
    public class BoardManager : GameManagerComponent
    {
        /// <summary>
        /// Raised in Load with the current mode value from the unlock data, before endless upgrades
        /// are applied and before the board is rebuilt.
        /// </summary>
        public event Action<int> OnBoardLoad;
        /// <summary>
        /// Queried by GetAdditionalLevel; a handler that returns Result true contributes Params[0].
        /// The handler runs twice per use, once to test Result and once to read Params[0].
        /// </summary>
        public event Func<CurseResult> OnGetAdtLevel;
        /// <summary>
        /// Queried by SetNodesType while weighting events whose otherParams[0] is 22; a true Result
        /// adds Params[0] percent to their probability. Like OnGetAdtLevel, it is invoked once for
        /// the test and again for the value.
        /// </summary>
        public event Func<CurseResult> OnSetNodesType;

        /// <summary>
        /// Replaced by SetLevelData whenever the player's level changes. It supplies RoundMax,
        /// PathLong, the pool names, texture indices, spacing limits and event tables that every
        /// generation step reads.
        /// </summary>
        [FoldoutGroup("LevelData", 0)]
        [SerializeField]
        [InlineEditor(InlineEditorModes.GUIOnly, InlineEditorObjectFieldModes.Boxed)]
        public MapLevelData LevelData;
        /// <summary>
        /// Indexed by LevelData.MaterialNum; each group supplies the random floor, brick and
        /// decoration textures assigned through the shared property block.
        /// </summary>
        [SerializeField]
        public List<TextureGroup> Texture2dGroups;
        /// <summary>
        /// Sampled by PosToPixel while filling background squares; a floor tile is placed wherever
        /// the sampled pixel's grayscale exceeds LevelData.FloorGrayScale.
        /// </summary>
        [SerializeField]
        public Texture2D FloorTexture;
        /// <summary>
        /// Indexed by LevelData.BgImageNum and written into each background square's material as
        /// "_tex".
        /// </summary>
        [SerializeField]
        public List<Texture> BgImages;

        /// <summary>
        /// Delay between highlight steps on nodes where the dice walk does not stop; stopping nodes
        /// wait a fixed half second instead.
        /// </summary>
        public float HightLightTime = 0.1f;
        [SerializeField]
        public Color LightColor = new Color(0.6f, 0.4f, 0f);      // golden landmark

        /// <summary>
        /// One block reused for every renderer write, so each use must Get before Set. It is
        /// created in Start, so no instantiate or highlight call may run before Start.
        /// </summary>
        [NonSerialized]
        public MaterialPropertyBlock Prop;

        /// <summary>
        /// Keyed by the child names of the landmark pool object, such as "Dot", "Shop" or
        /// "Monster_" plus a monster id. InitSprite looks landmarks up by these keys, so a missing
        /// child name throws KeyNotFoundException.
        /// </summary>
        Dictionary<string, GameObject> _landMarkPool = new Dictionary<string, GameObject>();
        public Dictionary<string, GameObject> LandMarkPool => _landMarkPool;

        /// <summary>
        /// Keyed by child name of the floor pool object; "FloorRNew", "FloorBrickNew" and
        /// "FloorSoilNew" must exist. CleanPool never empties it, so it is only filled on the first
        /// InitPool.
        /// </summary>
        private Dictionary<string, GameObject> _floorTilesPool = new Dictionary<string, GameObject>();
        /// <summary>
        /// Maps a put name to how many of each ObjList entry SetScene tries to place; filled from
        /// LevelData.PutsNumList in InitPool.
        /// </summary>
        private Dictionary<string, int[]> _putsDic = new Dictionary<string, int[]>();
        private List<Put> _puts = new List<Put>();
        /// <summary>
        /// First child of the object named LevelData.BgPoolName; found once and kept across loads.
        /// </summary>
        private GameObject _backGroundPool;
        private GameObject _cloudPool;
        /// <summary>
        /// One pool per tree type, in child order of the tree pool object. SetBackGroundAndTree
        /// pairs this order with the counts in the tree-number data, index by index.
        /// </summary>
        private List<GameObject> _treePoolList = new List<GameObject>();
        /// <summary>
        /// Set to the player's GameObject in ResetAll; GetCurrentBoundary returns an empty Bounds
        /// until then.
        /// </summary>
        private GameObject _playerIns;

        /// <summary>
        /// Written into otherParams[0] of the final-round leaf nodes that SetAllPoints marks as
        /// boss cells.
        /// </summary>
        private int _bossIndex;

        /// <summary>
        /// Side length of each background square, and the spacing multiplied into Utils.ListVector
        /// offsets when placing squares around a centre.
        /// </summary>
        public int BackGroundSize = 30;
        /// <summary>
        /// Squares that no longer match any offset around the new centre wait here until
        /// ReturnPieceBackground hands them back to their pool.
        /// </summary>
        private List<GameObject> _returnBgList = new List<GameObject>();
        /// <summary>
        /// Slots of live background squares; a null entry is a free slot that SetBackGroundAndTree
        /// fills with the next square it creates.
        /// </summary>
        private List<GameObject> _instBackGround = new List<GameObject>();
        /// <summary>
        /// Every pooled floor, brick and background object taken for the board, so ResetAll can
        /// return them all before the next build.
        /// </summary>
        private List<GameObject> _tmpSave = new List<GameObject>();
        /// <summary>
        /// Count of paths built since SetAllPoints reset it; GetCurrentRound derives the round from
        /// it and the shop rule in SetAPathFromAToB tests its parity.
        /// </summary>
        private int _pathCount = 0;

        /// <summary>
        /// Per-round copies of LevelData.Pathmap. SetAPathFromAToB removes each branch index it
        /// uses, so two paths drawn between refills never share a branch.
        /// </summary>
        private List<PathGather> _pathUse = new List<PathGather>();
        /// <summary>
        /// Centre of the current background grid; saved as CurCenter and restored by ResetAll.
        /// </summary>
        private Vector3 _cBgCtr;
        private const int Radius = 30;
        /// <summary>
        /// A nonzero value, restored from the save by ResetAll, reseeds UnityEngine.Random so
        /// SetAllPoints rebuilds the same layout and node ids; 0 makes SetAllPoints draw and keep a
        /// fresh seed.
        /// </summary>
        private int _mapSeed = -1;
        /// <summary>
        /// Seed for ZzRandom event rolls; 0 means none is active. CleanCurrentNodeSprite only
        /// clears the cell when it is 0.
        /// </summary>
        [NonSerialized]
        public int EvtSeed = 0;
        /// <summary>
        /// Seed for ZzRandom dice rolls; 0 means none is active and RunDiceSeed will generate one
        /// outside the tutorial level.
        /// </summary>
        [NonSerialized]
        public int DiceSeed = 0;
        /// <summary>
        /// When true, SaveBoard writes a blank save, so the next Load builds a new map from a fresh
        /// seed at the centre node.
        /// </summary>
        [NonSerialized]
        public bool AfterDead = true;
        /// <summary>
        /// When true, Load reinitialises the mission and applies endless upgrades, and SaveBoard
        /// stores RewardCount as 0.
        /// </summary>
        [NonSerialized]
        public bool RealDead = true;

        /// <summary>
        /// Sequential id given to each created node. SetAllPoints resets it to 0, so a replayed
        /// seed reproduces the same ids and the saved NodeId finds the same node; the centre node
        /// always gets id 0.
        /// </summary>
        int _treeId = 0;
        /// <summary>
        /// Static, so GetCurrentNode can be called without an instance; all instances share one
        /// current node.
        /// </summary>
        static TreeNode _currentNode;
        /// <summary>
        /// Stop nodes found by the latest highlight walk; _waitingIndex is the one the player
        /// picked in GetNodeList and UpdateCurNode reads.
        /// </summary>
        List<TreeNode> _waitingNodes = new List<TreeNode>();
        int _waitingIndex = 0;

        /// <summary>
        /// Nodes waiting to go back to the pool. CleanOldPath only releases those whose floor is no
        /// longer visible and keeps the rest for a later call.
        /// </summary>
        private List<TreeNode> _destroyNodeList = new List<TreeNode>();
        /// <summary>
        /// Id of the node the player stands on, restored from the save and searched for in
        /// SetAllPoints.
        /// </summary>
        private int _curNodeId = 0;

        /// <summary>
        /// Countdown of random-battle cells the player passes before a reroll is forced in
        /// CheckAndChangeCurrentNode.
        /// </summary>
        private int _randomBattleCounter = 0;
        [NonSerialized]
        public int GetEquipProbability = 0;
        [SerializeField]
        public float RewardMul = 1.1f;
        [NonSerialized]
        public int EquipCounter = 0;
        [NonSerialized]
        public int RewardCount = 0;

        /// <summary>
        /// Round in which a random cell was last refreshed from its branch; -1 means none yet, and
        /// a round change triggers the next refresh.
        /// </summary>
        private int _lastRound = -1;

        private DataManager dataM;
        private MovingCamera cameraM;
        private Player playerM;
        private BuildUpUIManager buildUpM;
        private ChristinaManager christinaM;
        private LoadingUIManager loadUIM;
        private MovingUIManager movingUIM;
        private AudioManager auidoM;
        private ShowItemUIManager showUIM;
        private SteamUtils steamU;
        private MainProcedureManager mainProcedureM;
        private AudioManager audioM;
        private EventManager evtM;

        /// <summary>
        /// Cursor reused by RecoverWatingNodes while it climbs from each waiting node to the
        /// current node.
        /// </summary>
        private TreeNode tmpNodeRW;

        /// <summary>
        /// Set when the last random-battle cell kept its battle instead of being rerolled; the next
        /// such cell is then rerolled even if the countdown has not run out.
        /// </summary>
        bool _lastOneIsBattle = false;

        /// <summary>
        /// Reused result list of SetNewPointsAndPaths; every call clears it, so callers must read
        /// or copy it before calling again.
        /// </summary>
        private List<TreeNode> endListT = new List<TreeNode>();
        private List<TreeNode> treeSave = new List<TreeNode>();
        /// <summary>
        /// Point and tangent lists filled in step by SetAPathFromAToB; entry i of tangDir is the
        /// direction at addPoints[i].
        /// </summary>
        private List<Vector3> addPoints = new List<Vector3>();
        private List<Vector3> tangDir = new List<Vector3>();
        /// <summary>
        /// Flipped on each right-angle path so consecutive paths alternate between vertical-first
        /// and horizontal-first.
        /// </summary>
        bool _bReverse = false;
        /// <summary>
        /// Root of the current tree; ResetAll walks from it to return every node to the
        /// TreeNodePool.
        /// </summary>
        TreeNode _treeStart;

        /// <summary>
        /// Positions of trees already placed in this generation pass, used by SetTrees to keep new
        /// trees at least TreeDist apart.
        /// </summary>
        List<Vector3> _treeReturnList;

        private List<int> _endlessMonsterPool = new List<int>();

        /// <summary>
        /// Scratch lists for SetNodesType: node slots still free and the event kinds still to
        /// assign.
        /// </summary>
        private List<int> savePool = new List<int>();
        private List<int> sequence = new List<int>();

        /// <summary>
        /// Frontier of leaf nodes waiting to be extended into two new paths during SetAllPoints.
        /// </summary>
        private List<TreeNode> endList = new List<TreeNode>();
        private Queue<TreeNode> endQueue = new Queue<TreeNode>();

        /// <summary>
        /// Positions placed by the current SetScene call, used to keep decorations PutsDist apart.
        /// </summary>
        private List<Vector3> _scenePosList;

        /// <summary>
        /// Scene object named "GameObjectPool"; CleanOldPath skips tree objects whose
        /// great-grandparent has this name.
        /// </summary>
        GameObject _poolParent;
        SimpleObjectPool _poolTmp;
        /// <summary>
        /// Breadth-first queue used by SetAllPoints to find the saved node by id.
        /// </summary>
        private Queue<TreeNode> treeQueue = new Queue<TreeNode>();

        protected override void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// Caches manager references and creates the property block, so Start must run before Load
        /// or any drawing call. Subscribing SetLevelData keeps LevelData in step with the player's
        /// level.
        /// </summary>
        private void Start()
        {
            evtM = GameManagerEntry.GetManager<EventManager>();
            dataM = GameManagerEntry.GetManager<DataManager>();
            cameraM = GameDef.Get.Camera;
            playerM = GameDef.Get.Player;
            loadUIM = GameManagerEntry.GetManager<LoadingUIManager>();
            movingUIM = GameManagerEntry.GetManager<MovingUIManager>();
            auidoM = GameManagerEntry.GetManager<AudioManager>();
            showUIM = GameManagerEntry.GetManager<ShowItemUIManager>();
            mainProcedureM = GameManagerEntry.GetManager<MainProcedureManager>();
            audioM = GameManagerEntry.GetManager<AudioManager>();
            christinaM = GameManagerEntry.GetManager<ChristinaManager>();
            buildUpM = GameManagerEntry.GetManager<BuildUpUIManager>();

            Prop = new MaterialPropertyBlock();
            playerM.OnLevelChange += SetLevelData;
        }

        /// <summary>
        /// Turns the first plain floor or random cell after a run of other cells ahead of the
        /// current node into a copy of event data 1 and redraws it. It follows only the first child
        /// and needs the current node to have one. Example: current → A (type 1) → B (type 0): the
        /// loop stops at A, and B becomes event 1. If the very next cell is already floor or
        /// random, tmpNode stays the current node and nothing changes.
        /// </summary>
        public void AddATreasureCellFrontCur()
        {
            TreeNode tmpNode = _currentNode;
            while (tmpNode.adjNode[0].nodeEvent.type != 0
                   && !tmpNode.adjNode[0].nodeEvent.bRandom) // floor or random
            {
                tmpNode = tmpNode.adjNode[0];
                // Stops at a leaf so the next loop test does not index an empty child list.
                if (tmpNode == null || tmpNode.adjNode.Count == 0)
                {
                    break;
                }
            }

            if (tmpNode != null && tmpNode != _currentNode && tmpNode.adjNode.Count > 0)
            {
                if (tmpNode.adjNode[0].nodeEvent.type == 0
                || tmpNode.adjNode[0].nodeEvent.bRandom) // floor or random
                {
                    tmpNode = tmpNode.adjNode[0];
                    tmpNode.nodeEvent = dataM.GetEventData(1).Clone();
                    InitSprite(tmpNode, false);
                }
            }
        }

        /// <summary>
        /// Example with BackGroundSize 30: the size is about 8.57 × 16.67 × 10, the last term using
        /// integer division, so 31 would also give 10.
        /// </summary>
        public Bounds GetCurrentBoundary()
        {
            if (_playerIns != null)
            {
                // Boundary box centred on the player; its size scales with BackGroundSize.
                return new Bounds(_playerIns.transform.position, new Vector3(BackGroundSize / 3.5f, BackGroundSize / 1.8f, (BackGroundSize / 3)));
            }
            return new Bounds();
        }

        /// <summary>
        /// Turns the current cell into plain floor with a dot landmark, but only while no event
        /// seed is active.
        /// </summary>
        public void CleanCurrentNodeSprite()
        {
            if (EvtSeed == 0 && _currentNode.nodeEvent != null) // when not seed, can clean
            {
                // Runs before the type is reset, so a cell still of type 6 is skipped by
                // InitSprite and gets no dot.
                InitSprite(_currentNode, true);
                _currentNode.nodeEvent.type = 0;
                _currentNode.nodeEvent.bRandom = false;
                _currentNode.nodeEvent.sentences = null;
                _currentNode.nodeEvent.quest = null;
            }
        }

        public void SetCurrentNode(TreeNode treeNow)
        {
            _currentNode = treeNow;
        }

        public static TreeNode GetCurrentNode()
        {
            return _currentNode;
        }

        /// <summary>
        /// Changes only the event type; the landmark is not redrawn here.
        /// </summary>
        public void SetCurProperty(int index)
        {
            _currentNode.nodeEvent.type = index;
        }

        public void HighLightPos(int dice)
        {
            StartCoroutine(StartHighLight(dice));
        }

        /// <summary>
        /// Depth-first walk from the current node that lights every visited cell, moves the camera
        /// to it, and collects stop cells for the dice value. Example with dice 2 on a path whose
        /// cells alternate types 6 and 0: current step 0, type-6 child step 0, type-0 cell step 1,
        /// type-6 step 1, type-0 step 2 → stop. A branch that hits a leaf before the count is
        /// simply dropped.
        /// </summary>
        private IEnumerator StartHighLight(int dice)
        {
            //使用dice看看能走到哪里?
            _waitingNodes.Clear();
            Stack<TreeNode> treeList = new Stack<TreeNode>();
            bool bBranch = false;
            _currentNode.step = 0;
            treeList.Push(_currentNode);
            int count = 0;
            while (treeList.Count != 0)
            {
                TreeNode treeTmp = treeList.Pop();
                // Plays the step sound on every second cell popped after the first, and only when
                // that cell is not a fork.
                if (count != 0 && count % 2 == 0 && treeTmp.adjNode.Count < 2)
                {
                    auidoM.PlaySoundEffect(GameDef.Get.High_AudioStart);
                }

                count++;
                SetLandMarkMaterial(treeTmp.myObject, LightColor);
                cameraM.MoveTo(treeTmp.GetPos());

                if (treeTmp.adjNode.Count > 1)
                {
                    bBranch = true;
                }
                // Boss cells always stop the walk, even before the dice count is reached.
                if (treeTmp.step == dice || treeTmp.bBoss)
                {
                    _waitingNodes.Add(treeTmp);
                    yield return new WaitForSeconds(0.5f);
                    // Called after each stop with every stop found so far, so the UI grows as
                    // further branches finish.
                    playerM.SetUI(_waitingNodes, bBranch);
                }
                else
                {
                    for (int i = 0; i < treeTmp.adjNode.Count; i++)
                    {
                        // Cells of type 6 reuse their parent's step, so they do not count toward
                        // the dice.
                        if (treeTmp.adjNode[i].nodeEvent.type != 6)
                        {
                            treeTmp.adjNode[i].step = treeTmp.step + 1;
                        }
                        else
                        {
                            treeTmp.adjNode[i].step = treeTmp.step;
                        }
                        treeList.Push(treeTmp.adjNode[i]);
                    }
                    yield return new WaitForSeconds(HightLightTime);
                }
            }
            // Runs only after the whole stack drains, so selection stays disabled until every
            // branch has been lit.
            playerM.EnalbeSelectUIButtons();
            yield return 0;
        }

        /// <summary>
        /// Climbs parent links from child until it reaches a node at the same position as parent,
        /// matching by position rather than by reference. With fromChild true the list runs from
        /// the first cell after parent to child, parent excluded; otherwise it runs child-first and
        /// ends with parent. It returns null when both are at one position or after 500 parent
        /// steps.
        /// </summary>
        private List<TreeNode> FindPathfromCToP(TreeNode child, TreeNode parent, bool fromChild)
        {
            TreeNode son = child;
            List<TreeNode> pathList = new List<TreeNode>();
            int err = 500;
            if (child.GetPos() == parent.GetPos()) { return null; }

            pathList.Add(child);
            while (son.parent.GetPos() != parent.GetPos() && err-- != 0)
            {
                pathList.Add(son.parent);
                son = son.parent;
            }
            if (err <= 0)
            {
                return null;
            }

            if (fromChild)
            {
                pathList.Reverse();
            }
            else
            {
                pathList.Add(parent);
            }
            return pathList;
        }

        /// <summary>
        /// Matches the pressed object to a waiting node by exact position and records its index for
        /// UpdateCurNode. It returns the path from just after the current node to that node, or
        /// null if nothing matches.
        /// </summary>
        public List<TreeNode> GetNodeList(GameObject pressObject)
        {
            for (int i = 0; i < _waitingNodes.Count; i++)
            {
                if (pressObject.transform.position == _waitingNodes[i].GetPos())
                {
                    _waitingIndex = i;
                    List<TreeNode> listRet = null;
                    listRet = FindPathfromCToP(_waitingNodes[i], _currentNode, true);
                    return listRet;
                }
            }
            return null;
        }

        // 设置为可选的所有节点为黑色
        public void RecoverWatingNodes()
        {
            for (int i = 0; i < _waitingNodes.Count; i++)
            {
                if (_waitingNodes[i].myObject != null)
                {
                    tmpNodeRW = _waitingNodes[i];
                    while (tmpNodeRW.parent != _currentNode)
                    {
                        SetLandMarkMaterial(tmpNodeRW.myObject, Color.black);
                        tmpNodeRW = tmpNodeRW.parent;
                    }
                    SetLandMarkMaterial(tmpNodeRW.myObject, Color.black);
                }
            }
            _currentNode.nodeEvent.type = 0; // floor
            _currentNode.nodeEvent.bRandom = false;
        }

        /// <summary>
        /// Moves the current node to the one chosen in GetNodeList, so GetNodeList must run first.
        /// Before the last round, it finds the next fork ahead. If that fork's first child has no
        /// object yet, it activates each branch along single-child chains up to, and including, the
        /// next fork or leaf.
        /// </summary>
        public void UpdateCurNode()
        {
            _currentNode = _waitingNodes[_waitingIndex];
            if (_currentNode.round < LevelData.RoundMax)
            {
                TreeNode tmpNode = _currentNode;
                while (tmpNode.adjNode.Count == 1)
                {
                    tmpNode = tmpNode.adjNode[0];
                }
                if (tmpNode.adjNode.Count == 2 && tmpNode.adjNode[0].myObject == null)
                {
                    Queue<TreeNode> nodeList = new Queue<TreeNode>();
                    tmpNode.adjNode.ForEach(x =>
                    {
                        nodeList.Enqueue(x);
                    });
                    while (nodeList.Count > 0)
                    {
                        TreeNode treeTmp = nodeList.Dequeue();
                        treeTmp.ActiveObject();
                        if (treeTmp.adjNode.Count == 1)
                        {
                            nodeList.Enqueue(treeTmp.adjNode[0]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the background square nearest tmpCenter and re-centres the grid on it when that
        /// square is not already the centre, triggering SetBackGround.
        /// </summary>
        public void CheckBackGroundCenter(Vector3 tmpCenter)
        {
            float dist = 10086f;
            int number = 0;
            for (int i = 0; i < _instBackGround.Count; i++)
            {
                float temp = Vector3.Distance(_instBackGround[i].transform.position, tmpCenter);
                if (temp < dist)
                {
                    dist = temp;
                    number = i;
                }
            }
            if (_instBackGround[number].transform.position != _cBgCtr)
            {
                SetBackGround(_instBackGround[number].transform.position);
            }
        }

        /// <summary>
        /// Finds the fork above the current node and detaches the chosen branch from it. The
        /// sibling branch down to its next fork or leaf, and the ancestors above the fork while
        /// their parents are still active, are queued for release. Queued nodes whose floor is not
        /// visible are released now: trees they hid are shown again, and the node returns to its
        /// pool. Visible ones stay queued.
        /// </summary>
        public void CleanOldPath()
        {
            // 找到分岔
            TreeNode tmpTree = _currentNode;
            // Climbs while the parent has a single child, so tmpTree ends as the first node below
            // the nearest fork, or as the root if there is none.
            while (tmpTree.parent != null && tmpTree.parent.adjNode.Count == 1)
            {
                tmpTree = tmpTree.parent;
            }
            if (tmpTree.parent != null)
            {
                TreeNode tmpParent = tmpTree.parent;
                tmpTree.parent = null;
                // 清理旧路径
                TreeNode tmpNeedDelTree = _currentNode;
                // With two children, the branch not taken is picked; if the parent had only
                // tmpTree, the start value is kept and the current node's own chain is walked.
                tmpParent.adjNode.ForEach(x =>
                {
                    if (x != tmpTree)
                    {
                        tmpNeedDelTree = x;
                    }
                });

                // Only the sibling's single-child chain is queued; the first node with zero or two
                // children is added after the loop.
                while (tmpNeedDelTree.adjNode.Count == 1)
                {
                    tmpNeedDelTree.parent = null;
                    _destroyNodeList.Add(tmpNeedDelTree);
                    tmpNeedDelTree = tmpNeedDelTree.adjNode[0];
                }

                _destroyNodeList.Add(tmpNeedDelTree);

                while (tmpParent.parent != null && tmpParent.parent.myObject != null && tmpParent.parent.myObject.activeSelf)
                {
                    TreeNode tmpNodeRm = tmpParent;
                    tmpParent = tmpParent.parent;
                    _destroyNodeList.Add(tmpNodeRm);
                }
                if (tmpParent.parent != null)
                {
                    _destroyNodeList.Add(tmpParent);
                }
            }

            // Iterates backwards so RemoveAt does not shift entries that have not been visited
            // yet.
            for (int i = (_destroyNodeList.Count - 1); i >= 0; i--)
            {
                if (_destroyNodeList[i].myObject == null)
                {
                    _destroyNodeList.RemoveAt(i);
                }
                else
                {
                    FloorTrigger floor = _destroyNodeList[i].myObject.transform.Find("Floor").GetComponent<FloorTrigger>();
                    // Nodes still on screen are kept so they do not vanish in view; a later call
                    // retries them.
                    if (!floor.BVisible)
                    {
                        floor.TreeCollidelist.ForEach(x =>
                        {
                            if (x != null && x.transform.parent.parent.parent.name != _poolParent.name)
                            {
                                x.SetActive(true);
                            }
                        });
                        floor.TreeCollidelist.Clear();
                        _destroyNodeList[i].NativeObject();
                        _destroyNodeList.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Two passes over the current cell. The first refreshes a random cell from its branch
        /// event once per round change. The second decides whether a random-battle cell keeps its
        /// battle or is rerolled into another event. Trace with the counter at 3: it drops to 2 and
        /// the battle is kept, so _lastOneIsBattle is set; next time 2→1, and because the last one
        /// was a battle, it rerolls and clears the flag; at 1→0 it rerolls again.
        /// </summary>
        public void CheckAndChangeCurrentNode()
        {
            //每回合进入随机事件
            if (_currentNode.nodeEvent.bRandom && _currentNode.round != _lastRound && _currentNode.whichBranch >= 2000)
            {
                // round change and random event
                TreeNode tmpNode = _currentNode;// starting random event
                SwitchInfo sInfo = dataM.GetSwitchInfoData(tmpNode.whichBranch);
                EventData eventData = dataM.GetEventData(sInfo.eventIndex); //保证重排后可以刷新
                tmpNode.nodeEvent = eventData.Clone();
                tmpNode.nodeEvent.bRandom = true;
                // Records the round so the refresh is not repeated until the cell's round differs.
                _lastRound = _currentNode.round;
            }

            //判断现在单前地块是随机还是战斗格
            if (_currentNode.nodeEvent.bRandom &&
                (int)_currentNode.nodeEvent.otherParams[0] == (int)RoleEventEnum.StarveToMonsterOrNoEvent
                && (int)_currentNode.nodeEvent.otherParams[2] == 100)
            {
                if (_randomBattleCounter > 0) { _randomBattleCounter--; }
                if (_randomBattleCounter <= 0 || _lastOneIsBattle)
                {
                    TreeNode tmpNode = _currentNode;
                    List<int> probabilityList = new List<int>();
                    List<EventData> round = new List<EventData>();
                    EventList eventList = LevelData.RandomEvents[tmpNode.round];
                    for (int i = 0; i < eventList.list.Count; i++)
                    {
                        // Event ids above Utils.RandBattleStart are excluded from the reroll.
                        if(eventList.list[i] > Utils.RandBattleStart)   // ignore endless battle
                        {
                            continue;
                        }

                        EventData tmpRanData = dataM.GetEventData(eventList.list[i]);
                        // Negative events, as judged by DataManager.IfNegativeEvt, are excluded
                        // too, so the reroll draws only from the remaining events weighted by
                        // their probability.
                        if (DataManager.IfNegativeEvt((RoleEventEnum)(int) tmpRanData.otherParams[0],
                            (int) tmpRanData.otherParams[1]))
                        {
                            continue;
                        }
                        round.Add(tmpRanData);
                        probabilityList.Add(tmpRanData.probability);
                    }
                    EventData eventData = round[Utils.GetRandomEventZz(probabilityList)]; //保证重排后可以刷新
                    tmpNode.nodeEvent = eventData.Clone();
                    tmpNode.nodeEvent.force = false;
                    tmpNode.nodeEvent.bRandom = true;
                    _lastOneIsBattle = false;
                }
                else
                {
                    _lastOneIsBattle = true;
                }
            }
        }

        /// <summary>
        /// Opens the event window for the current cell, passing the boss flag, and returns the cell
        /// type as a SpriteListEnum.
        /// </summary>
        public SpriteListEnum OpenCurrentEventWindow()
        {
            _currentNode.nodeEvent.TriggerNodeEvent(_currentNode.bBoss); //触发事件窗口打开
            return (SpriteListEnum)_currentNode.nodeEvent.type;
        }

        /// <summary>
        /// Follows the single-child chain from startTree. If it ends at a leaf, it adds two brick
        /// nodes that turn 40 to 59 degrees to each side of the incoming direction, each PathLong −
        /// 3 units away with coordinates truncated to integers, and joins each with a path. A fork
        /// returns the cleared list. Example with PathLong 12: each new node lies 9 units from the
        /// leaf before truncation.
        /// </summary>
        private List<TreeNode> SetNewPointsAndPaths(TreeNode startTree)
        {
            Vector3 dirStart;
            TreeNode tmpNode = startTree;
            endListT.Clear();
            while (tmpNode.adjNode.Count == 1)
            {
                tmpNode = tmpNode.adjNode[0];
            }
            if (tmpNode.adjNode.Count == 0) //最后的节点
            {
                // Read before the paths are built, since each SetAPathFromAToB increments
                // _pathCount and can change the round.
                int currentRound = GetCurrentRound();
                dirStart = tmpNode.GetPos() - tmpNode.parent.GetPos();
                // A leaf at the same position as its parent has no direction, so its own position
                // vector is used instead.
                if (dirStart == Vector3.zero)
                {
                    dirStart = tmpNode.GetPos().normalized;
                }
                Vector3 endDir1 = Quaternion.AngleAxis(Random.Range(40, 60), Vector3.forward) * dirStart;
                endDir1 = endDir1.normalized * (LevelData.PathLong - 3) + tmpNode.GetPos();

                endDir1 = new Vector3((int)endDir1.x, (int)endDir1.y, (int)endDir1.z);
                TreeNode toAdd = InstantiateBrickNode(endDir1);
                toAdd.round = currentRound;
                SetAPathFromAToB(tmpNode, toAdd);
                endListT.Add(toAdd);

                Vector3 endDir2 = Quaternion.AngleAxis(-Random.Range(40, 60), Vector3.forward) * dirStart;
                endDir2 = endDir2.normalized * (LevelData.PathLong - 3) + tmpNode.GetPos();
                endDir2 = new Vector3((int)endDir2.x, (int)endDir2.y, (int)endDir2.z);
                toAdd = InstantiateBrickNode(endDir2);
                toAdd.round = currentRound;
                SetAPathFromAToB(tmpNode, toAdd);
                endListT.Add(toAdd);
            }
            return endListT;
        }

        /// <summary>
        /// Fills the cells between two nodes, links them into the tree, and assigns events for one
        /// branch. Curved mode samples a cubic Bezier at i/PathLong for i from 1 to PathLong − 1,
        /// with control points pushed 2 to 7 units to opposite sides at 1/k and 2/k of the way,
        /// where k is 3 to 5. Right-angle mode steps one unit at a time and stops just before end.
        /// Example: start (0,0), end (3,−2), vertical first gives (0,−1), (1,−1), (2,−1), (3,−1).
        /// </summary>
        private void SetAPathFromAToB(TreeNode treeStart, TreeNode treeEnd)
        {
            Vector3 start = treeStart.GetPos();
            Vector3 end = treeEnd.GetPos();

            addPoints.Clear(); 
            tangDir.Clear(); //generate a path target

            int xDir = (int)end.x - (int)start.x;
            int yDir = (int)end.y - (int)start.y;

            // Unit step per axis: −1, 0 or 1 from the sign of the integer distance.
            int stepX = xDir == 0 ? 0 : xDir / (int)(Mathf.Abs(xDir));
            int stepY = yDir == 0 ? 0 : yDir / (int)(Mathf.Abs(yDir));

            int toYX = (int)start.x;
            int toYY = (int)start.y;

            if (!LevelData.IfRightAngle)
            {
                Vector3 dir0 = end - start;
                Vector3 dir = new Vector3(-dir0.y, dir0.x, 0);
                Vector3 toDir = dir.normalized;
                float keyInterval = Random.Range(3, 6);
                int shiftDis = Random.Range(2, 8);
                Vector3 p1 = dir0 * 1f / keyInterval + start + toDir * shiftDis;
                shiftDis = Random.Range(2, 8);
                Vector3 p2 = dir0 * 2f / keyInterval + start - toDir * shiftDis;
                for (int i = 1, num = LevelData.PathLong; i < num; i++)
                {
                    Vector3 tmp = Bezier.GetPoint(start, p1, p2, end, (float)i / num);
                    Vector3 tmp2 = Bezier.GetFirstDerivative(start, p1, p2, end, (float)i / num);
                    addPoints.Add(tmp);
                    tangDir.Add(tmp2);
                }
            }
            else
            {
                if (_bReverse)
                {
                    _bReverse = false;
                    // Horizontal-first variant: runs x up to one short of end.x, then y until the
                    // last point sits next to end.
                    while (toYX + stepX != (int)end.x)
                    {
                        toYX += stepX;
                        addPoints.Add(new Vector3(toYX, treeStart.GetPos().y, treeStart.GetPos().z));
                        tangDir.Add(new Vector3(stepX, 0, 0));
                    }
                    while (toYY != (int)end.y && (toYY + stepY != (int)end.y || toYX != (int)end.x))
                    {
                        toYY += stepY;
                        addPoints.Add(new Vector3(toYX, toYY, treeStart.GetPos().z));
                        tangDir.Add(new Vector3(0, stepY, 0));
                    }
                }
                else if (!_bReverse)
                {
                    _bReverse = true;
                    while (toYY + stepY != (int)end.y)
                    {
                        toYY += stepY;
                        addPoints.Add(new Vector3(treeStart.GetPos().x, toYY, treeStart.GetPos().z));
                        tangDir.Add(new Vector3(0, stepY, 0));
                    }
                    while (toYX != (int)end.x && (toYY != (int)end.y || toYX + stepX != (int)end.x))
                    {
                        toYX += stepX;
                        addPoints.Add(new Vector3(toYX, toYY, treeStart.GetPos().z));
                        tangDir.Add(new Vector3(stepX, 0, 0));
                    }
                }
            }

            TreeNode lastTree = null;
            treeSave.Clear();
            // 处理节点关系
            for (int i = 0; i < addPoints.Count; i++)
            {
                TreeNode tmpTree = InstantiateFloorNode(addPoints[i], tangDir[i]);
                tmpTree.round = treeEnd.round;

                if (i % 2 == 0) { tmpTree.nodeEvent.type = 6; }
                else
                {
                    tmpTree.nodeEvent.type = 0; // random Reward Monster Puzzle
                    treeSave.Add(tmpTree);
                }
                if (i == addPoints.Count - 1) { tmpTree.AddChild(treeEnd); }
                if (i == 0) { treeStart.AddChild(tmpTree); lastTree = tmpTree; }
                else { lastTree.AddChild(tmpTree); lastTree = tmpTree; }
            }
            // With no interior points, the end node hangs directly under the start.
            if (addPoints.Count == 0) { treeStart.AddChild(treeEnd); }
            //设置事件
            int levelNow = GetCurrentRound();
            // Draws an unused branch index for this round and removes it, so the next path before
            // a refill gets a different branch.
            int rUse = Random.Range(0, _pathUse[levelNow].PathIndexs.Count);
            int curInd = _pathUse[levelNow].PathIndexs[rUse];
            _pathUse[levelNow].PathIndexs.RemoveAt(rUse); //不重复

            SwitchInfo switchInfoData = dataM.GetSwitchInfoData(curInd);

            // In round 2, every path built at an even path count outside the tutorial level is
            // forced to the shop branch.
            if (levelNow == 2 && _pathCount % 2 == 0 && playerM.Level != -1) //商店保证区
            {
                switchInfoData = dataM.GetSwitchInfoData(Utils.ShopBranch);
            }

            SetNodesType(switchInfoData.cellCount, treeSave);
            for (int i = 0; i < treeSave.Count; i++)
            {
                treeSave[i].whichBranch = switchInfoData.index;
            }

            //设置id对应的节点种类
            if (switchInfoData.eventIndex != -1)
            {
                // Example: 5 event cells give the middle index 2, which receives the branch's
                // special event or put.
                int setMiddle = treeSave.Count / 2;
                EventData eventData = dataM.GetEventData(switchInfoData.eventIndex);
                // Only an event whose index is 2 is copied onto the middle cell and flagged as an
                // event node; a put index is applied regardless.
                if (eventData.index == 2)
                {
                    treeSave[setMiddle].nodeEvent = eventData.Clone();
                    treeSave[setMiddle].nodeEvent.bEventNode = true;
                }

                if (switchInfoData.putIndex != -1)
                {
                    treeSave[setMiddle].PutIndex = switchInfoData.putIndex; 
                }
            }

            // Counted after the events are set, so the round read above belongs to this path.
            _pathCount++;
        }

        /// <summary>
        /// True on every nonzero multiple of RoundMax; with RoundMax 4, path counts 4 and 8
        /// qualify.
        /// </summary>
        private bool IfBossPath()
        {
            return _pathCount != 0 && _pathCount % LevelData.RoundMax == 0;
        }

        //把指定的特殊节点数放入
        private void SetNodesType(int[] cellCount, List<TreeNode> treeSave)
        {
            bool keep = true;
            int monCount = cellCount[0];
            int rewCount = cellCount[1];
            int stoCount = cellCount[2];
            int corCount = cellCount[3];
            int texCount = 0;
            int eveCount = 0;

            sequence.Clear();
            // random fill
            while (monCount-- > 0) { sequence.Add(0); }
            while (rewCount-- > 0) { sequence.Add(1); }
            while (stoCount-- > 0) { sequence.Add(2); }
            while (corCount-- > 0) { sequence.Add(3); }
            while (texCount-- > 0) { sequence.Add(4); }
            while (eveCount-- > 0) { sequence.Add(5); }

            // 长度不够添随机
            for (int i = sequence.Count; i < treeSave.Count; i++) { sequence.Add(2); }

            // Empties round 0's remaining branch indices on every call.
            _pathUse[0].PathIndexs.Clear();
            // On the tutorial level only the first kind counts and goes to cell 5, so treeSave
            // must have at least six cells there; all other cells keep their defaults.
            if (playerM.Level == -1 && sequence.Count > 0) //新手路线
            {
                if (sequence[0] == 0)
                {
                    treeSave[5].nodeEvent = dataM.GetEventData(0).Clone();
                }
                else if (sequence[0] == 1)
                {
                    treeSave[5].nodeEvent = dataM.GetEventData(1).Clone();
                }
                else if (sequence[0] == 3)
                {
                    treeSave[5].nodeEvent = dataM.GetEventData(3).Clone();
                }
                return;
            }
            //一般路线
            int indSave = 0;
            savePool.Clear();
            for (int i = 0; i < treeSave.Count; i++) { savePool.Add(i); }
            if (savePool.Count != 0)
            {
                indSave = savePool[Random.Range(0, savePool.Count)];
                savePool.Remove(indSave);
                while (sequence.Count > 0)
                {
                    int ran = Random.Range(0, sequence.Count);
                    int seq = sequence[ran];
                    sequence.RemoveAt(ran);
                    if (seq == 0)
                    {
                        treeSave[indSave].nodeEvent = dataM.GetEventData(0).Clone();
                    }
                    else if (seq == 1)
                    {
                        treeSave[indSave].nodeEvent = dataM.GetEventData(1).Clone();
                    }
                    else if (seq == 2)
                    {
                        EventData eventData = null;
                        List<int> probabilityList = new List<int>();
                        List<EventData> round = new List<EventData>();
                        EventList eventList = LevelData.RandomEvents[treeSave[indSave].round];
                        for (int i = 0; i < eventList.list.Count; i++)
                        {
                            EventData tmpRanData = dataM.GetEventData(eventList.list[i]);
                            round.Add(tmpRanData);

                            // Events with otherParams[0] 22 and otherParams[1] below
                            // Utils.CurseNum can have their weight raised by the handler. Example:
                            // probability 40 with Params[0] 50 becomes 40 × 150 / 100 = 60; the
                            // final int cast truncates any fraction.
                            int adjustProbPercentage = 100;                 // the bigger the more cureses added
                            if (tmpRanData.otherParams[0] == 22 && 
                                tmpRanData.otherParams[1] < Utils.CurseNum)
                            {
                                if (OnSetNodesType?.Invoke().Result == keep)
                                {
                                    adjustProbPercentage += OnSetNodesType.Invoke().Params[0];
                                }
                            }

                            probabilityList.Add((int)(tmpRanData.probability * (adjustProbPercentage / (float) 100)));
                        }
                        eventData = round[Utils.GetRandomEvent(probabilityList)]; //保证重排后可以刷新
                        treeSave[indSave].nodeEvent = eventData.Clone();
                        treeSave[indSave].nodeEvent.force = false;
                        treeSave[indSave].nodeEvent.bRandom = true;

                        // Such events are marked non-random after the pick, so InitSprite does not
                        // take the dot branch for them.
                        if (treeSave[indSave].nodeEvent.otherParams[0] == 22 && 
                            treeSave[indSave].nodeEvent.otherParams[1] < Utils.CurseNum)
                        {
                            treeSave[indSave].nodeEvent.bRandom = false;
                        }
                    }
                    else if (seq == 3)
                    {
                        treeSave[indSave].nodeEvent = dataM.GetEventData(3).Clone();
                    }
                    else if (seq == 4)
                    {
                        treeSave[indSave].nodeEvent = dataM.GetEventData(4).Clone();
                    }
                    else if (seq == 5)
                    {
                        treeSave[indSave].nodeEvent = dataM.GetEventData(5).Clone();
                    }
                    // Stops once every cell has an event, even if kinds remain in the sequence.
                    if (savePool.Count <= 0)
                    {
                        break;
                    }
                    indSave = savePool[Random.Range(0, savePool.Count)];
                    savePool.Remove(indSave);
                }
            }
        }

        /// <summary>
        /// Takes a tile from the "FloorRNew" pool, parents it under a background square, tracks it
        /// for ResetAll, and gives it a random texture from the current group's random list.
        /// </summary>
        private GameObject InstantiateRFloor(Vector3 pos, Transform parent)
        {
            GameObject pieceLoading = _floorTilesPool["FloorRNew"].GetComponent<SimpleObjectPool>().GetObject(pos);
            _tmpSave.Add(pieceLoading);
            pieceLoading.transform.SetParent(parent);
            Renderer render = pieceLoading.transform.Find("Floor").GetComponent<Renderer>();
            render.GetPropertyBlock(Prop);
            Prop.SetTexture("_tex", Texture2dGroups[LevelData.MaterialNum].Texture2DRandom[Random.Range(0, Texture2dGroups[LevelData.MaterialNum].Texture2DRandom.Length)]);
            render.SetPropertyBlock(Prop);
            return pieceLoading;
        }

        /// <summary>
        /// Creates only the node data through TreeNodePool; the visible brick comes later from
        /// InstantiateBrick. Each call draws from UnityEngine.Random, so changing the number or
        /// order of draws here changes the layout a saved seed rebuilds.
        /// </summary>
        private TreeNode InstantiateBrickNode(Vector3 pos)
        {
            Vector3 dir = new Vector3();
            if (!LevelData.IfRightAngle)
            {
                dir = new Vector3(0, 0, Random.Range(0, 360));
            }
            int r = Random.Range(0, Texture2dGroups[LevelData.MaterialNum].Texture2DBrickList.Length);
            // Flip −1 and unit-free scale mark a brick node; the texture index r chooses from the
            // brick list.
            TreeNode returnValue = GetComponent<TreeNodePool>().GetTreeNode(r, new Vector3(), dir, pos, -1, _treeId); _treeId++;
            return returnValue;
        }

        /// <summary>
        /// Gives a brick node its pooled object, rotation and stored brick texture, and leaves it
        /// active or inactive as asked. In curved mode the rotation is added with Rotate on top of
        /// the child's current rotation; in right-angle mode it is set outright.
        /// </summary>
        public void InstantiateBrick(TreeNode node, bool active)
        {
            GameObject brick = _floorTilesPool["FloorBrickNew"].GetComponent<SimpleObjectPool>().GetObject(node.Pos);
            _tmpSave.Add(brick);
            brick.transform.SetParent(transform);
            if (!LevelData.IfRightAngle)
                brick.transform.Find("Floor").Rotate(node.Rotate);
            else
            {
                brick.transform.Find("Floor").rotation = Quaternion.Euler(node.Rotate);
            }
            Renderer render = brick.transform.Find("Floor").GetComponent<Renderer>();
            render.GetPropertyBlock(Prop);
            Prop.SetTexture("_tex", Texture2dGroups[LevelData.MaterialNum].Texture2DBrickList[node.MaterialId]);
            render.SetPropertyBlock(Prop);
            brick.SetActive(active);
            node.myObject = brick;
        }

        /// <summary>
        /// Creates floor node data. In curved mode it also draws a flip choice of 0 to 2 and a
        /// scale of 1.0 or 1.1 from Random.Range(10, 12); right-angle cells keep flip 0 and scale
        /// 1. The tangent is stored as the node's rotation.
        /// </summary>
        private TreeNode InstantiateFloorNode(Vector3 pos, Vector3 dir)
        {
            Vector3 tmpScale = new Vector3(1, 1, 1);
            int switchF = 0;
            if (!LevelData.IfRightAngle)
            {
                switchF = Random.Range(0, 3);
                int rRange = Random.Range(10, 12);
                tmpScale = new Vector3(rRange / 10.0f, rRange / 10.0f, 1);
            }
            int r = Random.Range(0, Texture2dGroups[LevelData.MaterialNum].Texture2DList.Length);

            TreeNode returnValue = GetComponent<TreeNodePool>().GetTreeNode(r, tmpScale, dir, pos, switchF, _treeId); _treeId++;
            return returnValue;
        }

        /// <summary>
        /// Gives a floor node its pooled object. Flip 0 mirrors in x, 1 mirrors in y and 2 leaves
        /// the sprite as is. LookRotation aims the sprite's up axis along the path tangent stored
        /// in node.Rotate.
        /// </summary>
        public void InstantiateFloor(TreeNode node, bool active)
        {
            GameObject piece = _floorTilesPool["FloorSoilNew"].GetComponent<SimpleObjectPool>().GetObject(node.Pos);
            _tmpSave.Add(piece);
            piece.transform.SetParent(transform);
            Transform child = piece.transform.Find("Floor");

            if (!LevelData.IfRightAngle)
            {
                if (node.Flip == 0)
                {
                    child.GetComponent<SpriteRenderer>().flipX = true;
                }
                else if (node.Flip == 1)
                {
                    child.GetComponent<SpriteRenderer>().flipY = true;
                }
                child.localScale = node.Scale;
            }
            else
            {
                child.localScale = new Vector3(1, 1, 1);
            }

            if (piece != null)
            {
                piece.transform.Find("Floor").rotation = Quaternion.LookRotation(piece.transform.forward, node.Rotate);
            }

            Renderer render = child.GetComponent<Renderer>();
            render.GetPropertyBlock(Prop);
            Prop.SetTexture("_tex", Texture2dGroups[LevelData.MaterialNum].Texture2DList[node.MaterialId]);
            render.SetPropertyBlock(Prop);
            piece.SetActive(active);
            node.myObject = piece;
        }

        /// <summary>
        /// Decorates a node that carries a put index, orienting it toward the node's first child;
        /// the node needs a child and an object.
        /// </summary>
        public void InitScene(TreeNode node)
        {
            if (node.PutIndex != -1)
            {
                Vector3 dirP = node.adjNode[0].GetPos() - node.GetPos();
                SetScene(node.myObject.transform, dirP.normalized, _puts[node.PutIndex]);
            }
        }

        /// <summary>
        /// Empties the slot list first, so SetBackGround finds no squares to keep and generates
        /// every offset around the stored centre.
        /// </summary>
        public void InitPlayerPosAndBg(Vector3 pos)
        {
            GameDef.Get.PlayerUI.SetPos(pos);
            _instBackGround.Clear();
            SetBackGround(_cBgCtr);
        }

        /// <summary>
        /// Clears the old landmark and picks a new one by priority: forced dot, then a gold
        /// treasure event node, then a dot for floor, random or event cells, then treasure,
        /// monster, gain, shop or curse. Type-6 cells and type-4 cells matching none of these get
        /// no landmark. The "_1" variants are used at or above the maximum player level.
        /// </summary>
        public void InitSprite(TreeNode treeTmp, bool forceNull)
        {
            if (treeTmp.nodeEvent.type == 6)
            {
                return;
            }

            treeTmp.CleanLandMark();

            int spriteType = treeTmp.nodeEvent.type;
            GameObject landMark = null;

            if (forceNull)
            {
                landMark = _landMarkPool["Dot"].GetComponent<SimpleObjectPool>().GetObject(treeTmp.GetPos());
            }
            else if (treeTmp.nodeEvent.bEventNode && treeTmp.nodeEvent.index == 2)
            {
                landMark = _landMarkPool["TreasureGold"].GetComponent<SimpleObjectPool>().GetObject(treeTmp.GetPos());
            }
            else if (spriteType == 0 || treeTmp.nodeEvent.bRandom || treeTmp.nodeEvent.bEventNode)
            {
                landMark = _landMarkPool["Dot"].GetComponent<SimpleObjectPool>().GetObject(treeTmp.GetPos());
            }
            else if (spriteType == 3)
            {
                landMark = _landMarkPool["Treasure"].GetComponent<SimpleObjectPool>().GetObject(treeTmp.GetPos());
            }
            else if (spriteType == 1)
            {
                int monsterId = (int)treeTmp.nodeEvent.otherParams[0];
                // 无尽模式敌人加上8000 标记
                if (monsterId > 8000)
                {
                    monsterId -= 8000;
                }
                Debug.Log("#EndlessMode# monster id: " + (int)treeTmp.nodeEvent.otherParams[0] + " id: " + monsterId);
                landMark = _landMarkPool["Monster_" + monsterId].GetComponent<SimpleObjectPool>().GetObject(treeTmp.GetPos());
            }
            else if (spriteType == 4 && treeTmp.nodeEvent.otherParams[0] == 4)
            {
                if (playerM.Level >= GameDef.Get.MaxLevel)
                {
                    landMark = _landMarkPool["Gain_1"].GetComponent<SimpleObjectPool>().GetObject(treeTmp.GetPos());
                }
                else
                {
                    landMark = _landMarkPool["Gain"].GetComponent<SimpleObjectPool>().GetObject(treeTmp.GetPos());
                }
            }
            else if (spriteType == 4 && treeTmp.nodeEvent.otherParams[0] == 5)
            {
                landMark = _landMarkPool["Shop"].GetComponent<SimpleObjectPool>().GetObject(treeTmp.GetPos());
            }
            else if (spriteType == 4 && treeTmp.nodeEvent.otherParams[0] == 22 && treeTmp.nodeEvent.otherParams[1] < Utils.CurseNum)
            {
                if (playerM.Level >= GameDef.Get.MaxLevel)
                {
                    landMark = _landMarkPool["Curse_1"].GetComponent<SimpleObjectPool>().GetObject(treeTmp.GetPos());
                }
                else
                {
                    landMark = _landMarkPool["Curse"].GetComponent<SimpleObjectPool>().GetObject(treeTmp.GetPos());
                }
            }

            if (landMark != null)
            {
                treeTmp.SetLandMarkProperty(landMark, forceNull);
            }
        }

        /// <summary>
        /// Reads the world round from the endless upgrade data in the saved unlock state.
        /// </summary>
        public int GetRound()
        {
            return SingletonBehaviour<LoadSave>.Instance.Unlock.EndlessUpNewIns.GetWorldRound();
        }

        /// <summary>
        /// Returns 0 unless the handler reports true; with Params[0] = 2 it returns 2.
        /// </summary>
        public int GetAdditionalLevel()
        {
            bool keep = true;
            int additionalLevel = 0;
            if (OnGetAdtLevel?.Invoke().Result == keep)
            {
                additionalLevel += OnGetAdtLevel.Invoke().Params[0];
            }
            return additionalLevel;
        }

        /// <summary>
        /// Rebuilds the whole tree from the map seed. After a first path and fork, it extends
        /// 2^(RoundMax−1) − 2 leaves from a queue, two paths each, and marks final-round leaves as
        /// boss cells. It then finds the saved node by id, activates the cells around it, and
        /// places the player and background there. Example: RoundMax 4 gives 8 − 2 = 6 extensions.
        /// </summary>
        private void SetAllPoints()
        {
            _pathCount = 0;
            _treeId = 0;
            _bReverse = false;

            float listCount = Mathf.Pow(2, (LevelData.RoundMax - 1)) - 2;

            if (_mapSeed != 0)
            {
                Random.InitState(_mapSeed);
            }
            else
            {
                // A new seed is kept in _mapSeed, so SaveBoard can store it and a later Load
                // rebuilds this same map.
                _mapSeed = Random.Range(1, int.MaxValue);
                Random.InitState(_mapSeed);
            }

            Vector3 pFirst = new Vector3(0, 0, 0);
            Vector3 randomStart;

            Vector2 tmpStart = Random.insideUnitCircle;
            randomStart = tmpStart.normalized;
            if(LevelData.IfRightAngle)
            {
                // Right-angle maps always start straight down instead of in a random direction.
                randomStart = new Vector3(0, -1, 0); //turn down
            }

            Vector3 startP = randomStart.normalized; //start position

            Vector3 endP = pFirst + startP * (LevelData.PathLong - 3);  //random start point
            endP = new Vector3((int)endP.x, (int)endP.y, (int)endP.z);

            TreeNode centerNode = InstantiateBrickNode(pFirst);
            _treeStart = centerNode;
            TreeNode toAdd = InstantiateBrickNode(endP);
            _pathUse.Clear();
            // The branch-index pools are refilled before each fork, so the two paths of one fork
            // never share a branch, but different forks can.
            LevelData.Pathmap.ForEach(x =>
            {
                _pathUse.Add(x.Clone());
            });
            SetAPathFromAToB(centerNode, toAdd);

            endList.Clear();
            endQueue.Clear();
            endList = SetNewPointsAndPaths(toAdd);
            endList.ForEach(x =>
            {
                endQueue.Enqueue(x);
            });

            while (listCount != 0 && endQueue.Count != 0)
            {
                TreeNode toAddFrom = endQueue.Dequeue();
                _pathUse.Clear();
                LevelData.Pathmap.ForEach(x =>
                {
                    _pathUse.Add(x.Clone());
                });
                endList = SetNewPointsAndPaths(toAddFrom);
                endList.ForEach(x =>
                {
                    endQueue.Enqueue(x);
                });
                listCount--;
                // The two new leaves share one round, so checking the first decides both.
                if (endList[0].round == LevelData.RoundMax - 1) //最后一回合
                {
                    foreach (TreeNode item in endList)
                    {
                        if (item.nodeEvent != null)
                        {
                            item.nodeEvent.otherParams[0] = _bossIndex;
                            item.nodeEvent.bRandom = false;
                            item.bBoss = true;
                            item.nodeEvent.type = NodeEventType.NT_BOSS;
                        }
                    }
                }
            }

            treeQueue.Clear();
            {
                TreeNode toPlace = null;
                treeQueue.Enqueue(centerNode);
                while (treeQueue.Count > 0)
                {
                    TreeNode treeTmp = treeQueue.Dequeue();
                    // The centre is created first after _treeId is reset, so a blank save's NodeId
                    // 0 is matched immediately.
                    if (treeTmp.id == _curNodeId)
                    {
                        toPlace = treeTmp;
                        break;
                    }
                    if (treeTmp.adjNode.Count > 0)
                    {
                        treeTmp.adjNode.ForEach(x =>
                        {
                            treeQueue.Enqueue(x);
                        });
                    }
                }

                if (toPlace != null)
                {
                    toPlace.ActiveObject();
                    // Activates the chain behind the node up through single-child parents and the
                    // fork above it, so the path just walked stays visible.
                    TreeNode tmpNodeNoBranch = toPlace.parent;
                    while (tmpNodeNoBranch != null && tmpNodeNoBranch.adjNode.Count == 1)
                    {
                        tmpNodeNoBranch.ActiveObject();
                        tmpNodeNoBranch = tmpNodeNoBranch.parent;

                    }
                    if (tmpNodeNoBranch != null)
                    {
                        tmpNodeNoBranch.ActiveObject();
                    }
                    // Activates the chain ahead to the next leaf or fork and, at a fork, each
                    // branch up to its own next fork or leaf.
                    if (toPlace.adjNode.Count > 0)
                    {
                        TreeNode tmpNode = toPlace.adjNode[0];
                        while ((tmpNode != null && tmpNode.adjNode.Count == 1))
                        {
                            if (tmpNode != null)
                            {
                                tmpNode.ActiveObject();
                            }
                            tmpNode = tmpNode.adjNode[0];

                        }
                        if (tmpNode.adjNode.Count == 0)
                        {
                            if (tmpNode != null)
                            {
                                tmpNode.ActiveObject();
                            }
                        }
                        if (tmpNode != null && tmpNode.adjNode.Count == 2)
                        {
                            if (tmpNode != null)
                            {
                                tmpNode.ActiveObject();
                            }

                            tmpNode.adjNode.ForEach(x =>
                            {
                                TreeNode tmpNodeOut = x;
                                while ((tmpNodeOut != null && tmpNodeOut.adjNode.Count == 1))
                                {
                                    if (tmpNodeOut != null)
                                    {
                                        tmpNodeOut.ActiveObject();
                                    }
                                    tmpNodeOut = tmpNodeOut.adjNode[0];
                                }
                                if (tmpNodeOut != null && tmpNodeOut != null)
                                {
                                    tmpNodeOut.ActiveObject();
                                }
                            });
                        }
                    }
                }
                // Falls back to the centre when no node has the saved id.
                _currentNode = toPlace ?? centerNode;
                InitPlayerPosAndBg(_currentNode.GetPos());
            }
        }

        /// <summary>
        /// Returns every square queued by SetBackGround to its pool and starts a new queue.
        /// </summary>
        public void ReturnPieceBackground()
        {
            foreach (var t in _returnBgList)
            {
                t.GetComponent<PooledObject>().pool.ReturnObject(t);
            }
            _returnBgList = new List<GameObject>();
        }

        /// <summary>
        /// Re-centres the background grid. A live square sitting on one of the Utils.ListVector
        /// offsets from the new centre is kept, and that offset is marked as covered. Any other
        /// square is queued for return and its slot nulled. The coroutine then builds squares only
        /// for uncovered offsets. Both flag arrays hold nine entries, so the offset list and slot
        /// list are expected to stay within nine.
        /// </summary>
        private void SetBackGround(Vector3 center)
        {
            _cBgCtr = center;
            bool[] timeToHaveGround = new bool[9];
            bool[] timeToGenGround = new bool[9];

            //检查已有的，是否有地方已经够了
            int num = _instBackGround.Count;
            for (int i = 0; i < num; i++)
            {
                for (int j = 0; j < Utils.ListVector.Length; j++)
                {
                    if (_instBackGround[i].transform.position == center + Utils.ListVector[j] * BackGroundSize)
                    {
                        timeToHaveGround[i] = true;
                        timeToGenGround[j] = true;
                    }
                }
            }

            for (int i = 0; i < num; i++)
            {
                if (timeToHaveGround[i] == false)
                {
                    //没有就销毁
                    GameObject tmp = _instBackGround[i];
                    _returnBgList.Add(_instBackGround[i]);
                    _instBackGround[i] = null;
                }
            }

            //把空闲的list放满，也就是补齐没有的白色矩形超界变黑的区域
            if (_instBackGround.Count < 9)
            {
                for (int i = 0; i < 9; i++)
                {
                    _instBackGround.Add(null);
                }
            }
            StartCoroutine(SetBackGroundAndTree(center, timeToGenGround));
        }

        /// <summary>
        /// Builds each missing square with its texture and a cloud child, one per frame, and stores
        /// it in the first free slot. It then fills each new square with trees and floor tiles,
        /// waiting 0.2 s per square. Only at the end does it hide the loading window, unmute
        /// effects and send "MapGenerateEnd", so map generation is not complete until this
        /// coroutine finishes.
        /// </summary>
        private IEnumerator SetBackGroundAndTree(Vector3 centerOri, bool[] tmpSignForGen)
        {
            List<GameObject> tempSaveGround = new List<GameObject>();
            for (int i = 0; i < Utils.ListVector.Length; i++)
            {
                if (!tmpSignForGen[i])//生成对应矩形
                {
                    Vector3 center = centerOri + Utils.ListVector[i] * BackGroundSize;
                    GameObject instanceBackGround = _backGroundPool.GetComponent<SimpleObjectPool>().GetObject(center);
                    instanceBackGround.GetComponent<SpriteRenderer>().size = new Vector2(BackGroundSize, BackGroundSize);
                    instanceBackGround.GetComponent<Renderer>().material.SetTexture("_tex", BgImages[LevelData.BgImageNum]);
                    _tmpSave.Add(instanceBackGround);
                    instanceBackGround.transform.parent = transform;
                    tempSaveGround.Add(instanceBackGround);
                    GameObject instanceCloud = _cloudPool.GetComponent<SimpleObjectPool>().GetObject(center);
                    instanceCloud.transform.parent = instanceBackGround.transform;

                    yield return null;//返回信号
                    for (int j = 0; j < _instBackGround.Count; j++)
                    {
                        if (_instBackGround[j] == null)
                        {
                            _instBackGround[j] = instanceBackGround;
                            break;
                        }
                    }
                }
            }
            _treeReturnList = new List<Vector3>();

            // One tree-count set is chosen per call and shared by every new square.
            int id = LevelData.TreeNumList[Random.Range(0, LevelData.TreeNumList.Length)];
            for (int i = 0; i < tempSaveGround.Count; i++)
            {
                GameObject tempGround = tempSaveGround[i];
                Vector3 center = tempGround.transform.position;
                Vector3 size = tempGround.GetComponent<SpriteRenderer>().size;
                Transform parent = tempGround.transform;
                List<int> treeNumList = dataM.GetTreeNumsData(id).TreeNumList;
                List<int> map = new List<int>();
                Vector3 posLeftUp = center + new Vector3(-size.x / 2, -size.y / 2, 0);
                float step = size.x / LevelData.NumPerLine;
                for (int maxGrid = 0; maxGrid < LevelData.NumPerLine * LevelData.NumPerLine; maxGrid++)
                {
                    map.Add(maxGrid);
                }
                // Trees are placed only when the count list has an entry for every tree pool.
                if (treeNumList.Count >= _treePoolList.Count)
                {
                    for (int tree = 0; tree < _treePoolList.Count; tree++)
                    {
                        if (_treePoolList[tree].name.Contains("shu2_49") || _treePoolList[tree].name.Contains("shu2_50") || _treePoolList[tree].name.Contains("shu2_51"))
                        {
                            if (LevelData.RatioList.Length > 0)
                            {
                                float ratio = 0;
                                if (_treePoolList[tree].name.Contains("shu2_49"))
                                    ratio = LevelData.RatioList[0];
                                else if (_treePoolList[tree].name.Contains("shu2_50"))
                                    ratio = LevelData.RatioList[1];
                                else if (_treePoolList[tree].name.Contains("shu2_51"))
                                    ratio = LevelData.RatioList[2];
                                // These three pools fill a share of grid cells taken from
                                // RatioList instead of a count. Example: NumPerLine 10 gives 100
                                // cells, and ratio 0.2 places 20 trees on distinct cells.
                                for (int maxGrid = (int)(map.Count * ratio) - 1; maxGrid >= 0; maxGrid--)
                                {
                                    int ri = map[Random.Range(0, map.Count)];
                                    Vector3 p = posLeftUp + new Vector3(ri % LevelData.NumPerLine * step, ri / LevelData.NumPerLine * step, 0);
                                    map.Remove(ri);
                                    GameObject go = _treePoolList[tree].GetComponent<SimpleObjectPool>().GetObject(p);
                                    go.transform.SetParent(parent);
                                    _treeReturnList.Add(go.transform.position);
                                    // Lower objects get higher sorting orders and draw in front; y
                                    // = 2.5 gives −250.
                                    go.GetComponent<SpriteRenderer>().sortingOrder = -(int)(p.y * 100);
                                }
                            }
                        }
                        else
                        {
                            // Each count is a number of attempts; SetTrees can reject a point, so
                            // fewer trees may appear.
                            for (int treeTempNum = 0; treeTempNum < treeNumList[tree]; treeTempNum++)
                            {
                                if (tempGround != null)
                                {
                                    SetTrees(center, size, parent, _treePoolList[tree]);
                                }
                            }
                        }
                    }
                }

                // Tests every integer position in the square against the floor texture.
                for (int x = (int)(center.x - size.x / 2); x < (int)(center.x + size.x / 2); x++)
                {
                    for (int y = (int)(center.y - size.y / 2); y < (int)(center.y + size.y / 2); y++)
                    {
                        //取出对应floor的px
                        Color color = PosToPixel(new Vector2(x, y));
                        if (color.grayscale > LevelData.FloorGrayScale)
                            InstantiateRFloor(new Vector3(x, y, 0), parent);
                    }
                }
                yield return new WaitForSeconds(0.2f);
            }
            loadUIM.SetWindowNative();
            audioM.MuteEffects(false);
            mainProcedureM.ProcedureOwner.SendEvent("MapGenerateEnd");
        }

        /// <summary>
        /// Scales the position by FloorTiling and samples the floor texture at the fractional part.
        /// Example with tiling 0.1: (25, 13) becomes (2.5, 1.3), sampled at (0.5, 0.3). Negative
        /// positions truncate toward zero, giving a negative fraction.
        /// </summary>
        private Color PosToPixel(Vector2 pos)
        {
            Vector2 posP = pos * LevelData.FloorTiling;
            Vector2 tmp = posP - new Vector2((int)(posP.x), (int)(posP.y));
            Texture2D tempTex = FloorTexture;
            return tempTex.GetPixelBilinear(tmp.x, tmp.y);
        }

        /// <summary>
        /// Tries one tree at a random point within 50 units of the square's centre, rejecting
        /// points outside the square or closer than TreeDist to any tree already placed. Accepted
        /// trees get a random mirror and a scale of TreeScale[0] to TreeScale[1] − 1 tenths; {8,
        /// 12} gives 0.8 to 1.1.
        /// </summary>
        private void SetTrees(Vector3 center, Vector3 size, Transform parent, GameObject treeInst)
        {
            Vector3 randP = Random.insideUnitCircle * 50;
            randP += center;
            if (randP.x > center.x + size.x / 2 || randP.x < center.x - size.x / 2
                || randP.y > center.y + size.y / 2 || randP.y < center.y - size.y / 2)
            {
                return;
            }
            foreach (Vector3 pRet in _treeReturnList)
            {
                if (Vector3.Distance(randP, pRet) < LevelData.TreeDist)
                {
                    return;
                }
            }
            GameObject go = treeInst.GetComponent<SimpleObjectPool>().GetObject(randP);
            go.transform.SetParent(parent);
            _treeReturnList.Add(go.transform.position);
            go.GetComponent<SpriteRenderer>().sortingOrder = -(int)(randP.y * 100);

            int r1 = Random.Range(0, 2);
            go.transform.localScale = new Vector3(r1 != 0 ? go.transform.localScale.x : -go.transform.localScale.x,
                go.transform.localScale.y, go.transform.localScale.z);

            int r = Random.Range(LevelData.TreeScale[0], LevelData.TreeScale[1]);
            go.transform.localScale = new Vector3(go.transform.localScale.x * (r / 10.0f), go.transform.localScale.y * (r / 10.0f),
                go.transform.localScale.z);
        }

        /// <summary>
        /// Places a put's centre object on the node, its side object beside the path, and up to the
        /// configured number of each list object within put.Radius. Any spot closer than PutsDist
        /// to an earlier one is skipped rather than retried.
        /// </summary>
        private void SetScene(Transform parent, Vector3 dir, Put put)
        {
            Vector3 centerPos = parent.transform.position;
            if (put.ObjCenter != null)
            {
                GameObject go = put.ObjCenter.GetComponent<SimpleObjectPool>().GetObject(centerPos);
                go.GetComponent<SpriteRenderer>().sortingOrder = -(int)(go.transform.position.y * 100);
                go.transform.SetParent(parent);
            }
            if (put.ObjSide != null)
            {
                int distancePara = 4;
                Vector3 rotatedS = new Vector3();
                // The side object goes perpendicular to the path on the upper side: 4 units out,
                // or 2 when the perpendicular had to be flipped upward.
                Vector3 rotatedDir = new Vector3(-dir.y, dir.x, 0);
                rotatedS = rotatedDir.normalized;
                if (rotatedS.y < 0)
                {
                    rotatedS = -rotatedS;
                    distancePara = 2;
                }
                GameObject go = put.ObjSide.GetComponent<SimpleObjectPool>().GetObject(centerPos + (rotatedS * distancePara));
                Vector3 pos = go.transform.position;
                // Mirrored when it ends up left of the node.
                if (pos.x < parent.position.x)
                {
                    go.transform.localScale = new Vector3(-go.transform.localScale.x, go.transform.localScale.y, go.transform.localScale.z);
                }
                go.GetComponent<SpriteRenderer>().sortingOrder = -(int)(go.transform.position.y * 100);
                go.transform.SetParent(parent);
            }

            _scenePosList = new List<Vector3>();
            for (int i = 0; i < put.ObjList.Count; i++)
            {
                // Needs a _putsDic entry for this put with a count for each ObjList entry.
                for (int a = 0; a < _putsDic[put.Name][i]; a++)
                {
                    Vector3 radiusPs = Random.insideUnitCircle * put.Radius;
                    Vector3 randomPs = radiusPs + centerPos;
                    randomPs = new Vector3((int)randomPs.x, randomPs.y, 0);
                    bool ifYield = false; //Instantiate puts in certain range
                    foreach (Vector3 pRet in _scenePosList)
                    {
                        if (Vector3.Distance(randomPs, pRet) < LevelData.PutsDist)
                        {
                            ifYield = true;
                            break;
                        }
                    }
                    if (ifYield)
                    {
                        continue;
                    }
                    GameObject go = put.ObjList[i].GetComponent<SimpleObjectPool>().GetObject(randomPs);
                    go.transform.SetParent(parent);
                    _scenePosList.Add(go.transform.position);
                    go.GetComponent<SpriteRenderer>().sortingOrder = -(int)(go.transform.position.y * 100);

                    int s = Random.Range(0, 2);
                    if (s == 1)
                    {
                        go.transform.localScale = new Vector3(-go.transform.localScale.x, go.transform.localScale.y, go.transform.localScale.z);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the current node's round, not a path count.
        /// </summary>
        public int GetCurrentPath()
        {
            return _currentNode.round;
        }

        public int GetCurrentRound()
        {
            // Maps the path count to ceil(count / 2) before asking TreeNodePool for the level:
            // counts 3 and 4 both give 2.
            return TreeNodePool.GetTreeLevel((_pathCount % 2 != 0) ? ((_pathCount + 1) / 2) : (_pathCount / 2));
        }

        /// <summary>
        /// Cleans the pool's inactive instances, then destroys every child, iterating backwards.
        /// </summary>
        private void CleanChild(Transform parent)
        {
            _poolTmp = parent.GetComponent<SimpleObjectPool>();
            if (_poolTmp != null)
            { 
                _poolTmp.CleanInactiveInstances();
            }
            for (int i = parent.childCount - 1; i >= 0; i--)
            {
                GameObject go = parent.GetChild(i).gameObject;
                Destroy(go);
            }
        }

        /// <summary>
        /// Destroys landmark, tree and put pool contents and empties their maps so InitPool
        /// rebuilds them for the new level data. Floor, background and cloud pools are kept.
        /// </summary>
        private void CleanPool()
        {
            _poolParent = GameObject.Find("GameObjectPool");
            if (_landMarkPool.Count != 0)
            {
                for (int i = 0; i < _landMarkPool.Count; i++)
                {
                    foreach (KeyValuePair<string, GameObject> item in _landMarkPool)
                    {
                        CleanChild(item.Value.transform);
                    }
                }
                _landMarkPool.Clear();
            }
            if (_treePoolList.Count != 0)
            {
                for (int i = _treePoolList.Count - 1; i >= 0; i--)
                {
                    CleanChild(_treePoolList[i].transform);
                }
                _treePoolList.Clear();
            }

            GameObject putsPool = GameObject.Find(LevelData.PutsPoolName);
            for (int i = 0; i < putsPool.transform.childCount; i++)
            {
                Transform temp = putsPool.transform.GetChild(i);
                for (int j = 0; j < temp.childCount; j++)
                {
                    CleanChild(temp.GetChild(j));
                }
                // Cleared inside the loop, so this happens only when the puts pool has at least
                // one child.
                _puts.Clear();
                _putsDic.Clear();
            }
        }

        /// <summary>
        /// Fills each pool map from scene objects named in LevelData, skipping maps that are
        /// already filled. A put with more than one child has an optional "center" object plus list
        /// objects; a put with one child uses it as its side object. Duplicate names in PutsNumList
        /// make Dictionary.Add throw.
        /// </summary>
        private void InitPool()
        {
            _poolParent = GameObject.Find("GameObjectPool");
            if (_floorTilesPool.Count == 0)
            {
                GameObject floorPool = GameObject.Find(LevelData.FloorPoolName);
                for (int i = 0; i < floorPool.transform.childCount; i++)
                {
                    _floorTilesPool.Add(floorPool.transform.GetChild(i).name, floorPool.transform.GetChild(i).gameObject);
                }
            }
            if (_landMarkPool.Count == 0)
            {
                GameObject landMarkPoolName = GameObject.Find(LevelData.LandMarkPoolName);
                for (int i = 0; i < landMarkPoolName.transform.childCount; i++)
                {
                    _landMarkPool.Add(landMarkPoolName.transform.GetChild(i).name, landMarkPoolName.transform.GetChild(i).gameObject);
                }
            }

            if (_treePoolList.Count == 0)
            {
                GameObject treePoolName = GameObject.Find(LevelData.TreePoolName);
                for (int i = 0; i < treePoolName.transform.childCount; i++)
                {
                    _treePoolList.Add(treePoolName.transform.GetChild(i).gameObject);
                }
            }

            if (_backGroundPool == null)
            {
                _backGroundPool = GameObject.Find(LevelData.BgPoolName).transform.GetChild(0).gameObject;
            }

            if (_cloudPool == null)
            {
                _cloudPool = GameObject.Find(LevelData.CloudPoolName).transform.GetChild(0).gameObject;
            }

            GameObject putsPoolGO = GameObject.Find(LevelData.PutsPoolName);
            _puts.Clear();
            for (int i = 0; i < putsPoolGO.transform.childCount; i++)
            {
                Put tempPut = new Put { Name = putsPoolGO.transform.GetChild(i).name };
                if (putsPoolGO.transform.GetChild(i).childCount > 1)
                {
                    for (int j = 0; j < putsPoolGO.transform.GetChild(i).childCount; j++)
                    {
                        GameObject childGO = putsPoolGO.transform.GetChild(i).GetChild(j).gameObject;
                        if (childGO.name.Contains("center"))
                        {
                            tempPut.ObjCenter = childGO;
                        }
                        else
                        {
                            tempPut.ObjList.Add(childGO);
                        }
                    }
                }
                else
                {
                    tempPut.ObjSide = putsPoolGO.transform.GetChild(i).GetChild(0).gameObject;
                }
                _puts.Add(tempPut);
            }

            _putsDic.Clear();
            List<NumberList> numList = LevelData.PutsNumList;
            foreach (NumberList item in numList)
            {
                _putsDic.Add(item.Name, item.NumList);
            }
        }

        /// <summary>
        /// After death it writes seeds 0, node 0 and round −1, so Load builds a new map from the
        /// centre; RewardCount survives unless the death is real. Otherwise it stores the live
        /// seeds, position and counters so Load can replay the same map.
        /// </summary>
        public BoardSave SaveBoard()
        {
            print("#BoardEndless# AfterDead: " + AfterDead);
            BoardSave save = new BoardSave { AfterDead = AfterDead, RealDead = RealDead };
            if (AfterDead)
            {
                save.CurCenter = new Vector3();
                save.SeedCreateMap = 0;
                save.SeedCreateEvt = 0;
                save.SeedCreateDice = 0;
                save.NodeId = 0;
                save.RandomBattleCounter = 0;
                save.EquipCounter = 0;
                save.GetEquipProbability = 0;
                save.CurRound = -1;
                save.RewardCount = RealDead ? 0 : RewardCount;//防止重复投掷 通关奖励,当真实死亡的时候， 为0
                save.LastOneIsBattle = false;
            }
            else
            {
                save.CurCenter = _cBgCtr;
                save.SeedCreateMap = _mapSeed;
                save.SeedCreateEvt = EvtSeed;
                save.SeedCreateDice = DiceSeed;
                save.NodeId = _currentNode.id;
                save.RandomBattleCounter = _randomBattleCounter;
                save.EquipCounter = EquipCounter;
                save.GetEquipProbability = GetEquipProbability;
                save.CurRound = _lastRound;
                save.RewardCount = RewardCount;
                save.LastOneIsBattle = _lastOneIsBattle;
            }

            return save;
        }

        /// <summary>
        /// Applies endless upgrades for a real death, resets state from the save, rebuilds pools,
        /// then regenerates the map. ResetAll must come before SetAllPoints, which reads the
        /// restored seed and node id. InitPool must come first too, because the background
        /// coroutine it starts uses the pools.
        /// </summary>
        public void Load(BoardSave boardSave)
        {
            if (boardSave.RealDead)
            {
                GameDef.Get.MissionIns.Init();
            }

            bool ifEndless = SingletonBehaviour<LoadSave>.Instance.Unlock.Cmode == (int)Mode.Endless;
            OnBoardLoad?.Invoke(SingletonBehaviour<LoadSave>.Instance.Unlock.Cmode);

            //无尽模式升级属性：
            if (ifEndless && boardSave.RealDead)
            {
                Debug.Log("#EndlessMode# 升级了属性, 需要确认是否在人物初始化后升级属性，而不是继续叠加");
                LoadSave tmpLoad = SingletonBehaviour<LoadSave>.Instance;
                EndlessUpNew tmpEndless = tmpLoad.Unlock.EndlessUpNewIns;
                // Example: AbiLevel[0] = 3 with HpUp 10 adds 30 to base Hp; crit adds the level
                // times CritUpP/100 rounded to two places, so CritUpP 5 gives 0.05 per level.
                int hp = tmpEndless.AbiLevel[0] * GameDef.Get.EndlessParamIns.HpUp;
                int attack = tmpEndless.AbiLevel[1] * GameDef.Get.EndlessParamIns.AttackUp;
                int armor = tmpEndless.AbiLevel[2] * GameDef.Get.EndlessParamIns.ArmorUpP;
                float crit = tmpEndless.AbiLevel[3] * (float)Math.Round(GameDef.Get.EndlessParamIns.CritUpP / 100f, 2);
                Debug.Log("#EndlessMode# hpmax:" + hp + " attack:" + attack + " armor:" + armor + " crit:" + crit);

                christinaM.Player.GetAttribute(AttributeName.Hp).BaseValue += hp;
                playerM.UpdateHp(tmpEndless.AbiLevel[0] *  GameDef.Get.EndlessParamIns.HpUp);
                buildUpM.IfGo = true;

                christinaM.Player.GetAttribute(AttributeName.Attack).BaseValue += attack;
                christinaM.Player.GetAttribute(AttributeName.InitArmor).BaseValue += armor;
                christinaM.Player.GetAttribute(AttributeName.CritMultiple).BaseValue += crit;
            }

            if (ifEndless)
            {
                EndlessUpNew upNew = SingletonBehaviour<LoadSave>.Instance.Unlock.EndlessUpNewIns;
                // Each ability at or above LevelUnlock grants its gift; outside endless mode only
                // the Hp switch is cleared.
                evtM.EndlessHpMaxUpSwitch = upNew.AbiLevel[0] >= GameDef.Get.EndlessParamIns.LevelUnlock;
                if (upNew.AbiLevel[1] >= GameDef.Get.EndlessParamIns.LevelUnlock)
                {
                    christinaM.Player.AddGift(0, GameDef.Get.EndlessParamIns.AttackUnlockAb);
                }
                if (upNew.AbiLevel[2] >= GameDef.Get.EndlessParamIns.LevelUnlock)
                {
                    christinaM.Player.AddGift(1, GameDef.Get.EndlessParamIns.ArmorUnlockAb);
                }
                if (upNew.AbiLevel[3] >= GameDef.Get.EndlessParamIns.LevelUnlock)
                {
                    christinaM.Player.AddGift(2, GameDef.Get.EndlessParamIns.CritUnlockAb);
                }
            }
            else
            {
                evtM.EndlessHpMaxUpSwitch = false;
            }

            SingletonBehaviour<LoadSave>.Instance.Unlock.AddStoryCollect(1600);
            SingletonBehaviour<LoadSave>.Instance.Unlock.HardLevelAchieveUnlock();
            SingletonBehaviour<LoadSave>.Instance.Unlock.CheckAllUnlock();
            ResetAll(boardSave);
            CleanPool();
            InitPool();
            Resources.UnloadUnusedAssets();
            SteamUtils.CleanAllWhenStart();
            GameDef.Get.TreasureCounter = 0;
            SetAllPoints();
            // Assigned after the map is rebuilt; on a death save the battle counter and random
            // event pool are cleared as well.
            AfterDead = boardSave.AfterDead;
            if (boardSave.AfterDead)
            {
                GameDef.Get.BattleCounter = 0;
                evtM.RandomEvtPool.Clear();
            }
            if (playerM.Level == GameDef.Get.MaxLevel - 1) { SteamUtils.UnlockComeLevelMax(); }
            movingUIM.InitProgressBar();
            movingUIM.SetCurrentMode();
            movingUIM.SetCurrentKilledBoss();
            Debug.Log("#BoardAlloc# After Init Done" + GC.GetTotalMemory(true)
                                                     + " Level:" + playerM.Level);
        }

        //根据死亡次数等计算最终金币数
        public int SetRewardMoney(int rewardBase)
        {
            return (int)(rewardBase * Mathf.Pow(RewardMul, RewardCount));
        }

        public void InitDiceSeed()
        {
            ZzRandom.InitState(DiceSeed);
        }

        /// <summary>
        /// A new seed is drawn and saved only when none exists and the player is not on the
        /// tutorial level; ZzRandom is seeded either way, with 0 on the tutorial level.
        /// </summary>
        public void GenerateDiceSeedAndSave()
        {
            if (DiceSeed == 0 && playerM.Level != -1) // when not seed and not init level
            {
                DiceSeed = Random.Range(1, int.MaxValue);
                SingletonBehaviour<LoadSave>.Instance.Save();
            }
            ZzRandom.InitState(DiceSeed);
        }

        /// <summary>
        /// Reuses a stored dice seed, or creates and saves one.
        /// </summary>
        public void RunDiceSeed()
        {
            if (DiceSeed == 0) // when not seed
            {
                GenerateDiceSeedAndSave();
            }
            else
            {
                InitDiceSeed();
            }
        }

        public void InitEvtSeed()
        {
            Debug.Log("#Board Seed# EvtSeed" + EvtSeed);
            ZzRandom.InitState(EvtSeed);
        }

        /// <summary>
        /// Clears the event seed and saves, except on the tutorial level.
        /// </summary>
        public void CleanEvtSeedAndSave()
        {
            if (playerM.Level != -1)
            {
                EvtSeed = 0;
                SingletonBehaviour<LoadSave>.Instance.Save();
            }
        }

        /// <summary>
        /// Draws a new event seed under the same rule as dice seeds, then seeds ZzRandom.
        /// </summary>
        public void GenerateEvtSeedAndSave() // init when not init level
        {
            if (EvtSeed == 0 && playerM.Level != -1) // when not seed
            {
                EvtSeed = Random.Range(1, int.MaxValue);
                if (_currentNode.nodeEvent.otherParams[1] != -Utils.SplitNum) // level can not have SplitStage
                {
                    SingletonBehaviour<LoadSave>.Instance.Save();
                }
            }
            ZzRandom.InitState(EvtSeed);
        }

        private void SetLevelData(int level)
        {
            LevelData = dataM.GetMapLevelData(level);
        }

        /// <summary>
        /// Restores seeds, round and battle flag from the save. After a death, equip and battle
        /// counters restart from level data; otherwise their saved values are used. It then returns
        /// every tracked pooled object not already under its pool, and every node of the old tree,
        /// and clears the board lists for a rebuild.
        /// </summary>
        private void ResetAll(BoardSave load)
        {
            Debug.Log("#BoardAlloc# Before Clean" + GC.GetTotalMemory(true));
            load.Print();
            _curNodeId = load.NodeId;
            _mapSeed = load.SeedCreateMap;
            EvtSeed = load.SeedCreateEvt;
            DiceSeed = load.SeedCreateDice;
            _lastRound = load.CurRound;
            _lastOneIsBattle = load.LastOneIsBattle;
            if (load.AfterDead)
            {
                EquipCounter = LevelData.MaxEquipNum;
                GetEquipProbability = showUIM.Probability;
                _randomBattleCounter = LevelData.RandomMonsterMax;
            }
            else
            {
                EquipCounter = load.EquipCounter;
                GetEquipProbability = load.GetEquipProbability;
                _randomBattleCounter = load.RandomBattleCounter;
            }
            RewardCount = load.RewardCount;
            _playerIns = playerM.gameObject;
            _bossIndex = GameDef.Get.GetBossIndex();

            _currentNode = null;
            _waitingNodes = new List<TreeNode>();
            _destroyNodeList = new List<TreeNode>();
            _cBgCtr = load.CurCenter;

            _instBackGround = new List<GameObject>();
            _returnBgList = new List<GameObject>();
            _pathUse.Clear();
            _endlessMonsterPool.Clear();

            // 0 消除曾经的
            for (int i = _tmpSave.Count - 1; i >= 0; i--)
            {
                if (_tmpSave[i].transform.parent != _tmpSave[i].GetComponent<PooledObject>().pool.gameObject.transform)
                {
                    _tmpSave[i].GetComponent<PooledObject>().pool.ReturnObject(_tmpSave[i]);
                }
                _tmpSave.RemoveAt(i);
            }

            Queue<TreeNode> treeQueue = new Queue<TreeNode>();
            if (_treeStart != null)
            {
                treeQueue.Enqueue(_treeStart);
                TreeNode treeTmp;
                while (treeQueue.Count > 0)
                {
                    treeTmp = treeQueue.Dequeue();
                    if (treeTmp.adjNode.Count > 0)
                    {
                        treeTmp.adjNode.ForEach(x =>
                        {
                            treeQueue.Enqueue(x);
                        });
                    }
                    GetComponent<TreeNodePool>().ReturnTreeNode(treeTmp);
                }
            }
            _treeStart = null;
            Debug.Log("#BoardAlloc# Before" + GC.GetTotalMemory(true));
        }

        /// <summary>
        /// Inspector button that rebuilds PutsNumList with zero counts for each put with more than
        /// one child. Only the first child is tested for "center" and left out of the count, so
        /// saved counts are lost.
        /// </summary>
        [Button("初始化Pool的NumberList")]
        private void InitPoolNumList()
        {
            LevelData.PutsNumList.Clear();
            GameObject go = GameObject.Find("PutsPool");
            for (int i = 0; i < go.transform.childCount; i++)
            {
                if (go.transform.GetChild(i).childCount > 1)
                {
                    NumberList tmpNum = new NumberList();
                    bool ifCenter = go.transform.GetChild(i).GetChild(0).name.Contains("center");
                    int count = go.transform.GetChild(i).childCount;
                    if (ifCenter) { count--; }
                    tmpNum.Name = go.transform.GetChild(i).name;
                    tmpNum.NumList = new int[count];
                    LevelData.PutsNumList.Add(tmpNum);
                }
            }
        }

        /// <summary>
        /// Writes "_light" to the landmark renderers of a cell object with more than two children.
        /// A monster under the third child gets its own renderer or each child's. Otherwise the
        /// gain, curse and dot landmarks plus the third child's renderer are tinted. Highlighting
        /// passes LightColor and RecoverWatingNodes passes black.
        /// </summary>
        public void SetLandMarkMaterial(GameObject myObject, Color color)
        {
            if (myObject.transform.childCount > 2)
            {
                List<Renderer> reList = new List<Renderer>();
                Transform monsterTF = myObject.transform.GetChild(2).Find("Monster");
                if (monsterTF != null)   //monster multi color change
                {
                    if (monsterTF.GetComponent<Renderer>() != null)
                    {
                        reList.Add(monsterTF.GetComponent<Renderer>());
                    }
                    else if (monsterTF.childCount > 0)
                    {
                        for (int i = 0; i < monsterTF.childCount; i++)
                        {
                            reList.Add(monsterTF.GetChild(i).GetComponent<Renderer>());
                        }
                    }
                }
                else
                {
                    monsterTF = myObject.transform.Find("Gain(Clone)");
                    if (monsterTF != null)
                    {
                        reList.Add(monsterTF.GetChild(0).GetComponent<Renderer>());
                    }
                    monsterTF = myObject.transform.Find("Curse(Clone)");
                    if (monsterTF != null)
                    {
                        reList.Add(monsterTF.GetChild(0).GetComponent<Renderer>());
                    }
                    monsterTF = myObject.transform.Find("Dot(Clone)");
                    if (monsterTF != null)
                    {
                        reList.Add(monsterTF.GetComponent<Renderer>());
                    }
                    reList.Add(myObject.transform.GetChild(2).GetComponent<Renderer>());
                }

                if (reList.Count > 0)
                {
                    foreach (Renderer t in reList)
                    {
                        t.GetPropertyBlock(Prop);
                        Prop.SetColor("_light", color);
                        t.SetPropertyBlock(Prop);
                    }
                }
            }
        }
    }
}
