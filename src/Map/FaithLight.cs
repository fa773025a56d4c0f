/*
 * While the pointer hovers an interactable button, shows the sibling object named Light; leaving
 * always hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems; 

namespace RensaNix.SyreTia.Map
{
    public class FaithLight : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public void OnPointerExit(PointerEventData eventData)
        {
            transform.parent.Find("Light").gameObject.SetActive(false);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (GetComponent<Button>().interactable)
            {
                transform.parent.Find("Light").gameObject.SetActive(true);
            }
        }
    }
}
