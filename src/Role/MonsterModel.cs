/*
 * A role model with two decoration objects, a mesh and an image, that ShowDecorations turns on or
 * off together.
 */
using UnityEngine;

namespace RensaNix.SyreTia.Role
{
    public class MonsterModel : RoleModel
    {
        [SerializeField]
        private GameObject _meshDecoration;
        [SerializeField]
        private GameObject _imageDecoration;

        public void ShowDecorations(bool visible)
        {
            _meshDecoration.SetActive(visible);
            _imageDecoration.SetActive(visible);
        }
    }
}
