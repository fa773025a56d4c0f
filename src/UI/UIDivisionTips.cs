/*
 * Fills its text with the localized split message, formatted with the given number.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
namespace RensaNix.SyreTia.UI
{
    public class UIDivisionTips : MonoBehaviour
    {
        public TextMeshProUGUI Text;
        public void SetDivisionNum(int num)
        {
            Text.text = string.Format(ScriptLocalization.UI_BattleTips.Split, num);
        }
    }
}
