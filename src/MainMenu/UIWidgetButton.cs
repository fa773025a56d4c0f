/*
 * Wraps a Button and its child TextMeshPro text so that disabling the button also changes the
 * text's alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace RensaNix.SyreTia.MainMenu{
public class UIWidgetButton 
{
    public Button Button;
    public TextMeshProUGUI Text;
    float _textColorOriginalAlpha;
    /// <summary>
    /// Stays 0 until SetTextInteractableColorAlpha is called, so disabled text is fully transparent
    /// by default.
    /// </summary>
    float _textColorInteractableAlpha;

    public UIWidgetButton(Button button){
        Button = button;
        Text = button.GetComponentInChildren<TextMeshProUGUI>();
        // The alpha captured here is what SetInteractable(true) restores.
        _textColorOriginalAlpha = Text.color.a;
    }
    public void SetTextInteractableColorAlpha(float alpha){
        _textColorInteractableAlpha = alpha;
    }
    public void SetInteractable(bool interactable){
        Button.interactable = interactable;
        var newColor = Text.color;
        newColor.a = interactable ? _textColorOriginalAlpha : _textColorInteractableAlpha;
        Text.color = newColor;

    }
}
} // namespace RensaNix.
