// Stand-in for I2 Localization's Localize component, written from the game's use: it holds a term and, when
// enabled and whenever LocalizationManager localizes all, puts the term's translation into the text
// (a TextMesh Pro text) on its GameObject.
using TMPro;
using UnityEngine;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public string mTerm = string.Empty;

        public string Term
        {
            get { return mTerm; }
            set
            {
                mTerm = value;
                OnLocalize(true);
            }
        }

        private void Awake()
        {
            if (!LocalizationManager.Localizers.Contains(this))
            {
                LocalizationManager.Localizers.Add(this);
            }
        }

        private void OnEnable()
        {
            OnLocalize(false);
        }

        private void OnDestroy()
        {
            LocalizationManager.Localizers.Remove(this);
        }

        /// <summary>Sets the text to the term's translation; without force only while active and enabled. A term
        /// that no source has leaves the text as it is.</summary>
        internal void OnLocalize(bool force)
        {
            if (!this || (!force && !isActiveAndEnabled) || string.IsNullOrEmpty(mTerm))
            {
                return;
            }
            string translation = LocalizationManager.GetTranslation(mTerm);
            TMP_Text target = GetComponent<TMP_Text>();
            if (translation != null && target != null)
            {
                target.text = translation;
            }
        }
    }
}
