/*
 * Recycles TreeNode instances through a stack. GetTreeNode pops a node and resets it with SetNode,
 * or builds a new one when the stack is empty. ReturnTreeNode releases the node's GameObject to
 * that object's own pool and unlinks the node before pushing it back. GetTreeLevel is a separate
 * helper that maps a 1-based binary-tree index to its row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Anima2D;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.LoadSave;
using RensaNix.SyreTia.GameFramework.Template;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map
{
    public class TreeNodePool : MonoBehaviour
    {
        //树结点实例化时使用对象池的实例化方法
        private Stack<TreeNode> inactiveInstances = new Stack<TreeNode>();  // 非活动部分树结点实例
        /// <summary>
        /// Counts only nodes created with new; reuse and returns do not change it.
        /// </summary>
        private int counter = 0;

        public TreeNode GetTreeNode(int materialId,
                                    Vector3 scale,
                                    Vector3 rotate,
                                    Vector3 pos,
                                    int flip,
                                    int id)
        {
            TreeNode toReuse = null;

            if (inactiveInstances.Count > 0)  // 有旧实例可用
            {
                toReuse = inactiveInstances.Pop();  // 出栈
                toReuse.SetNode(materialId, scale, rotate, pos, flip, id);
            }
            else  // 没有旧实例可用,创造新实例
            {
                counter++;
                toReuse = new TreeNode(materialId, scale, rotate, pos, flip, id);
            }

            return toReuse;
        }

        public void ReturnTreeNode(TreeNode toReturn)
        {
            // 回收对象前先隐藏对象
            if( toReturn.myObject != null &&
                toReturn.myObject.transform.parent != ((PooledObject)toReturn.myObject.GetComponent("PooledObject")).pool.gameObject.transform )
                ((PooledObject)toReturn.myObject.GetComponent("PooledObject")).pool.ReturnObject(toReturn.myObject);

            toReturn.myObject = null;
            toReturn.adjNode.Clear();
            toReturn.parent = null;
            // The event is dropped here; SetNode builds a fresh one when the node is reused.
            toReturn.nodeEvent = null;
            // 将树结点放进栈中
            inactiveInstances.Push(toReturn);
        }








        //获取树节点所在的行数
        public static int GetTreeLevel(int mapIndex)
        {
            // Returns floor(log2(mapIndex)) + 1 for positive indexes: 1 gives 1, 2 and 3 give 2,
            // and 5 falls in 4..7 at i=2 and gives 3. Zero and negative values give 0.
            if (mapIndex == 0)
            {
                return 0;
            }
            if (mapIndex == Mathf.Pow(2, 0))
            {
                return 1;
            }
            for (int i = 1; i < 100; i++)
            {
                if (mapIndex >= Mathf.Pow(2, i) && mapIndex <= Mathf.Pow(2, i + 1) - 1)
                {
                    return i + 1;
                }
            }
            return 0;
        }
    }
}
