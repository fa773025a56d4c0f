/*
 * Shows how many cards are in a role's deck in the TotalAmount text. BindRole must be called
 * before UpdateInfo, which reads the count each time it runs and does not track changes.
 */
using TMPro;
using UnityEngine;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.UI
{
    public class UIDiceRepository : MonoBehaviour
    {
        private TextMeshProUGUI _textTotalAmount;

        private RoleEntity _roleEntity;

        public UIDiceRepository()
        {
        }

        void Awake()
        {
            // Requires a TotalAmount child with a TextMeshProUGUI.
            _textTotalAmount = transform.RecursiveFind("TotalAmount").GetComponent<TextMeshProUGUI>();
        }

        public void BindRole(RoleEntity roleEntity)
        {
            _roleEntity = roleEntity;
        }

        public void UpdateInfo()
        {
            _textTotalAmount.text = _roleEntity.CardDeck.Count().ToString();
        }

    }
}
