/*
 * Finds a child mesh once in Awake, then lets callers swap the texture on its material.
 */
using UnityEngine;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Role
{
    /// <summary>
    /// 角色模型
    /// </summary>
    public class RoleModel : MonoBehaviour
    {
        private MeshRenderer _meshRenderer;
       

        private void Awake()
        {
            // The search is by name, so SetSurface only works if a descendant named "polySurface2"
            // with a MeshRenderer exists and Awake has run.
            var wenli=this.transform.RecursiveFind("polySurface2");
            _meshRenderer=wenli.GetComponent<MeshRenderer>();
        }

        public void SetSurface(Texture2D texture2D)
        {
            // Reading .material gives this renderer its own material copy, so other objects
            // sharing the material keep their texture.
            _meshRenderer.material.SetTexture("_tex",texture2D);
        }
    }
}
