/*
 * Loading screen that shows a random localized tip and keeps cycling tips with a fade-out, text
 * swap and fade-in loop until the object is disabled.
 */
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Base;

namespace RensaNix.SyreTia.MainMenu
{
    public class UIFormLoading : MainMenuUIForm
    {
        [SerializeField] private List<GameObject> _outsideGameObjects;
        private TextMeshProUGUI _tipsUI;

        public int DelayTime = 2;

        private List<LocalizedString> _tips;

        private Sequence _mySequence;

        private string _formName = MainMenuConsts.UIFormName.Loading;

        public override string FormName => _formName;

        public override void Init()
        {
            _outsideContents.AddRange(_outsideGameObjects);

            _tipsUI = transform.Find("LoadingTips").GetComponent<TextMeshProUGUI>();
            _tips = new List<LocalizedString>();
            // One term per property of ScriptLocalization.UI_Start_Tips, built from the index:
            // Tip0 up to one less than the property count.
            for (var i = 0; i < typeof(ScriptLocalization.UI_Start_Tips).GetProperties().Length; i++)
            {
                LocalizedString ls = default(LocalizedString);
                ls.mTerm = "UI/Start/Tips/Tip" + i;
                _tips.Add(ls);
            }
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            // The int overload of Random.Range excludes its upper bound, so the index runs from 0
            // to Count - 1.
            _tipsUI.text = _tips[Random.Range(0, _tips.Count)];

            _mySequence = DOTween.Sequence();
            // Each cycle lasts 2 × DelayTime seconds, so 4 seconds with the default of 2. The text
            // changes while the tip is fully faded, and SetLoops(-1) repeats the cycle forever.
            _mySequence.Append(_tipsUI.DOFade(0, DelayTime).OnComplete(() =>
            {
                _tipsUI.text = _tips[Random.Range(0, _tips.Count)];
            })).Append(_tipsUI.DOFade(1, DelayTime)).SetLoops(-1);
        }

        private void OnDisable()
        {
            // Stops the endless loop; the null-conditional covers a form disabled before OnEnter
            // ever ran.
            _mySequence?.Kill();
        }
    }
}
