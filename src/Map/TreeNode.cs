/*
 * Holds one map tree node: its tile transform data, its event, links to its parent and adjacent
 * nodes, and the pooled GameObject that shows it. Nodes are created by the constructor or reset by
 * SetNode, linked with AddChild, and then shown by ActiveObject, which asks BoardManager to build
 * the tile, its sprite and its scene. SetLandMarkProperty attaches landmark objects under myObject
 * and CleanLandMark releases them. NativeObject hands myObject back to its pool.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Anima2D;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map
{
    public class TreeNode
    {
        // 特性
        public int id;
        public Data.Event.EventData nodeEvent;  // 保存事件的信息

        public bool bBoss;

        public bool bBranch;  // 判断是否是树干的分支节点
        public List<TreeNode> adjNode;  // 指向该节点的的相邻节点
        public TreeNode parent;  // 当前节点的树节点
        public GameObject myObject;  // 地板上面实例化出来的对象
        public int whichBranch;  // 属于树结构的哪个分支,若是分支进入的第一个节点，则编号为1，从左往右依次加1
        /// <summary>
        /// Set to -1 by both the constructor and SetNode.
        /// </summary>
        public int PutIndex = -1;
        public int step; // 表示节点的深度 
        public int round;  // 若在树结构中被访问过则不再被访问

        // 特性所需参数
        public int MaterialId;
        public Vector3 Scale;
        public Vector3 Rotate;
        public Vector3 Pos;
        /// <summary>
        /// A value of -1 makes ActiveObject build a brick instead of a floor.
        /// </summary>
        public int Flip;

        public TreeNode(int materialId,
                        Vector3 scale,
                        Vector3 rotate,
                        Vector3 pos,
                        int flip,
                        int ID)
        {
            this.id = ID;
            this.nodeEvent = new Data.Event.EventData();
            this.adjNode = new List<TreeNode>();
            this.step = 0;
            this.bBoss = false;
            this.bBranch = false;
            this.round = 0;
            this.Scale = scale;
            this.Rotate = rotate;
            this.Pos = pos;
            this.Flip = flip;
            this.MaterialId = materialId;
            PutIndex = -1;
        }

        //树节点对象的初始化（对象池使用）
        public void SetNode(int materialId,
                        Vector3 scale,
                        Vector3 rotate,
                        Vector3 pos,
                        int flip,
                        int ID)
        {
            // Resets every field the constructor sets, including a fresh event and an empty
            // adjacency list, so a node taken from TreeNodePool keeps nothing from its previous
            // use; parent and myObject are not touched here.
            this.id = ID;
            this.nodeEvent = new Data.Event.EventData();
            this.adjNode = new List<TreeNode>();
            this.step = 0;
            this.bBoss = false;
            this.bBranch = false;
            this.round = 0;  
            this.Scale = scale;
            this.Rotate = rotate;
            this.Pos = pos;
            this.Flip = flip;
            this.MaterialId = materialId;
            PutIndex = -1;
        }

        public void AddChild(TreeNode treeChild)
        {
            // The link goes one way in the list and sets the back-pointer; this node is not added
            // to the child's own adjNode.
            adjNode.Add(treeChild);
            treeChild.parent = this;  // 将选定的子节点的父节点设为该节点
        }

        public Vector3 GetPos()
        {
            return Pos;
        }

        public void SetLandMarkProperty(GameObject tmp, bool forceNull)
        {
            // Landmark tint used when forceNull is true; otherwise the material is set to black.
            Color col = new Color(0.6f, 0.4f, 0);
            Transform monsterTrans = tmp.transform.Find("Monster");
            // Depth sorting follows world y. Each part keeps its prefab sortingOrder offset,
            // shifted down by y*100 truncated to int, so y=1.5 gives the prefab order minus 150.
            // The prefab's renderers are matched by index, so tmp and its prefab must have the
            // same parts in the same order.
            if (monsterTrans!=null && monsterTrans.childCount>0)
            {
                SpriteMeshInstance[] monsterRender = monsterTrans.GetComponentsInChildren<SpriteMeshInstance>();
                Transform tmpTransform = tmp.GetComponent<PooledObject>().pool.prefab.transform.Find("Monster");
                SpriteMeshInstance[] tmpMonsterRender = tmpTransform.GetComponentsInChildren<SpriteMeshInstance>();

                for (int i = 0; i < monsterRender.Length; i++)
                {
                    monsterRender[i].sortingOrder = tmpMonsterRender[i].sortingOrder - (int)(tmp.transform.position.y * 100);
                }
                tmp.GetComponent<Animator>().enabled = true;
                // A random normalized start time keeps several landmarks from playing the loop in
                // step.
                tmp.GetComponent<Animator>().Play("daiji", 0, Random.Range(0f, 1f));
                // The yy_1 child is placed one order below the base so it draws behind; at y=1.5
                // that is -151.
                tmp.transform.Find("yy_1").GetComponent<SpriteRenderer>().sortingOrder = -(int)(tmp.transform.position.y * 100) - 1;
            }
            else if (monsterTrans != null && monsterTrans.GetComponent<SpriteMeshInstance>() != null)
            {
                monsterTrans.GetComponent<SpriteMeshInstance>().sortingOrder = -(int)(tmp.transform.position.y * 100);
                tmp.GetComponent<Animator>().enabled = true;
                tmp.GetComponent<Animator>().Play("daiji", 0, Random.Range(0f, 1f));
                tmp.transform.Find("yy_1").GetComponent<SpriteRenderer>().sortingOrder = -(int)(tmp.transform.position.y * 100) - 1;
            }
            else if (tmp.GetComponent<SpriteRenderer>() != null)  // Bonus 元素通常会是这种情况
            {
                tmp.GetComponent<SpriteRenderer>().sortingOrder = -(int)(tmp.transform.position.y * 100);

                if (tmp.name.Contains("Gain") || tmp.name.Contains("Curse"))
                    tmp.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -(int)(tmp.transform.position.y * 100);
            }

            // Parenting under myObject is what lets CleanLandMark find the landmark later as a
            // child of the tile.
            tmp.transform.parent = myObject.transform;
            tmp.transform.localScale = new Vector3(0.042f, 0.042f, 1);
            GameManagerEntry.GetManager<BoardManager>().SetLandMarkMaterial(myObject, forceNull ? col : Color.black);
        }

        /// <summary>
        /// Treats the child at index 2 as the landmark and returns it to its own pool. With two or
        /// fewer children nothing happens, and only that one child is removed.
        /// </summary>
        public void CleanLandMark()
        {
            // 先清空地标标记
            if (myObject.transform.childCount > 2)
                myObject.transform.GetChild(2).GetComponent<PooledObject>().pool.ReturnObject(myObject.transform.GetChild(2).gameObject);
        }

        //控制树节点的行为
        public void ActiveObject()
        {

            // 激活对象前先更改该对象的相关信息
            BoardManager boardManager = GameManagerEntry.GetManager<BoardManager>();
            // Flip -1 selects a brick tile and any other value a floor. myObject must be set once
            // this call returns, since it is used right after.
            if (this.Flip == -1)
            {
                boardManager.InstantiateBrick(this, true);
            }
            else
            {
                boardManager.InstantiateFloor(this, true);
            }

            // 激活对象
            this.myObject.SetActive(true);
            // Stores the node id on the Floor child's trigger so the trigger can refer back to
            // this node.
            this.myObject.transform.Find("Floor").GetComponent<FloorTrigger>().TreeId = this.id;

            // 初始化精灵
            boardManager.InitSprite(this, false);

            // 初始化场景
            boardManager.InitScene(this);
        }

        public void NativeObject()
        {
            // Clearing myObject afterwards makes TreeNodePool.ReturnTreeNode skip a second return
            // of the same object.
            this.myObject.GetComponent<PooledObject>().pool.ReturnObject(this.myObject);
            this.myObject = null;
        }
    }
}
