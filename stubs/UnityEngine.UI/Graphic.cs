// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic and Image, written from the game's use: they hold their
// colour, material and sprite (nothing is drawn).
using Stubs;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A UI element that is drawn: its colour (white by default) and material.</summary>
    public abstract class Graphic : UIBehaviour
    {
        private static Material _defaultMaterial;

        [SerializeField] private Color _color = Color.white;
        [SerializeField] private Material _material;

        public virtual Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        /// <summary>The material set on it, else the shared default UI material.</summary>
        public virtual Material material
        {
            get
            {
                if (_material != null)
                {
                    return _material;
                }
                if (_defaultMaterial == null)
                {
                    _defaultMaterial = new Material {name = "Default UI Material"};
                }
                return _defaultMaterial;
            }
            set { _material = value; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic, IDescribed
    {
        [SerializeField] private Sprite _sprite;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        public string Describe()
        {
            return _sprite != null ? $"sprite \"{_sprite.name}\"" : "";
        }
    }
}
