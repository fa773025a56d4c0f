// Stand-in for Anima2D's SpriteMeshInstance (a skinned sprite renderer), written from the game's use: it holds
// its sorting order (nothing is drawn).
using UnityEngine;

namespace Anima2D
{
    public class SpriteMeshInstance : MonoBehaviour
    {
        [SerializeField] private int _sortingOrder;

        public int sortingOrder
        {
            get { return _sortingOrder; }
            set { _sortingOrder = value; }
        }
    }
}
